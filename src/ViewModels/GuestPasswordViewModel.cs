/*
 * Lets a guest set a password for their account. The constructor starts a background task that
 * refreshes the stored token. If that fails, the task logs in as a guest, and if the guest login
 * also fails it shows an alert and navigates back. SetPassword is a toolkit command that checks
 * Password against ConfirmPassword and sends the password through the account service. On success
 * it saves the login as JSON under "login_account" when Email is set, then navigates back. A
 * mismatch or a failed reset shows an alert and keeps the page open.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using NorviRa.Customer.Views;
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using The49.Maui.BottomSheet;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Microsoft.Maui.Storage;
using System.Diagnostics;
using Microsoft.Maui.Dispatching;

namespace NorviRa.Customer.ViewModels
{
    public partial class GuestPasswordViewModel : BaseViewModel
    {
        /// <summary>
        /// Account service from the constructor, shared by the startup task and SetPassword.
        /// </summary>
        AccountServices accountServices;
        //Fields
        [ObservableProperty]
        public string firstName;
        [ObservableProperty]
        public string lastName;
        [ObservableProperty]
        public string email;
        [ObservableProperty]
        public string mobilePhone;
        [ObservableProperty]
        public string addressLine;
        [ObservableProperty]
        public string message;
        [ObservableProperty]
        public string city;
        [ObservableProperty]
        public string postalCode;
        [ObservableProperty]
        public string province;
        [ObservableProperty]
        public string password;
        [ObservableProperty]
        public string confirmPassword;

        public GuestPasswordViewModel(AccountServices accountServices)
        {
            this.accountServices = accountServices;
            // The task is not awaited, so the constructor returns before the token check finishes.
            Task.Run(async () =>
            {
                try
                {
                    var tokenResult = await accountServices.PostRefreshTokenAsync();
                    // A failed refresh means a guest login is tried instead.
                    if (!tokenResult.Status)
                    {
                        var loginResult = await accountServices.PostLoginGuestAsync();
                        if (!loginResult)
                        {
                            // This runs on a background thread, so the Shell calls go through the
                            // dispatcher to the main thread.
                            await Shell.Current.Dispatcher.DispatchAsync(async () =>
                            {
                                await Shell.Current.DisplayAlert("Login Alert", "Could not login to your account, try to register or use other account.", "OK");
                                await Shell.Current.GoToAsync("..");
                            });
                        }
                    }
                    // Read after the refresh or guest login step. A value that cannot be parsed
                    // throws into the catch below.
                    string _token = await SecureStorage.GetAsync("oauth_token");
                    var token = JsonConvert.DeserializeObject<AuthToken>(_token);
                }
                catch
                {
                    // An exception from any step above ends here with only a debug line and no
                    // alert.
                    Debug.WriteLine("Login issues");
                }
            });
        }
        [RelayCommand]
        public async Task SetPassword()
        {
            // A Password that was never set, like an unset ConfirmPassword, compares unequal.
            if (this.Password?.Equals(ConfirmPassword) == true)
            {
                if (await accountServices.PostResetPassword(Password))
                {
                    // Credentials are stored only when Email is set. The back navigation below
                    // happens either way.
                    if (!string.IsNullOrEmpty(this.Email))
                    {
                        // Built from the new password, so the stored login matches the password
                        // just reset.
                        LoginModel loginModel = new LoginModel()
                        {
                            email = this.Email,
                            password = this.Password,
                            RememberMe = true
                        };
                        string dataLogin = JsonConvert.SerializeObject(loginModel);
                        await SecureStorage.SetAsync("login_account", dataLogin);

                    }

                    await Shell.Current.GoToAsync("..");
                }
                else
                {
                    await Shell.Current.DisplayAlert("Oppsss!", "Something is wrong, go figure it out!", "Ok");

                }

            }
            else
            {
                await Shell.Current.DisplayAlert("Oppsss!", "The password and confirm password are not the same.", "Ok");
            }
        }
    }
}
