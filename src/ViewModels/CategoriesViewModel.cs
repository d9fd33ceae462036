/*
 * Receives a Category through a Shell query parameter, fills sample merchants, loads that
 * category's subcategories from ProductServices, and shows the products of the selected
 * subcategory. LoadSubCategories needs Category to be set first; it prefixes icon paths with
 * App.AzureFrontendUrl and loads the first subcategory's products. LoadSubsProducts is also
 * exposed as a command for switching to another subcategory.
 */
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

namespace NorviRa.Customer.ViewModels;

[QueryProperty(nameof(Category), "Category")]
public partial class CategoriesViewModel : BaseViewModel
{
    public ProductServices dataProductsService;

    [ObservableProperty]
    Category category;

    [ObservableProperty]
    ObservableCollection<Category> categories;

    [ObservableProperty]
    ObservableCollection<Product> products;

    [ObservableProperty]
    ObservableCollection<Category> subCategories;

    [ObservableProperty]
    ObservableCollection<Merchant> merchants;

    [ObservableProperty]
    string selectedCategory;

    public CategoriesViewModel(ProductServices productServices)
    {
        dataProductsService = productServices;

        Merchants = new ObservableCollection<Merchant>();
    }

    public async Task LoadSubCategories()
    {

        // Category must already be set by navigation; a null Category throws here.
        SelectedCategory = Category.Name;

        // Adds ten generated merchants. Merchants is not cleared, so each call appends ten more.
        // For example, merchant 0 gets postal code "0" because i is zero.
        for (int i = 0; i < 10; i++)
        {
            var merchant = new Merchant();
            merchant.Id = i;
            merchant.Name = i + "Merchant " + i;
            merchant.Address = new Address()
            {
                Address1 = i + " Merchant Ave.",
                Address2 = i.ToString(),
                City = "Merchant City",
                PostalCode = (i * DateTime.Now.Ticks).ToString(),
                AddressType = AddressType.SHIPPING
            };
            Merchants.Add(merchant);
        }

        var subCategories = await dataProductsService.GetSubCategoriesAsync(Category.Id);

        SubCategories = new ObservableCollection<Category>(subCategories);

        foreach (var item in SubCategories)
        {
            item.IconImage = $"{App.AzureFrontendUrl}{item.IconImage}";
        }

        // Products load only when at least one subcategory exists, and then only for the first
        // one.
        if (SubCategories.Count() > 0)
            await LoadSubsProducts(SubCategories.FirstOrDefault().Id);
    }

    [RelayCommand]
    public async Task LoadSubsProducts(int id)
    {
        // The id must match an item in SubCategories; otherwise FirstOrDefault gives null and
        // reading Name throws.
        SelectedCategory = SubCategories.Where(x => x.Id == id).FirstOrDefault().Name;

        var productsByCategory = await dataProductsService.GetCategoryProductsAsync(id);

        Products = new ObservableCollection<Product>(productsByCategory);

        foreach (var item in Products)
        {
            foreach (var media in item.MediaContents)
            {
                media.Content = $"{App.AzureFrontendUrl}{media.Content}";
            }

            // TempField holds the first media item's full URL, or null when the product has no
            // media.
            item.TempField = item.MediaContents.FirstOrDefault()?.Content;
        }
    }

    #region Commands

    // GoToProductDetailsCommand
    [RelayCommand]
    async Task GoToProductDetails(Product product)
    {
        // Navigates to ProductPage with animation and passes the product under the "Product" key.
        await Shell.Current.GoToAsync(nameof(ProductPage), true, new Dictionary<string, object>
        {
            {"Product", product },
        });
    }
    #endregion
}
