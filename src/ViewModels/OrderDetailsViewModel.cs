/*
 * Shows one order passed in through Shell navigation. QueryProperty copies the Order parameter
 * into Order, and ShowOrderDetails then derives the latest status and an estimated delivery date
 * from it.
 */
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using System;
using System.Linq;

namespace NorviRa.Customer.ViewModels
{
    [QueryProperty(nameof(Order), "Order")]
    public partial class OrderDetailsViewModel : BaseViewModel
    {

        private CustomerOrderServices customerOrderServices;

        [ObservableProperty]
        CustomerOrder customerOrder;

        [ObservableProperty]
        CustomerOrder order;

        [ObservableProperty]
        OrderStatus orderLastStatus;

        [ObservableProperty]
        string estDeliveryDate;

        public OrderDetailsViewModel(CustomerOrderServices orderServices)
        {
            this.customerOrderServices = orderServices;
        }

        public void ShowOrderDetails()
        {
            // Must run after Order is set. It takes the last status entry, so an order with no
            // statuses throws here.
            this.OrderLastStatus = this.Order.CustomerOrderStatuses.LastOrDefault().OrderStatus;
            // The estimate is CreatedOn plus MaxShippingSpeed days. For example, a speed of 3
            // gives the creation day plus three, shown as a long date in the current culture.
            this.EstDeliveryDate = ((DateTime)this.Order.CreatedOn).AddDays((double)this.Order.ShippingService.MaxShippingSpeed).ToLongDateString();
        }
    }
}
