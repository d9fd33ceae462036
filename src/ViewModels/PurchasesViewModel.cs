using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using NorviRa.Customer.Services;
using NorviRa.Customer.Models;

namespace NorviRa.Customer.ViewModels {
    public partial class PurchasesViewModel : BaseViewModel {
        private CustomerOrderServices customerOrderServices;

        [ObservableProperty]
        ObservableCollection<CustomerOrder> customerOrders;

        [ObservableProperty]
        ObservableCollection<CustomerOrder> completedOrders;

        [ObservableProperty]
        ObservableCollection<CustomerOrder> receivingOrders;

        [ObservableProperty]
        ObservableCollection<CustomerOrder> shippingOrders;

        public PurchasesViewModel(CustomerOrderServices orderServices) {
            customerOrderServices = orderServices;
            CompletedOrders = new ObservableCollection<CustomerOrder>();
            ReceivingOrders = new ObservableCollection<CustomerOrder>();
            // This assigns the field directly, so no property change is raised. The view reads the
            // instance later through ShippingOrders.
            shippingOrders = new ObservableCollection<CustomerOrder>();
        }

        public async Task LoadCustomerOrdersAsync() {
            var data = await customerOrderServices.GetCustomerOrdersAsync();
            // The full list is replaced on each load (empty when the orders could not be fetched),
            // and the three category lists are refilled.
            CustomerOrders = new ObservableCollection<CustomerOrder>(data ?? Enumerable.Empty<CustomerOrder>());
            CompletedOrders.Clear();
            ReceivingOrders.Clear();
            ShippingOrders.Clear();

            foreach(CustomerOrder customerOrder in CustomerOrders) {
                foreach(CartItem cartItem in customerOrder.Cart.Items) {
                    // The base URL is joined directly to the content path, with no separator added
                    // here.
                    cartItem.DefaultImage = App.AzureFrontendUrl + cartItem.Product.MediaContents.FirstOrDefault()?.Content;
                }

                // Orders are sorted by their last status entry only. COMPLETED goes to completed
                // and SHIPPED goes to receiving; every other status, or none, goes to shipping.
                if(customerOrder.CustomerOrderStatuses.LastOrDefault()?.OrderStatus.StatusType  == OrderStatusType.COMPLETED) {
                    CompletedOrders.Add(customerOrder);
                } else if(customerOrder.CustomerOrderStatuses.LastOrDefault()?.OrderStatus.StatusType == OrderStatusType.SHIPPED) {
                    ReceivingOrders.Add(customerOrder);
                }
                else {
                    ShippingOrders.Add(customerOrder);
                }
            }
        }
    }
}
