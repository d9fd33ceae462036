/*
 * Collects sign-up fields bound from the registration page, checks them locally, and posts a
 * RegisterModel through AccountServices. Each check that fails shows an alert and ends the command
 * before anything is sent. On a successful result it sets IsRegistered, raises a local
 * notification that carries the returned code, and navigates to ValidateCodePage.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NorviRa.Customer.Services;
using Plugin.LocalNotification;
using NorviRa.Customer.Models;

namespace NorviRa.Customer.ViewModels
{
    public partial class RegisterViewModel : BaseViewModel
    {
        private readonly INotificationService _notificationService;

        [ObservableProperty]
        public string password;
        [ObservableProperty]
        public string confirmPassword;
        [ObservableProperty]
        public bool rememberMe;

        [ObservableProperty]
        public string firstName;
        [ObservableProperty]
        public string lastName;
        [ObservableProperty]
        public string email;
        [ObservableProperty]
        public string mobilePhone;
        [ObservableProperty]
        public string birthdate;

        /// <summary>
        /// Both bounds are recomputed from the clock on every read, so the allowed window of 80 to
        /// 18 years back shifts day by day; someone who turns 18 tomorrow is still outside it
        /// today.
        /// </summary>
        public DateTime MinBirthdate => DateTime.Now.AddYears(-80);
        public DateTime MaxBirthdate => DateTime.Now.AddYears(-18);

        [ObservableProperty]
        public string message;

		AccountServices accountServices;

        /// <summary>
        /// Both services are supplied by the caller and kept for the life of the view model.
        /// </summary>
        public RegisterViewModel(AccountServices accountServices, INotificationService notificationService)
        {
            this.accountServices = accountServices;
            _notificationService = notificationService;
        }

        [RelayCommand]
        public async Task RegisterNow()
        {
            // Birthdate must read as a date: left empty (the date picker was never touched) or in
            // another format, it gets the same alert.
            if (string.IsNullOrEmpty(FirstName) ||
                string.IsNullOrEmpty(LastName) ||
                string.IsNullOrEmpty(Email) ||
                string.IsNullOrEmpty(MobilePhone) ||
                !DateTime.TryParse(Birthdate, out var birthdate) ||
                string.IsNullOrEmpty(Password) ||
                string.IsNullOrEmpty(ConfirmPassword))
            {
                await Shell.Current.DisplayAlert("Alert", "All fields are required.", "Ok");
                return;
            }

            // Ordinary string equality, so differences in case or in trailing spaces count as a
            // mismatch.
            if (Password != ConfirmPassword)
            {
                await Shell.Current.DisplayAlert("Alert", "Password and Confirm Password must be the same.", "Ok");
                return;
            }

            RegisterModel registerModel = new RegisterModel();
            registerModel.Password = Password;
            registerModel.Email = Email;
            registerModel.FirstName = FirstName;
            registerModel.LastName = LastName;
            registerModel.PhoneNumber = MobilePhone;
            // The date was read with the current culture, as the date picker writes it.
            registerModel.Birthdate = birthdate;
            // Every registration sent from here carries the Customer role and reuses the email as
            // the user name.
            registerModel.UserRole = "Customer";
            registerModel.UserName = Email;

            // An exception from the service is not caught here and ends the command.
            var result = await accountServices.PostRegisterAsync(registerModel);

            // Status marks success and Code holds the confirmation code that goes into the
            // notification.
            if (result.Status)
            {
                IsRegistered = (true,false);
                await SendNotification(_notificationService, "OTP Validation", "Confirm Code", $"Please use this code to validate your registration. {result.Code}");
                // Runs only after the notification call has completed.
                await Shell.Current.GoToAsync("ValidateCodePage");
            }
            else 
            {
                // A failed result gets this one generic alert whatever the cause, and the form
                // keeps its values so the user can retry.
                await Shell.Current.DisplayAlert("Alert", "Please double check your entries and try again. All fields are required.", "Ok");
            }
        }
    }
}
