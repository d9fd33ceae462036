/*
 * Backs the customer account screen. It checks whether the user is registered and fills the
 * profile fields, loads suggested products with full image links, and splits recent orders into
 * all orders and those still shipping. It also exposes commands that navigate through Shell. The
 * three services arrive through the constructor and are used by the load methods, while
 * IsRegistered, IsRegisteredAsync and IsCheckoutReady come from the base class. Each loader
 * swallows its exceptions, so a failed call can leave its properties unchanged or partly filled.
 */
using System.Collections.ObjectModel;
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using NorviRa.Customer.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace NorviRa.Customer.ViewModels;

public partial class AccountsViewModel : BaseViewModel
{
    CustomerOrderServices orderServices;
    ProductServices productServices;
    AccountServices accountServices;

    /// <summary>
    /// The ObservableProperty attribute makes the toolkit generate a public property with change
    /// notification for each field, such as CustomerOrders or FirstName, and the code below sets
    /// those properties rather than the fields.
    /// </summary>
    [ObservableProperty]
    public ObservableCollection<CustomerOrder> customerOrders;
    [ObservableProperty]
    public ObservableCollection<CustomerOrder> shippingOrders;
    [ObservableProperty]
    public string firstName;
    [ObservableProperty]
    public string lastName;
    [ObservableProperty]
    public string email;
    [ObservableProperty]
    public string mobilePhone;
    [ObservableProperty]
    public string userName;
    [ObservableProperty]
    public string photo;
    [ObservableProperty]
    ObservableCollection<Product> suggestedProducts;
    [ObservableProperty]
    List<Product> productsList;

    public AccountsViewModel(CustomerOrderServices customerOrderServices,
                             ProductServices productServices,
                             AccountServices accountServices)
    {
        this.productServices = productServices;
        this.orderServices = customerOrderServices;
        this.accountServices = accountServices;
    }

    /// <summary>
    /// Returns whether an account exists. An unconfirmed account is sent to the code validation
    /// page instead of loading the profile, and any exception returns false.
    /// </summary>
    public async Task<bool> IsRegister()
    {
        try
        {
            IsRegistered = await IsRegisteredAsync(accountServices);
            if (IsRegistered.hasAccount)
            {
                if (!IsRegistered.isConfirmed)
                {
                    await Shell.Current.GoToAsync(nameof(ValidateCodePage));
                }
                else
                {
                    var user = await accountServices.GetUserInfo();
                    if (user is not null)
                    {
                        FirstName = user.FirstName;
                        LastName = user.LastName;
                        Email = user.Email;
                        MobilePhone = user.PhoneNumber;
                        UserName = Email.Substring(0, Email.IndexOf("@"));                        
                        Photo = user.Photo;
                    }
                }
            }
            return IsRegistered.hasAccount;
        }
        catch { }

        return false;
    }

    public async void ShowData()
    {
        await Task.Delay(100);
    }

    public async Task LoadSuggestedProducts()
    {
        try
        {
            var products = await productServices.GetProductsAsync(1, 25);
            // The cast needs the service to return an actual List<Product>. Any other collection
            // type throws, and the empty catch leaves ProductsList unchanged.
            ProductsList = (List<Product>)products;

            foreach (var item in ProductsList)
            {                
                foreach (var prodMedia in item.MediaContents)
                {
                    // Each media path is prefixed with App.AzureFrontendUrl so that bindings
                    // receive complete image addresses.
                    prodMedia.Content = App.AzureFrontendUrl + prodMedia.Content;
                }
                // TempField holds the first image link for the list, or null for a product with no
                // media.
                item.TempField = item.MediaContents.FirstOrDefault()?.Content;
            }
        }
        catch 
        {

        }      
    }

    public async Task ShowRecentPurchasesAsync()
    {
        try
        {
            // ShippingOrders is replaced before the fetch so that entries from an earlier load
            // don't remain. If the fetch throws, it stays empty.
            ShippingOrders = new();
            var recentPurchases = await orderServices.GetCustomerOrdersAsync();
            CustomerOrders = new ObservableCollection<CustomerOrder>(recentPurchases);
            foreach (var orderItem in CustomerOrders)
            {
                foreach (var item in orderItem.Cart.Items)
                {
                    // A product with no media gives a null content, and concatenation treats null
                    // as empty, so DefaultImage becomes just the base URL.
                    item.DefaultImage = App.AzureFrontendUrl + item.Product.MediaContents.FirstOrDefault()?.Content;
                }
                // An order counts as still shipping when its latest status entry is anything but
                // COMPLETED, or when it has no status entries yet.
                if (orderItem.CustomerOrderStatuses.LastOrDefault()?.OrderStatus.StatusType != OrderStatusType.COMPLETED)
                {
                    ShippingOrders.Add(orderItem);
                }
            }
        }
        catch 
        {

        }
    }

    [RelayCommand]
    public async Task SetDefaultAddress()
    {
        await Shell.Current.GoToAsync(nameof(DefaultAddressPage));
    }

    [RelayCommand]
    public async Task GotoPurchases()
    {
        await Shell.Current.GoToAsync(nameof(PurchasesPage));
    }

    [RelayCommand]
    public async Task GoSetGuestPassword()
    {
        // The guest password page opens only while checkout isn't ready. Otherwise the command
        // does nothing.
        if (!IsCheckoutReady)
        {
            await Shell.Current.GoToAsync(nameof(SetGuestPasswordPage));
        }
    }

    [RelayCommand]
    public async Task GoTrackOrder(CustomerOrder orderItem)
    {
        // The order travels as a Shell navigation parameter under the key "Order", which the
        // details page reads by that name.
        var nav = new Dictionary<string, object>
        {
            { "Order", orderItem }
        };
        await Shell.Current.GoToAsync(nameof(OrderDetailsPage), true, nav);
    }

    [RelayCommand]
    async Task GoToProductDetails(Product product)
    {
        // The tapped product is passed under the key "Product", and the true argument asks Shell
        // to animate the transition.
        await Shell.Current.GoToAsync(nameof(ProductPage), true,
           new Dictionary<string, object>
           {
             {"Product", product },
           });
    }
}
