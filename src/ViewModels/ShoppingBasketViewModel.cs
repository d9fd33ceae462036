/*
 * Backs the shopping basket page. LoadBasketDataAsync reads the basket entries from the basket
 * store, fills Items and sums the price and delivery totals, and OnRefreshing runs it while the
 * refresh flag is set. The quantity and delete commands write each change straight to the store
 * and then set IsRefreshing. Delivery fees come from CalculateDeliveryFee, which combines the
 * product's shipping weight with a standard shipping price from the order service.
 */
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

namespace NorviRa.Customer.ViewModels
{
    public partial class ShoppingBasketViewModel : BaseViewModel
    {
        private readonly IShoppingBasketDataStore dataShoppingBasketDataStore;
        private CustomerOrderServices orderServices;
        public ProductServices dataProductsService;

        public ShoppingBasketViewModel(IShoppingBasketDataStore dataShoppingBasketDataStore, CustomerOrderServices orderServices, ProductServices dataProductsService)
        {
            this.dataShoppingBasketDataStore = dataShoppingBasketDataStore;
            this.orderServices = orderServices;
            this.dataProductsService = dataProductsService;
        }

        [ObservableProperty]
        bool isRefreshing;

        [ObservableProperty]
        ObservableCollection<Basket> items;

        [ObservableProperty]
        ProductSpecific specific;

        [ObservableProperty]
        decimal subTotal;

        [ObservableProperty]
        decimal grandTotal;

        [ObservableProperty]
        decimal deliveryFee;

        [ObservableProperty]
        decimal totalDeliveryFee;

        [RelayCommand]
        async Task OnRefreshing()
        {
            IsRefreshing = true;
            try
            {
                await LoadBasketDataAsync();
            }
            finally
            {
                // Runs even when LoadBasketDataAsync throws, so the refresh flag does not stay set
                // after a failed load.
                IsRefreshing = false;
            }
        }

        public async Task LoadBasketDataAsync()
        {
            // Totals restart from zero because the loop below adds onto them; two entries priced
            // 10 and 5 with fees 2 and 3 give SubTotal 15, TotalDeliveryFee 5 and GrandTotal 20.
            TotalDeliveryFee = decimal.Zero;
            SubTotal = decimal.Zero;
            GrandTotal = decimal.Zero;
            var data = await dataShoppingBasketDataStore.GetItemsAsync(false);
            Items = new ObservableCollection<Basket>(data);
            foreach (var item in Items)
            {
                if (item.Specifics == null)
                {
                    // Only the in-memory entry gets the placeholder; nothing here writes it back
                    // to the store.
                    item.Specifics = "N/A";
                }
                SubTotal += item.TotalPrice;
                TotalDeliveryFee += item.DeliveryFee;
            }
            GrandTotal = SubTotal + TotalDeliveryFee;
        }

        [RelayCommand]
        public async Task Checkout()
        {
            // An empty or not yet loaded basket stays on this page rather than opening checkout.
            if (Items?.Count > 0)
            {
                await Shell.Current.GoToAsync("CheckoutPage");
            }
        }

        [RelayCommand]
        public async Task DecreaseAsync(Basket basket)
        {
            if (basket != null)
            {
                // Quantity does not drop below 1 here; at 1 the fee is still recalculated and the
                // entry is saved with the same quantity.
                if (basket.Quantity > 1)
                {
                    basket.Quantity -= 1;
                }
                basket.DeliveryFee = await CalculateDeliveryFee(basket.ProductId, basket.Quantity);
                await dataShoppingBasketDataStore.UpdateItemAsync(basket);
                // Totals are not recomputed in this method; they change only when
                // LoadBasketDataAsync runs again.
                IsRefreshing = true;
            }
        }

        [RelayCommand]
        public async Task IncreaseAsync(Basket basket)
        {
            if (basket != null)
            {
                // No upper limit is checked; quantity 2 becomes 3, and the fee is priced for three
                // units.
                basket.Quantity += 1;
                basket.DeliveryFee = await CalculateDeliveryFee(basket.ProductId, basket.Quantity);
                await dataShoppingBasketDataStore.UpdateItemAsync(basket);
                IsRefreshing = true;
            }
        }

        [RelayCommand]
        public async Task Delete(Basket basket)
        {
            if (basket != null)
            {
                await dataShoppingBasketDataStore.DeleteItemAsync(basket.Id);
                CreateToast(basket.ProductName + " was removed from your basket.");
                IsRefreshing = true;
            }
        }

        /// <summary>
        /// Prices one basket line by weight: the per-unit shipping weight times quantity, then a
        /// standard shipping service chosen for that weight, then a cost posted for it.
        /// </summary>
        private async Task<decimal> CalculateDeliveryFee(int productId, int quantity)
        {
            // calculate weight factor
            var product = await dataProductsService.GetProductAsync(productId);
            var itemWeight = product.ShippingWeight;
            // A weight of 0 counts as 1 kg, so with quantity 4 it is priced as 4 kg.
            if (itemWeight == 0) itemWeight = decimal.One; // Default 1 KG if not specified.

            itemWeight *= quantity;

            var shipping = await orderServices.GetShippingServiceAsync(itemWeight, ShippingCostType.STANDARD);
            return await orderServices.PostCalculateCostAsync((double)itemWeight, shipping);
        }
    }
}
