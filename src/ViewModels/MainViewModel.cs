/*
 * Backs the customer home screen. A refresh loads banners, then categories, then a server page of
 * products, and turns their relative image paths into full URLs using App.AzureFrontendUrl.
 * Products arrive 100 at a time in productsList, and LoadMoreProducts adds them to the bound
 * Products collection in batches of pageSize. On appearing, the account state decides between two
 * paths: send the user to code validation, or load the default delivery address. If no addresses
 * come back, the token is refreshed once and the lookup retried. The remaining commands navigate
 * with Shell.
 */
using System;
using System.Collections.ObjectModel;
using NorviRa.Customer.Views;
using CommunityToolkit.Mvvm.Input;
using NorviRa.Customer.Services;
using NorviRa.Customer.Models;
using MvvmHelpers;
using Microsoft.Maui.Graphics;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;

namespace NorviRa.Customer.ViewModels
{
    public partial class MainViewModel : BaseViewModel
    {
        [ObservableProperty]
        bool isRefreshing;

        [ObservableProperty]
        ObservableCollection<Banner> banners;

        [ObservableProperty]
        ObservableRangeCollection<Product> products;
        /// <summary>
        /// Holds the last server page of products. Products shows a growing prefix of it, and
        /// LoadMoreProducts reads from it until LoadProductsDataAsync replaces it.
        /// </summary>
        List<Product> productsList;

        [ObservableProperty]
        ObservableCollection<Category> categories;

        public int PageNo
        {
            get => pageNo;
            set => SetProperty(ref pageNo, value);
        }

        /// <summary>
        /// Server page number, 1-based and starting at 1. OnRefreshing moves it forward by one
        /// after each refresh, so the next refresh requests the following page.
        /// </summary>
        private int pageNo;
        /// <summary>
        /// Number of items added to Products per batch, separate from the 100 items requested per
        /// server page.
        /// </summary>
        private int pageSize = 10;
        public ProductServices dataProductsService;
        private AccountServices accountServices;
        private CustomerOrderServices orderServices;

        public MainViewModel(ProductServices productService, AccountServices accountServices, CustomerOrderServices orderServices)
        {
            this.dataProductsService = productService;
            this.accountServices = accountServices;
            this.orderServices = orderServices;
            Banners = new ObservableCollection<Banner>();
            Categories = new ObservableCollection<Category>();
            Products = new ObservableRangeCollection<Product>();
            productsList = new List<Product>();
            this.PageNo = 1;
            this.CustomerAddress = new CustomerAddress();
        }

        [RelayCommand]
        async Task OnRefreshing()
        {
            IsRefreshing = true;
            try
            {
                // The steps run one after another. Each loader catches its own exceptions, so a
                // failed banner load does not stop categories or products from loading.
                await LoadHomeBanners();
                await LoadProductCategories();
                await LoadProductsDataAsync();
            }
            finally
            {
                IsRefreshing = false;
                // Runs even when a load fails, so every refresh advances the page whether or not
                // products arrived. Products is appended to, not cleared, so earlier items stay.
                this.PageNo += 1;
            }
        }


        /// <summary>
        /// Declared async void, so callers cannot await it, and an exception here is not handed
        /// back as a Task.
        /// </summary>
        public async void OnAppearingAsync()
        {
            this.IsRegistered = await IsRegisteredAsync(accountServices);
            if (this.IsRegistered.hasAccount)
            {
                // An account that is not yet confirmed goes to the code validation page and skips
                // loading addresses.
                if (!this.IsRegistered.isConfirmed)
                {
                    await Shell.Current.GoToAsync(nameof(ValidateCodePage));
                }
                else
                {
                    var result = await this.GetCustomerAddressesAsync();
                    // An empty result leads to one token refresh and a second lookup. The second
                    // lookup's result decides nothing further.
                    if (!result)
                    {
                        var tokenResult = await accountServices.PostRefreshTokenAsync();
                        // Success needs both a true Status and an empty Message. Any message, even
                        // with Status true, leaves the flags as they are.
                        if (tokenResult.Status && tokenResult.Message == "")
                        {
                            IsLoggedIn = true;
                            IsCheckoutReady = true;
                        }
                        await this.GetCustomerAddressesAsync();
                    }
                }
            }
            // Set on every path, including when there is no account and when navigation to
            // validation happened.
            IsRefreshing = true;
        }

