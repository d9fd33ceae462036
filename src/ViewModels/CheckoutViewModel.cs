/*
 * Drives the checkout screen. It loads the customer's default delivery address and the basket,
 * totals prices and delivery fees, and turns the basket into a posted customer order. The totals
 * filled by LoadCheckoutData are copied into the order by PlaceOrder, so loading must come first.
 * On a successful post, PlaceOrder empties the basket store and navigates back two pages.
 */
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

namespace NorviRa.Customer.ViewModels;

public partial class CheckoutViewModel : BaseViewModel
{
    readonly IShoppingBasketDataStore dataShoppingBasketDataStore;
    CustomerOrderServices orderServices;
    ProductServices productServices;
    AccountServices accountServices;

    /// <summary>
    /// The toolkit generates public change-notifying properties (Items, SubTotal, GrandTotal and so
    /// on) from these fields, and the code below sets those generated properties so bindings
    /// update.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<Basket> items;
    [ObservableProperty]
    ProductSpecific specific;
    [ObservableProperty]
    decimal subTotal; 
    [ObservableProperty]
    decimal grandTotal;
    [ObservableProperty]
    decimal totalDeliveryFee;
    [ObservableProperty]
    public string instructions;
    [ObservableProperty]
    public string paymentMode;
    [ObservableProperty]
    ShippingService defaultShippingService;

    decimal TotalItemWeight;   

    public CheckoutViewModel(IShoppingBasketDataStore  dataShoppingBasketDataStore,
        CustomerOrderServices orderServices,
        ProductServices productServices,
        AccountServices accountServices
        )
    {
        this.dataShoppingBasketDataStore = dataShoppingBasketDataStore;
        this.orderServices = orderServices;
        this.productServices = productServices;
        this.accountServices = accountServices;

        // An empty address to start with; LoadDeliveryAddress may replace it with the default
        // address or with null.
        CustomerAddress = new CustomerAddress();
    }

    public async void LoadCheckoutData()
    {
        // LoadDeliveryAddress returns void and can't be awaited, so the basket load starts as soon
        // as it reaches its first await.
        LoadDeliveryAddress();
        await LoadBasketDataAsync();
    }
    public async void LoadDeliveryAddress()
    {
        var addresses = await orderServices.GetCustomerAddressesAsync();

        if (addresses != null)
        {
            // SingleOrDefault gives null when no address is marked default and throws when more
            // than one is.
            CustomerAddress = addresses.Where(a => a.IsDefault == true).SingleOrDefault();
            IsCheckoutReady = true;
            IsLoggedIn = true; 
        }

        // Reached only when the service returned no addresses and no earlier call set either flag;
        // nothing here clears them.
        if(IsLoggedIn == false && IsCheckoutReady== false)
        {
            var action = await Shell.Current.DisplayActionSheet("Are you registered?", "Continue Shopping", null, "Login or Register");
            if (action.Contains("Login"))
            {
                
                await Shell.Current.GoToAsync(nameof(LoginPage));
            }
            else
            {
                await Shell.Current.GoToAsync("../..");
            }
        }

    }

    public async Task LoadBasketDataAsync()
    {
        // Totals are reset first so a reload doesn't add onto old sums. Items priced 20 and 15
        // with fees 5 and 3 give SubTotal 35, TotalDeliveryFee 8 and GrandTotal 43.
        SubTotal = decimal.Zero;
        GrandTotal = decimal.Zero;
        TotalDeliveryFee = decimal.Zero;

        var items = await dataShoppingBasketDataStore.GetItemsAsync();
        Items = new ObservableCollection<Basket>(items);
        foreach(var item in Items)
        {
            if(item.Specifics==null)
            {
                // Keeps PlaceOrder's Split off null; the placeholder becomes a specific named N/A
                // with an empty description.
                item.Specifics = "N/A";
            }

            SubTotal += item.TotalPrice;
            TotalDeliveryFee += item.DeliveryFee;
        }
        GrandTotal = SubTotal + TotalDeliveryFee;
    }

    [RelayCommand]
    public async Task SetDefaultAddress()
    {
        await Shell.Current.GoToAsync(nameof(DefaultAddressPage));
    }

    [RelayCommand]
    public async Task PlaceOrder()
    {
        // With no default address there is nowhere to ship to, so nothing is posted.
        if (CustomerAddress == null)
        {
            await Shell.Current.DisplayAlert("Oooppss!", "Please set a default delivery address.", "Ok");
            return;
        }
        var order = new CustomerOrder
        {
            CreatedOn = DateTime.UtcNow,
            ShipToAddress = CustomerAddress,
            PaymentMode = PaymentMode,
            Instruction = Instructions, 
            TotalAmount = GrandTotal,
            TotalShippingCost = TotalDeliveryFee
             

        };
        var cart = new Cart
        {
             CreatedOn = DateTime.UtcNow,
             ShippingTotal = TotalDeliveryFee,

        };

        cart.Items = new List<CartItem>();
        // Each product's shipping weight counts zero as one and is multiplied by quantity. Weights
        // 0 and 2.5 at quantities 3 and 2 give 3 + 5 = 8.
        decimal totalWeights = decimal.Zero;
        foreach (var item in Items)
        {
            var specs = item.Specifics.Split(':');
            CartItem cartItem = new CartItem
            {
                DefaultImage = item.DefaultImage,
                CreatedOn = DateTime.UtcNow,
                Price = item.Price,
                Quantity = item.Quantity,
                Product = await productServices.GetProductAsync(item.ProductId),
                Specifics = new List<ProductSpecific>()
            };

            decimal weightPerItem = cartItem.Product.ShippingWeight;
            if(weightPerItem == decimal.Zero) { weightPerItem = decimal.One; }
            weightPerItem = weightPerItem * cartItem.Quantity;
            totalWeights += weightPerItem;
            

            // Specifics are read as name:value, so Color:Red gives Name Color and Description Red.
            // Text without a colon becomes the Name.
            cartItem.Specifics.Add(new ProductSpecific
            {
                Name = specs[0],
                Description = specs.Length > 1 ? specs[1] : string.Empty,
            });


            cart.Items.Add(cartItem);
        }
        var shippingCostType = ShippingCostType.STANDARD;
        // The summed weight picks a standard-rate service, but the order's shipping cost still
        // comes from the basket fees.
        ShippingService shippingService = await orderServices.GetShippingServiceAsync(totalWeights, shippingCostType);

        order.TotalShippingCost = TotalDeliveryFee;
        order.Cart = cart;
        order.ShippingService = shippingService;


        var result = await orderServices.PostCustomerOrderAsync(order);
        if (result != null)
        {
            await Shell.Current.DisplayAlert("Order Posted", "Thank you for using this app", "Ok");
            // Basket items are deleted only after a successful post, so a failed post leaves the
            // basket for another try.
            foreach (var item in Items)
            {
               await dataShoppingBasketDataStore.DeleteItemAsync(item.Id);
            }

            await Shell.Current.GoToAsync("../..");
         
        }
        else
        {
            await Shell.Current.DisplayAlert("Oooppss!", "Something is wrong.", "Ok");
        }

    }
}
