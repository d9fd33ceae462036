/*
 * Exercises the customer app's shopping flow against the backend's Store: categories, search, the
 * product page, adding to the basket, cart totals, checkout and its failure cases. Each test
 * drives pages or view models taken from the app's services and waits with Until for asynchronous
 * loads. It then checks the basket store, shown values, alerts recorded by Host, or the orders
 * saved in the backend. Expected prices and delivery fees are worked out from the seeded products
 * and shipping rates.
 */
extern alias backend;

using System.Globalization;
using Microsoft.Maui;
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using NorviRa.Customer.ViewModels;
using NorviRa.Customer.Views;
using Store = backend::NorviRa.Backend.Store;

namespace NorviRa.Customer.Tests;

public class ShoppingTests : AppTest
{
    /// <summary>
    /// Resolves the app's basket store on each access, so tests read and add lines through the same
    /// store the view models use.
    /// </summary>
    IShoppingBasketDataStore Basket => Service<IShoppingBasketDataStore>();

    /// <summary>
    /// The backend's record for CustomerEmail, used to inspect the orders and addresses that
    /// checkout reads or writes.
    /// </summary>
    backend::NorviRa.Backend.UserRecord Customer => Stored(s => s.FindUser(CustomerEmail));

    /// <summary>
    /// Navigates with a Product holding only an Id, then waits until UnitPrice is above zero, which
    /// happens only after the details have loaded.
    /// </summary>
    async Task<(ProductPage Page, ProductDetailViewModel Vm)> OpenProduct(int id)
    {
        await GoTo(nameof(ProductPage), new Dictionary<string, object> { { "Product", new Product { Id = id } } });
        var shown = await Showing<ProductPage, ProductDetailViewModel>();
        await Until(() => shown.ViewModel.UnitPrice > 0, "the product");
        return shown;
    }

    /// <summary>
    /// Single throws unless exactly one radio button shows the value, so a missing or repeated
    /// choice fails the test.
    /// </summary>
    static void Choose(ProductPage page, string value) =>
        All<RadioButton>(page).Single(r => (string)r.Content == value).IsChecked = true;

    [Fact]
    public async Task A_category_shows_its_sub_categories_and_their_products()
    {
        var (_, home) = await Showing<MainPage, MainViewModel>();
        // Waiting for the refresh to end, as well as for four categories, lets the home page
        // settle before a category is opened.
        await Until(() => home.Categories.Count == 4 && !home.IsRefreshing, "the categories");

        await home.GotoCategoryCommand.ExecuteAsync(home.Categories.Single(c => c.Name == "Clothing"));
        var (page, vm) = await Showing<CategoriesPage, CategoriesViewModel>();
        await Until(() => vm.Products?.FirstOrDefault()?.TempField != null, "the first sub-category's products and their images");

        Assert.Equal(new[] { "Shirts", "Hoodies", "Hats" }, vm.SubCategories.Select(c => c.Name));
        Assert.Equal($"{App.AzureFrontendUrl}/images/categories/shirts.png", vm.SubCategories[0].IconImage);
        Assert.Equal(new[] { 1, 2, 3 }, vm.Products.Select(p => p.Id));
        Assert.Equal($"{App.AzureFrontendUrl}/images/products/1-1.jpg", vm.Products[0].TempField);

        ((IButtonController)All<Button>(page).Single(b => b.Text == "Hats")).SendClicked();
        // The click replaces the product list asynchronously, so waiting for both the selected
        // name and a first id of 7 avoids reading the old list.
        await Until(() => vm.SelectedCategory == "Hats" && vm.Products[0].Id == 7, "the hats");
        Assert.Equal(new[] { 7, 8, 9 }, vm.Products.Select(p => p.Id));
    }