        async Task<bool> GetCustomerAddressesAsync()
        {
            var data = await this.orderServices.GetCustomerAddressesAsync();
            // Returns true only for a non-null, non-empty address list. A null or empty list
            // leaves CustomerAddress unchanged and returns false.
            if (data != null && data.Count() > 0)
            {
                // SingleOrDefault gives null when no address is marked default and throws when
                // more than one is. The exception reaches the caller, since this method has no
                // catch.
                this.CustomerAddress = data.Where(a => a.IsDefault == true).SingleOrDefault();
                IsCheckoutReady = true;
                IsLoggedIn = true;
                return true;
            }
            return false;
        }

        async Task LoadHomeBanners()
        {
            try
            {
                // Fetches before clearing, so a failed request leaves the previous banners in
                // place.
                ObservableCollection<Banner> tempBanners = new ObservableCollection<Banner>(await dataProductsService.GetBannersAsync());
                Banners.Clear();
                foreach (Banner b in tempBanners)
                {
                    b.Content = $"{App.AzureFrontendUrl}{b.Content}";
                    Banners.Add(b);
                }
            }
            catch (Exception e)
            {
            }
        }

        async Task LoadProductCategories()
        {
            try
            {
                // Clears before fetching, unlike banners, so a failed request leaves Categories
                // empty.
                Categories.Clear();
                ObservableCollection<Category> categ = new ObservableCollection<Category>(await dataProductsService.GetCategoriesAsync());
                foreach (Category c in categ)
                {
                    c.IconImage = $"{App.AzureFrontendUrl}{c.IconImage}";
                    Categories.Add(c);
                }
            }
            catch (Exception e)
            {
            }
        }

        [RelayCommand]
        public async Task LoadMoreProducts()
        {
            try
            {
                // A non-empty productsList means a server page is already loaded. For example,
                // with 100 loaded and 10 shown, Skip(10).Take(10) appends items 11 to 20. Once all
                // 100 are shown, further calls add nothing.
                if (productsList.Count > 0)
                {
                    // The offset counts only the shown items of the current productsList; Products
                    // also keeps the items of earlier server pages.
                    this.Products.AddRange(productsList.Skip(this.Products.Count(productsList.Contains)).Take(this.pageSize), NotifyCollectionChangedAction.Add);
                }
                else
                {
                    // Nothing is loaded yet, so this fetches the current server page, which also
                    // shows its first batch.
                    await this.LoadProductsDataAsync();
                }
            }
            catch (Exception e)
            {
            }
        }

        public async Task LoadProductsDataAsync()
        {
            try
            {
                // Requests page PageNo with 100 items. Any failure, including the cast to
                // List<Product>, is swallowed by the catch.
                var tempProducts = await dataProductsService.GetProductsAsync(this.PageNo, 100);
                productsList = (List<Product>)tempProducts;
                foreach (Product p in productsList)
                {
                    foreach (MediaContent media in p.MediaContents)
                    {
                        // Prefixes every media path with the frontend base URL, changing the
                        // returned objects in place.
                        media.Content = $"{App.AzureFrontendUrl}{media.Content}";
                    }
                    // TempField holds the first media URL, or null when a product has no media.
                    p.TempField = p.MediaContents.FirstOrDefault()?.Content;
                }
                // Only the first pageSize items are shown; LoadMoreProducts adds the rest.
                this.Products.AddRange(productsList.Take(this.pageSize), NotifyCollectionChangedAction.Add);
            }
            catch (Exception e)
            {
            }
        }

        [RelayCommand]
        async Task GoToProductDetails(Product product)
        {
            // Passes the tapped product as a Shell navigation parameter under the key Product.
            await Shell.Current.GoToAsync(nameof(ProductPage), true, new Dictionary<string, object>(){ { "Product", product }});
        }

        [RelayCommand]
        public async Task GotoCategory(Category category)
        {
            // Passes the category under the key Category.
            await Shell.Current.GoToAsync(nameof(CategoriesPage), true, new Dictionary<string, object>(){ { "Category", category }});
        }

        [RelayCommand]
        public async Task GotoSearch()
        {
            await Shell.Current.GoToAsync(nameof(SearchPage));
        }

        [RelayCommand]
        public async Task GotoAddress()
        {
            await Shell.Current.GoToAsync(nameof(DefaultAddressPage));
        }
    }
}
