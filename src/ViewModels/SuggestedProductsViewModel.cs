/*
 * Shows suggested products in pages of ten taken from one fetched batch. LoadProductsDataAsync
 * gets up to 100 products for PageNo, prefixes each media path with the frontend URL, keeps the
 * batch in productsList and shows the first ten. LoadMoreProducts then appends the next ten from
 * that cached batch, and fetches again only when the batch is empty.
 */
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MvvmHelpers;
using System.Collections.Specialized;

namespace NorviRa.Customer.ViewModels
{
    public partial class SuggestedProductsViewModel : BaseViewModel
    {
        ProductServices productServices;

        [ObservableProperty]
        ObservableRangeCollection<Product> products = new();

        List<Product> productsList;

        [ObservableProperty]
        int pageNo;

        [ObservableProperty]
        bool isRefreshing;

        public SuggestedProductsViewModel(ProductServices productServices)
        {
            this.productServices = productServices;
            // The first load starts on a background task that is not awaited, so the constructor
            // returns before any products arrive.
            Task.Run(async () => await LoadProductsDataAsync());
        }

        int pageSize = 10;

        [RelayCommand]
        public async Task LoadMoreProducts()
        {
            try
            {
                if (productsList.Count > 0)
                {
                    // Skips what is already shown: with 10 displayed, items 11 to 20 are added,
                    // and once all 100 are shown nothing more is added.
                    Products.AddRange(productsList.Skip(Products.Count).Take(pageSize), NotifyCollectionChangedAction.Add);    // Fast Render Approach
                }
                else
                {
                    await LoadProductsDataAsync();
                }
            }
            catch (Exception ex)
            {
            }
        }

        public async Task LoadProductsDataAsync()
        {
            try
            {
                var products = await productServices.GetProductsAsync(PageNo, 100);
                // The cast needs the service to return a List<Product>; otherwise the exception is
                // caught below and only its message is written to debug output.
                productsList = (List<Product>)products; //for paging
                foreach (var p in productsList)
                {
                    foreach (var media in p.MediaContents)
                    {
                        media.Content = App.AzureFrontendUrl + media.Content;
                    }
                    p.TempField = p.MediaContents.FirstOrDefault()?.Content;
                }
                Products.AddRange(productsList.Take(pageSize), NotifyCollectionChangedAction.Add);      // Fast Render Approach
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
        }

        [RelayCommand]
        async Task GoToProductDetails(Product product)
        {
            await Shell.Current.GoToAsync("ProductPage", true, new Dictionary<string, object>
            {
                {"Product", product }
            });
        }
    }
}
