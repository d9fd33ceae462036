/*
 * Holds an order passed in through Shell navigation, along with an order service;
 * ShowCustomerOrder just waits half a second and sets nothing.
 */
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using CommunityToolkit.Mvvm.ComponentModel;

namespace NorviRa.Customer.ViewModels
{
    [QueryProperty(nameof(ItemOrder), nameof(ItemOrder))]
    public partial class TrackOrderViewModel : BaseViewModel
    {
        private CustomerOrderServices customerOrderServices;

        [ObservableProperty]
        private CustomerOrder customerOrder;

        [ObservableProperty]
        private CustomerOrder itemOrder;

        public TrackOrderViewModel(CustomerOrderServices orderServices)
        {
            customerOrderServices = orderServices;
        }

        public async Task ShowCustomerOrder()
        {
            await Task.Delay(500);
        }
    }
}
