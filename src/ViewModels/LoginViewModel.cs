/*
 * Drives the login screen: it restores remembered credentials, posts login attempts through the
 * account service, and checks or resends a phone verification code. Credentials move between the
 * bound Email, Password and RememberMe properties and a LoginModel that is serialized as JSON into
 * secure storage under the "login_account" key. GoLoginNow writes that entry only when RememberMe
 * is set, and OnAppearing and ValidatePin read it back, so pin validation relies on an earlier
 * remembered login. Navigation and alerts go through the current Shell.
 */
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using NorviRa.Customer.Views;
using Microsoft.Maui.Storage;
using NorviRa.Customer.Resources;
using NorviRa.Customer.Resources.Strings;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using Microsoft.Maui.Devices;
using Plugin.LocalNotification;

namespace NorviRa.Customer.ViewModels
{
    public partial class LoginViewModel : BaseViewModel
    {
        AccountServices accountServices;
        private readonly INotificationService _notificationService;

        /// <summary>
        /// The toolkit generates a PascalCase property with change notification for each such
        /// field, and the code below uses those generated names.
        /// </summary>
        [ObservableProperty]
        public string email;

        [ObservableProperty]
        public string password;

        [ObservableProperty]
        public bool rememberMe;

        [ObservableProperty]
        public string message;

        [ObservableProperty]
        public string pin;
        [ObservableProperty]
        public string errMessage;

        [ObservableProperty]
        public LoginModel login;

        public LoginViewModel(AccountServices accountServices,INotificationService notificationService)
        {
            this.accountServices = accountServices;
            _notificationService= notificationService;
            // Starts empty so no error text shows until a pin check fails.
            ErrMessage = "";
        }

        /// <summary>
        /// Any exception from reading or parsing the stored entry is swallowed, so the fields keep
        /// their current values.
        /// </summary>
        public async void OnAppearing()
        {
            try
            {
                Login = JsonConvert.DeserializeObject<LoginModel>(await SecureStorage.GetAsync("login_account"));
                if ( Login != null )
                {
                    // Fields are prefilled only if the stored entry says to remember them.
                    if (Login.RememberMe)
                    {
                        Email = Login.email;
                        Password = Login.password;
                        RememberMe = Login.RememberMe;
                    }
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// The generator exposes this method to the view as GoLoginNowCommand.
        /// </summary>
        [RelayCommand]
        public async Task GoLoginNow()
        {
            if (string.IsNullOrEmpty(Email) || string.IsNullOrEmpty(Password))
            {
                await Shell.Current.DisplayAlert("Login Alert", "Please enter correct username or password", "Ok");
            }
            else
            {
                // Reuses the model loaded on appearing, or creates one when nothing was loaded.
                Login ??= new LoginModel();
                Login.email = Email;
                Login.password = Password;
                Login.RememberMe = RememberMe;
                // Saving before the login call means the entry is stored even if the login then
                // fails.
                if (RememberMe)
                    await SecureStorage.SetAsync("login_account", JsonConvert.SerializeObject(Login));

                // On success the page pops back one level with "..".
                if (await accountServices.PostLoginAsync(Login))
                    await Shell.Current.GoToAsync("..");
                else
                    await Shell.Current.DisplayAlert("Login Alert",
                                                   "Please enter correct username or password", "Ok");
            }
        }

        [RelayCommand]
        public async Task FBLogin()
        {
            await Shell.Current.GoToAsync(nameof(GuestCheckoutPage));
        }

        [RelayCommand]
        public async Task GoogleLogin()
        {
            await Shell.Current.GoToAsync(nameof(ValidateCodePage));
        }

        [RelayCommand]
        public async Task GotoRegister()
        {
            await Shell.Current.GoToAsync(nameof(RegisterPage));
        }

        [RelayCommand]
        public async Task ValidatePin()
        {
            ErrMessage = "";
            // The service returns a success flag and a text, and the text is shown only on
            // failure.
            var (success, text) = await accountServices.GetPhoneVerification(Pin);
            if (success)
            {
                var login = JsonConvert.DeserializeObject<LoginModel>(await SecureStorage.GetAsync("login_account"));
                // If the re-login fails, the user is sent back instead of to the main page.
                if (await accountServices.PostLoginAsync(login))
                    await Shell.Current.GoToAsync(nameof(Views.MainPage));
                else
                    await Shell.Current.GoToAsync("..");

            }
            else
            {
                ErrMessage = text + ": Incorrect Code.";
            }
        }

        /// <summary>
        /// Lets a caller supply the pin directly, then runs the same check as the command.
        /// </summary>
        public async Task ConfirmCode(string pin)
        {
            Pin = pin;
            await ValidatePin();
        }

        [RelayCommand]
        public async Task ResendCode()
        {
            // The success flag is discarded, and the returned code is appended to the notification
            // body.
            var (_, code) = await accountServices.ResendCode();

            await SendNotification(_notificationService, "OTP Validation", "Confirm Code",
                                          "Please use this code to validate your registration. " + code);
        }

    }
}