    [Fact]
    public async Task Typing_lists_matching_products_and_clearing_empties_the_list()
    {
        await GoTo(nameof(SearchPage));
        var (page, vm) = await Showing<SearchPage, SearchViewModel>();
        var bar = page.FindByName<SearchBar>("searchBar");

        bar.Text = "mug";
        await Until(() => vm.SearchResults?.Count == 3 && vm.SearchResults[0].TempField != null, "the mugs and their images");
        Assert.All(vm.SearchResults, p => Assert.Contains("Mug", p.Name));
        Assert.StartsWith(App.AzureFrontendUrl + "/images/products/", vm.SearchResults[0].TempField);

        bar.Text = "";
        // Clearing the text empties the results at once, so no wait is needed here.
        Assert.Empty(vm.SearchResults);

        // The search command also accepts the query directly, without going through the bar.
        await vm.SearchCommand.ExecuteAsync("bottle");
        Assert.Equal(new[] { 13, 14, 15 }, vm.SearchResults.Select(p => p.Id));
    }

    [Fact]
    public async Task Product_page_shows_the_product_and_prices_the_chosen_value()
    {
        var (page, vm) = await OpenProduct(1);

        Assert.Equal("Classic Cotton Shirt", vm.Product.Name);
        Assert.StartsWith(App.AzureFrontendUrl + "/", vm.Product.MediaContents[0].Content);
        Assert.EndsWith("/images/products/1-1.jpg", vm.Product.MediaContents[0].Content);
        Assert.Equal(4m, vm.Rating); // (5 + 4 + 3) / 3
        Assert.Equal(19.99m, vm.UnitPrice);
        Assert.Equal($"Price ranges from {19.99m:C2} - {19.99m:C2}", vm.RetailPriceRange);
        Assert.Null(vm.Specific);

        Choose(page, "M");
        // Choosing a value fetches its own price, so the wait ends when 21.49 replaces the base
        // price.
        await Until(() => vm.UnitPrice == 21.49m, "the price of M");
        Assert.Equal(("Size", "M"), (vm.Specific.Name, vm.Specific.Description));

        vm.DecreaseQuantityCommand.Execute(null);
        // A decrease does not take Quantity below 1 here; the two increases and one decrease that
        // follow leave it at 2.
        Assert.Equal(1, vm.Quantity);
        vm.IncreaseQuantityCommand.Execute(null);
        vm.IncreaseQuantityCommand.Execute(null);
        vm.DecreaseQuantityCommand.Execute(null);
        Assert.Equal(2, vm.Quantity);
    }

    [Fact]
    public async Task Add_to_cart_needs_a_specific_and_makes_a_priced_line()
    {
        await SignInCustomer();
        var (page, vm) = await OpenProduct(1);
        var add = (IButtonController)All<Button>(page).Single(b => b.Text == "Add to Cart");

        add.SendClicked();
        // Without a chosen specific the click adds nothing, and the check can run straight away.
        Assert.Empty(await Basket.GetItemsAsync());

        Choose(page, "M");
        await Until(() => vm.UnitPrice == 21.49m, "the price of M");
        vm.IncreaseQuantityCommand.Execute(null);
        add.SendClicked();
        // The add runs asynchronously after the click, so the basket is polled until a line
        // appears.
        await Until(() => Basket.GetItemsAsync().Result.Any(), "a basket line");

        var line = (await Basket.GetItemsAsync()).Single();
        Assert.Equal((1, 21.49m, 2, "Size: M"), (line.ProductId, line.Price, line.Quantity, line.Specifics));
        Assert.Equal(5.5m, line.DeliveryFee); // 2 × 0.5 kg, Standard Small Parcel: 4.50 + 1.00/kg
        Assert.Equal(vm.Product.MediaContents[0].Content, line.DefaultImage);
    }

