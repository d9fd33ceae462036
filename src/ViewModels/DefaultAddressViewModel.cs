/*
 * Manages a customer's saved addresses. The popup page is given this view model, so the popup's
 * edit fields and the address list share one instance. AddAddress posts a new address built from
 * the fields. UpdatingAddress loads a chosen address into the fields and sets IsUpdating, and
 * UpdateAddress writes the fields back and saves. Each save, and opening the new-address popup,
 * sets IsBusy to true, and OnRefreshing reloads the list through ShowAddresses and sets IsBusy
 * back to false.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using NorviRa.Customer.Services;
using NorviRa.Customer.Models;

namespace NorviRa.Customer.ViewModels {
    public partial class DefaultAddressViewModel : BaseViewModel
    {

        private AccountServices accountServices;
        private CustomerOrderServices customerOrderServices;

        [ObservableProperty]
        private string mobilePhone;

        [ObservableProperty]
        private string firstName;

        [ObservableProperty]
        private string lastName;

        [ObservableProperty]
        private string address1;

        [ObservableProperty]
        private string address2;

        [ObservableProperty]
        private string city;

        [ObservableProperty]
        private string email;

        [ObservableProperty]
        private string addressLine;

        [ObservableProperty]
        private string postalCode;

        [ObservableProperty]
        private string province;

        [ObservableProperty]
        private CustomerAddress defaultAddress;

        [ObservableProperty]
        private bool isUpdating;

        [ObservableProperty]
        public ObservableCollection<CustomerAddress> customerAddresses;

        public DefaultAddressViewModel(AccountServices accountServices, CustomerOrderServices customerOrderServices)
        {
            this.accountServices = accountServices;
            this.customerOrderServices = customerOrderServices;
            // Created here so ShowAddresses can clear and refill it without checking for null.
            CustomerAddresses = new ObservableCollection<CustomerAddress>();
        }

        [RelayCommand]
        public async Task NewAddress()
        {
            await Mopups.Services.MopupService.Instance.PushAsync(new Views.NewAddressPopupPage(this));
            IsBusy = true;
        }

        [RelayCommand]
        public async Task AddAddress()
        {
            CustomerAddress address = new CustomerAddress();

            // Only these four fields are copied, so Address1, Address2, City, Email, PostalCode
            // and Province are not sent.
            address.FirstName = FirstName;
            address.LastName = LastName;
            address.AddressLine = AddressLine;
            address.MobilePhone= MobilePhone;

            // If the post throws, IsBusy is left unchanged and no reload is triggered.
            await customerOrderServices.PostCustomerAddressAsync(address);
            IsBusy = true;
        }

        [RelayCommand]
        public async Task UpdatingAddress(CustomerAddress address)
        {
            DefaultAddress = address;

            // Set before the popup opens, and the popup receives this same instance.
            // UpdateCustomerAddress clears the flag after a successful save.
            IsUpdating = true;
            FirstName = DefaultAddress.FirstName;
            LastName = DefaultAddress.LastName;
            AddressLine = DefaultAddress.AddressLine;
            MobilePhone = DefaultAddress.MobilePhone;

            await Mopups.Services.MopupService.Instance.PushAsync(new Views.NewAddressPopupPage(this));
        }

        public async Task UpdateAddress()
        {
            // The refresh (IsBusy) starts only after the save, so it reads the saved address.
            DefaultAddress.FirstName = FirstName;
            DefaultAddress.LastName= LastName;
            DefaultAddress.AddressLine= AddressLine;
            DefaultAddress.MobilePhone= MobilePhone;

            await UpdateCustomerAddress(DefaultAddress);
        }

        public async Task UpdateCustomerAddress(CustomerAddress address)
        {
            // IsUpdating is reset only after the service call returns, so if the call throws, the
            // view model stays in update mode.
            await customerOrderServices.UpdateCustomerAddressAsync(address);
            IsBusy = true;
            IsUpdating = false;
        }

        [RelayCommand]
        public async Task SetDefaultAddress(CustomerAddress address)
        {
            // The flag is set on the caller's object before the call, so it stays true locally
            // even if the service call fails.
            address.IsDefault = true;
            await customerOrderServices.SetDefaultCustomerAddressAsync(address);
            IsBusy = true;
        }

        [RelayCommand]
        public async Task OnRefreshing()
        {
            ShowAddresses();
            // ShowAddresses is not awaited, so IsBusy turns false after 100 ms whether or not the
            // list has loaded.
            await Task.Delay(100);
            IsBusy = false;
        }

        public async void ShowAddresses()
        {
            var addresses = await customerOrderServices.GetCustomerAddressesAsync();
            // A null result leaves the current list as it was.
            if (addresses == null) { 
                return;
            }

            // The same collection is refilled rather than replaced, so listeners see collection
            // changes but no change to the CustomerAddresses property.
            CustomerAddresses.Clear();
            foreach (var address in addresses) { 
                CustomerAddresses.Add(address);
            }
        }
    }
}
