/*
 * Runs product searches through ProductServices and publishes the matches as a new
 * ObservableCollection. Each media path is prefixed with App.AzureFrontendUrl, and the first media
 * path is copied into TempField. Search is exposed as a command, while SearchWhile does the same
 * work as a plain method. GoToProductDetails hands the chosen product to ProductPage as a
 * navigation parameter.
 */
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using System.Linq;

namespace NorviRa.Customer.ViewModels
{
    public partial class SearchViewModel : BaseViewModel
    {
        public ProductServices dataProductsService;
        [ObservableProperty]
        public ObservableCollection<Product> searchResults;

        public SearchViewModel(ProductServices productServices)
        {
            dataProductsService = productServices;
        }

        [RelayCommand]
        public async Task Search(string query)
        {
            var searchResults = await dataProductsService.SearchProductsAsync(query);
            // Assigning a whole new collection raises one change for SearchResults instead of an
            // event per item.
            SearchResults = new ObservableCollection<Product>(searchResults);

            foreach (var item in SearchResults)
            {
                foreach (MediaContent media in item.MediaContents)
                {
                    // A stored path such as images/a.png becomes App.AzureFrontendUrl followed by
                    // images/a.png.
                    media.Content = App.AzureFrontendUrl + media.Content;
                }
                // Read after the loop, so TempField gets the already prefixed path, or null for a
                // product with no media.
                item.TempField = item.MediaContents.FirstOrDefault()?.Content;
            }
        }

        /// <summary>
        /// Has no RelayCommand attribute, so callers invoke it directly.
        /// </summary>
        public async Task SearchWhile(string query)
        {
            var searchResults = await dataProductsService.SearchProductsAsync(query);
            SearchResults = new ObservableCollection<Product>(searchResults);

            foreach (var item in SearchResults)
            {
                foreach (MediaContent media in item.MediaContents)
                {
                    media.Content = App.AzureFrontendUrl + media.Content;
                }
                item.TempField = item.MediaContents.FirstOrDefault()?.Content;
            }
        }

        [RelayCommand]
        public async Task GoToProductDetails(Product product)
        {
            // The product object goes under the key Product, and the navigation is animated.
            await Shell.Current.GoToAsync("ProductPage", true, new Dictionary<string, object>
            {
                { "Product", product }
            });
        }
    }
}