    [Fact]
    public async Task Cart_shows_totals_recomputes_them_and_checks_out_only_with_a_line()
    {
        await SignInCustomer();
        await Basket.AddItemAsync(new Basket { ProductId = 1, ProductName = "Classic Cotton Shirt", Price = 21.49m, Quantity = 1, DeliveryFee = 5m });
        await GoTo(nameof(CartPage));
        var (_, vm) = await Showing<CartPage, ShoppingBasketViewModel>();
        await Until(() => vm.Items?.Count == 1 && vm.GrandTotal != 0, "the basket and its totals");
        var line = vm.Items[0];
        // A line with no Specifics shows as "N/A"; the grand total is 21.49 + 5 = 26.49.
        Assert.Equal((21.49m, 5m, 26.49m, "N/A"), (vm.SubTotal, vm.TotalDeliveryFee, vm.GrandTotal, line.Specifics));

        await vm.IncreaseCommand.ExecuteAsync(line);
        // At two units the delivery fee is recomputed to 5.5, so the grand total is 2 × 21.49 +
        // 5.5 = 42.98 + 5.5 = 48.48.
        await Until(() => vm.GrandTotal == 48.48m, "the totals for two");
        Assert.Equal((2, 42.98m, 5.5m), (line.Quantity, vm.SubTotal, vm.TotalDeliveryFee));

        await vm.DecreaseCommand.ExecuteAsync(line);
        await vm.DecreaseCommand.ExecuteAsync(line);
        // Two decreases from 2 stop at 1, and the totals return to 21.49 + 5 = 26.49.
        await Until(() => vm.GrandTotal == 26.49m, "the totals for one");
        Assert.Equal(1, line.Quantity);

        // With a line in the basket, checkout opens CheckoutPage, and ".." returns to the cart.
        await vm.CheckoutCommand.ExecuteAsync(null);
        await Showing<CheckoutPage, CheckoutViewModel>();
        await GoTo("..");
        await Showing<CartPage, ShoppingBasketViewModel>();

        await vm.DeleteCommand.ExecuteAsync(line);
        await Until(() => vm.Items.Count == 0 && vm.GrandTotal == 0, "an empty basket");
        // With the basket empty, checkout leaves CartPage as the current page.
        await vm.CheckoutCommand.ExecuteAsync(null);
        Assert.IsType<CartPage>(Shell.CurrentPage);
    }

    [Fact]
    public async Task Checkout_posts_the_order_empties_the_basket_and_goes_back()
    {
        await SignInCustomer();
        await Basket.AddItemAsync(new Basket { ProductId = 1, ProductName = "Classic Cotton Shirt", Price = 21.49m, Quantity = 2, DeliveryFee = 5.5m, Specifics = "Size: M" });
        await GoTo(nameof(CartPage));
        await GoTo(nameof(CheckoutPage));
        var (_, vm) = await Showing<CheckoutPage, CheckoutViewModel>();
        // The address, the basket and the totals load separately, so the wait covers all three.
        await Until(() => vm.CustomerAddress?.Id == 1 && vm.Items?.Count == 1 && vm.GrandTotal != 0, "the address, the basket and its totals");
        // 2 × 21.49 = 42.98, plus 5.5 delivery, gives 48.48.
        Assert.Equal((42.98m, 5.5m, 48.48m), (vm.SubTotal, vm.TotalDeliveryFee, vm.GrandTotal));

        vm.PaymentMode = "Card";
        await vm.PlaceOrderCommand.ExecuteAsync(null);

        // The newest order in the customer's backend record is the one just posted.
        var order = Customer.Orders.Last();
        Assert.Equal((1, "Card", 48.48m, 5.5m), (order.ShipToAddress.Id, order.PaymentMode, order.TotalAmount, order.TotalShippingCost));
        var item = Assert.Single(order.Cart.Items);
        // The line's "Size: M" reaches the server as a specific named "Size", and the product
        // carries its 0.5 kg shipping weight.
        Assert.Equal((1, 0.5m, 2, 21.49m, "Size"), (item.Product.Id, item.Product.ShippingWeight, item.Quantity, item.Price, item.Specifics[0].Name));
        Assert.Equal(("Standard Small Parcel", "STANDARD"), (order.ShippingService.Name, order.ShippingService.CostType.ToString()));
        // After posting, the app shows a thank-you alert, empties the basket and returns to
        // MainPage.
        Assert.Contains("Order Posted: Thank you for using this app", Host.Alerts);
        Assert.Empty(await Basket.GetItemsAsync());
        await Showing<MainPage, MainViewModel>();
    }

