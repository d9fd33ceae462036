/*
 * Drives a product detail page. A product passed in through navigation is reloaded from the
 * product service, its media paths are prefixed with the frontend base URL, and a display rating,
 * the quantity and a unit price are set up. The unit price and the price-range text come from the
 * first value of the first product attribute. Adding to the basket needs a selected specific. It
 * builds a Basket from the current quantity and unit price, and fetches a standard shipping fee
 * based on weight times quantity before the basket is stored.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using NorviRa.Customer;
using NorviRa.Customer.Models;
using NorviRa.Customer.Views;
using NorviRa.Customer.Services;
using Microsoft.Maui.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.ViewModels {
    [QueryProperty(nameof(Product), nameof(Product))]
    public partial class ProductDetailViewModel : BaseViewModel {

        public ProductServices dataProductsService;
        private readonly IShoppingBasketDataStore dataShoppingBasketDataStore;
        CustomerOrderServices orderServices;

        [ObservableProperty]
        Product product;

        [ObservableProperty]
        ProductSpecific specific;

        [ObservableProperty]
        decimal unitPrice = decimal.Zero;

        [ObservableProperty]
        decimal deliveryFee = decimal.Zero;

        [ObservableProperty]
        string retailPriceRange;

        ShippingService shippingService;

        /// <summary>
        /// Scratch value used only inside AddToCart and recomputed on every add.
        /// </summary>
        decimal itemWeight = decimal.Zero;

        int quantity = 1;

        decimal rating = decimal.One;

        string selectedRadioButton;

        Random random = new Random();

        public ProductDetailViewModel(ProductServices productService, IShoppingBasketDataStore dataShoppingBasketDataStore, CustomerOrderServices orderServices) {
            dataProductsService = productService;
            this.dataShoppingBasketDataStore = dataShoppingBasketDataStore;
            this.orderServices = orderServices;
        }

        public decimal Rating {
            set => this.SetProperty(ref rating, value);
            get => rating;
        }

        public int Quantity {
            set => SetProperty(ref quantity, value);
            get => quantity;
        }

        public string SelectedRadioButton {
            set => SetProperty(ref selectedRadioButton, value);
            get => selectedRadioButton;
        }

        public async Task ShowProduct(int itemId) {
			try {
                Product = await dataProductsService.GetProductAsync(itemId);
                foreach(MediaContent mediaContent in Product.MediaContents) {
                    mediaContent.Content = App.AzureFrontendUrl + "/" + mediaContent.Content;
                }
                // Rating is reset, summed as a running total and then divided into the mean, e.g.
                // rates 4, 5 and 3 give 12 / 3 = 4.
                Rating = decimal.Zero;
                foreach (var r in Product.Ratings) {
                    Rating += r.Rate;
                }
                if(Product.Ratings.Count > 0) {
                    Rating /= Product.Ratings.Count;
                } else {
                    // With no ratings, a display rating is made up: 4 plus NextDouble's [0, 1),
                    // so the value falls in [4, 5), e.g. 4.37.
                    Rating = 4 + (decimal)random.NextDouble();
                }
                
                Quantity = 1;
                // The price lookup uses the id of the first value of the first attribute, so a
                // product with no attributes or no values ends up in the catch below.
                int id = Product.ProductAttributes.FirstOrDefault().AttributeValues.FirstOrDefault().Id;

                UnitPrice = await GetUnitPrice(id);
			} catch (Exception) {
                // Any failure while loading, from the services or the price parsing, becomes this
                // alert, and properties set before the failure keep their values.
                await Shell.Current.DisplayAlert("Oooppss!", "Something is wrong.", "Ok");
            }
		}

        [RelayCommand]
        public void IncreaseQuantity() {
            Quantity++;
        }

        [RelayCommand]
        public void DecreaseQuantity() {
            // Quantity never drops below 1 through this command.
            if (Quantity > 1)
                Quantity--;
        }

        [RelayCommand]
        public void RemoveFromCart() { }

        [RelayCommand]
        public async Task AddToCart(Product product) {
            // Without a selected specific nothing is added, and only a toast is shown.
            if(Specific == null) {
                CreateToast("Please select product specific.");
                return;
            }

            Basket basket = new Basket();

            basket.ProductId = product.Id;
            basket.ProductName = product.Name;
            basket.Quantity = Quantity;
            basket.CreatedOn = DateTimeOffset.Now;
            basket.Price = this.UnitPrice;
            basket.IsCheckedOut = false;
            basket.DefaultImage = product.MediaContents.FirstOrDefault().Content;
            
            if(Specific != null) {
                basket.Specifics = Specific.Name + ": " + Specific.Description;
            }

            // Weight comes from the loaded Product, not from the command parameter. A zero weight
            // counts as 1 before it is multiplied by quantity, so weight 0 with quantity 3 ships
            // as 3, and weight 0.5 with quantity 3 ships as 1.5.
            itemWeight = Product.ShippingWeight;
            if (itemWeight == decimal.Zero) {
                itemWeight = decimal.One;
            }
            itemWeight *= Quantity;

            // The standard shipping service for this total weight is looked up first, and its cost
            // for that weight then becomes the basket's delivery fee.
            shippingService = await orderServices.GetShippingServiceAsync(itemWeight, ShippingCostType.STANDARD);
            basket.DeliveryFee = await orderServices.PostCalculateCostAsync((double)itemWeight, shippingService);

            try {
                // Store exceptions are swallowed and a false result gives no message, so only a
                // successful add shows the toast.
                bool added = await dataShoppingBasketDataStore.AddItemAsync(basket);
                
                if (added) {
                    CreateToast("Item added to basket!");
                }
            } catch { }
        }

        public async Task<decimal> GetUnitPrice(int id) {
			ProductAttributeValue productAttributeValue = await dataProductsService.GetProductAttributeValueAsync(id);
            // Besides returning the price, this sets the range text shown on the page.
            RetailPriceRange = "Price ranges from " + $"{productAttributeValue.UnitPriceMinimum:C2}" + " - " + $"{productAttributeValue.UnitPriceMaximum:C2}";
            // The maximum price is used when it is positive; otherwise the attribute's Value text
            // is parsed as the price, e.g. a maximum of 0 and Value "12.50" give 12.50.
            return productAttributeValue.UnitPriceMaximum > 0 ? productAttributeValue.UnitPriceMaximum : decimal.Parse(productAttributeValue.Value);
		}

		/// <summary>
		/// Reloads the product passed in by navigation, so Product must already be set; the load
		/// replaces it with the fetched copy.
		/// </summary>
		public async Task ShowProductDetail() {
            await ShowProduct(Product.Id);
		}
	}
}
