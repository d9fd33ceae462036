/*
 * Registers a guest from the form fields and moves on to checkout. RegisterGuest runs as a
 * toolkit-generated command and asks the order service to create a guest login. When that
 * succeeds, it builds an address from the name, phone and address line, stores it as JSON in
 * secure storage, posts it through the service and navigates to CheckoutPage. IsBusy stays true
 * for the whole call. An exception shows an alert and ends with navigating back one page, the same
 * as a false login result.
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

namespace NorviRa.Customer.ViewModels
{
    public partial class GuestCheckoutViewModel : BaseViewModel
    {
        /// <summary>
        /// Order service from the constructor, used for both the guest login and the address post.
        /// </summary>
        public CustomerOrderServices dataCustomerOrderServices;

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

        /// <summary>
        /// Gets its service from the caller, so the instance needs no other setup before the
        /// command runs.
        /// </summary>
        public GuestCheckoutViewModel(CustomerOrderServices dataCustomerOrderServices)
        {
            this.dataCustomerOrderServices = dataCustomerOrderServices;

        }
        [RelayCommand]
        public async Task RegisterGuest()
        {
            IsBusy = true;
            try
            {
                // The address is only saved and checkout opened when the guest login is created; a
                // false result goes back after the finally block.
                if (await dataCustomerOrderServices.CreateGuestLogin(this.Email, this.MobilePhone, this.FirstName, this.LastName))
                {
                    CustomerAddress address = new CustomerAddress()
                    {
                        FirstName = this.FirstName,
                        LastName = this.LastName,
                        MobilePhone = this.MobilePhone,
                        AddressLine = this.AddressLine
                    };

                    // Stored before the post, so the saved JSON holds only the four form values
                    // copied above.
                    await SecureStorage.SetAsync("guest_customer", Newtonsoft.Json.JsonConvert.SerializeObject(address));
                    address = await dataCustomerOrderServices.PostCustomerAddressAsync(address);
                    // Cleared before navigating. The finally block sets it to false again on the
                    // way out.
                    IsBusy = false;
                    await Shell.Current.GoToAsync("CheckoutPage");
                    // Returning here skips the back navigation at the end. The finally block still
                    // runs first.
                    return;
                }
            }
            catch (Exception e)
            {
                // After the alert, control falls through to the back navigation below.
                await Shell.Current.DisplayAlert("Oooppss!", "Something is wrong.", "Ok");
            }
            finally
            {
                // Runs on success, failure and exception alike; only a failure goes back.
                IsBusy = false;
            }
            await Shell.Current.GoToAsync("..");
        }
    }
}