    [Theory]
    [InlineData("Login or Register", typeof(LoginPage))]
    [InlineData(null, typeof(MainPage))]
    public async Task Checkout_not_signed_in_asks_to_register(string answer, Type next)
    {
        // The simulated action sheet returns this answer: "Login or Register" leads to LoginPage,
        // and a dismissed sheet (null) leads back to MainPage.
        Host.ActionSheetAnswer = answer;
        await GoTo(nameof(CartPage));
        await GoTo(nameof(CheckoutPage));
        // Alerts are recorded as "title: message", so this matches the registration question.
        await Until(() => Host.Alerts.Contains("Are you registered?: Login or Register"), "the question");
        await Until(() => next.IsInstanceOfType(Shell.CurrentPage), next.Name);
    }

    [Fact]
    public async Task Totals_are_price_times_quantity_plus_delivery_fees_in_cart_and_checkout()
    {
        await Basket.AddItemAsync(new Basket { ProductId = 1, Price = 10m, Quantity = 3, DeliveryFee = 5.5m });
        await Basket.AddItemAsync(new Basket { ProductId = 2, Price = 2.5m, Quantity = 2, DeliveryFee = 1.25m });
        var cart = Service<ShoppingBasketViewModel>();
        var checkout = Service<CheckoutViewModel>();

        await cart.LoadBasketDataAsync();
        await cart.LoadBasketDataAsync(); // a reload starts the sums again
        await checkout.LoadBasketDataAsync();
        await checkout.LoadBasketDataAsync();

        // Subtotal is 3 × 10 + 2 × 2.5 = 35, delivery is 5.5 + 1.25 = 6.75 and the grand total is
        // 41.75; equal values after two loads show that the sums were not doubled.
        Assert.Equal((35m, 6.75m, 41.75m), (cart.SubTotal, cart.TotalDeliveryFee, cart.GrandTotal));
        Assert.Equal((35m, 6.75m, 41.75m), (checkout.SubTotal, checkout.TotalDeliveryFee, checkout.GrandTotal));
    }

    [Fact]
    public async Task A_product_without_weight_counts_one_per_unit_in_fees_and_the_shipping_service()
    {
        await SignInCustomer(); // Baseball Cap: ShippingWeight 0
        var product = Service<ProductDetailViewModel>();
        // Loads product 9 straight into the view model, without navigating to its page.
        await product.ShowProduct(9);
        product.Specific = new ProductSpecific { Name = "Color", Description = "Black" };
        product.Quantity = 6;
        await product.AddToCartCommand.ExecuteAsync(product.Product);
        var line = (await Basket.GetItemsAsync()).Single();
        Assert.Equal(12.5m, line.DeliveryFee); // 6 kg, Standard Parcel: 8.00 + 0.75/kg

        await Service<ShoppingBasketViewModel>().IncreaseCommand.ExecuteAsync(line);
        Assert.Equal(13.25m, line.DeliveryFee); // 7 kg

        await GoTo(nameof(CartPage));
        await GoTo(nameof(CheckoutPage));
        var (_, checkout) = await Showing<CheckoutPage, CheckoutViewModel>();
        await Until(() => checkout.CustomerAddress?.Id == 1 && checkout.Items?.Count == 1 && checkout.GrandTotal != 0, "checkout");
        await checkout.PlaceOrderCommand.ExecuteAsync(null);
        // Seven weightless units count as 7 kg, which selects Standard Parcel rather than the
        // Small Parcel chosen for 1 kg in the earlier checkout.
        Assert.Equal("Standard Parcel", Customer.Orders.Last().ShippingService.Name);
    }

    [Fact]
    public async Task Shipping_weights_and_costs_travel_with_a_dot_in_every_culture()
    {
        await SignInCustomer();
        // fi-FI writes decimals with a comma, so the weights and costs sent below must still be
        // read as the intended numbers.
        CultureInfo.CurrentCulture = new CultureInfo("fi-FI");
        var orders = Service<CustomerOrderServices>();

        var service = await orders.GetShippingServiceAsync(1.5m, ShippingCostType.STANDARD);
        Assert.Equal("Standard Small Parcel", service?.Name);
        // 1.25 kg at that rate gives 4.50 + 1.25 = 5.75.
        Assert.Equal(5.75m, await orders.PostCalculateCostAsync(1.25, service)); // 4.50 + 1.00/kg
    }

    [Fact]
    public async Task A_product_that_cannot_be_loaded_shows_an_alert()
    {
        // The backend cannot supply id 999, so the load fails and exactly one alert is shown.
        await Service<ProductDetailViewModel>().ShowProduct(999);
        Assert.Equal("Oooppss!: Something is wrong.", Assert.Single(Host.Alerts));
    }

    [Fact]
    public async Task Unit_price_is_the_maximum_when_positive_else_the_value_text()
    {
        // Edits the first product's first attribute values directly in the backend Store before
        // the view model asks for prices.
        var values = Backend.Services.GetRequiredService<Store>().Products[0].ProductAttributes[0].AttributeValues;
        values[0].Value = "1.00"; // S: maximum 19.99
        var vm = Service<ProductDetailViewModel>();

        // Although Value is a positive "1.00", the result is the maximum 19.99, because a positive
        // maximum takes precedence.
        Assert.Equal(19.99m, await vm.GetUnitPrice(values[0].Id));
        Assert.Equal(21.49m, await vm.GetUnitPrice(values[1].Id)); // M: maximum 0, Value "21.49"
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task A_refused_order_shows_an_alert_and_keeps_the_basket(bool signedInWithStaleToken)
    {
        // Covers two cases: a visitor who is not signed in, and a signed-in customer whose stored
        // token is swapped for one the backend refuses.
        if (signedInWithStaleToken)
        {
            await SignInCustomer();
            await SecureStorage.SetAsync("oauth_token", """{"accessToken":"expired"}""");
        }
        await Basket.AddItemAsync(new Basket { ProductId = 1, Price = 21.49m, Quantity = 1, DeliveryFee = 5m });
        var vm = Service<CheckoutViewModel>();
        await vm.LoadBasketDataAsync();

        await vm.PlaceOrderCommand.ExecuteAsync(null);

        Assert.Contains("Oooppss!: Something is wrong.", Host.Alerts);
        Assert.Single(await Basket.GetItemsAsync());
        // The basket keeps its line, and Orders staying at 3 shows that nothing was posted for
        // this customer.
        Assert.Equal(3, Customer.Orders.Count);
    }

    [Fact]
    public async Task Checkout_with_no_default_address_posts_no_order()
    {
        await SignInCustomer();
        // Clears IsDefault on every address in the backend record, so checkout finds no delivery
        // address.
        Customer.Addresses.ForEach(a => a.IsDefault = false);
        await Basket.AddItemAsync(new Basket { ProductId = 1, Price = 21.49m, Quantity = 1, DeliveryFee = 5m });
        var vm = Service<CheckoutViewModel>();
        // LoadCheckoutData returns before its loads finish, so the test waits for the basket and
        // the missing address.
        vm.LoadCheckoutData();
        await Until(() => vm.CustomerAddress == null && vm.Items?.Count == 1, "the basket and no address");

        await vm.PlaceOrderCommand.ExecuteAsync(null);

        // Placing the order stops at this single alert and adds no order.
        Assert.Equal("Oooppss!: Please set a default delivery address.", Assert.Single(Host.Alerts));
        Assert.Equal(3, Customer.Orders.Count);
    }
}
