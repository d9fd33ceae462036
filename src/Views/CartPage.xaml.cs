/*
 * Binds the cart page to ShoppingBasketViewModel and starts a basket load on every appearance by
 * setting IsRefreshing.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class CartPage : ContentPage
{
    ShoppingBasketViewModel viewModel;

    public CartPage(ShoppingBasketViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = this.viewModel = viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The bound refresh view loads the basket.
        viewModel.IsRefreshing = true;
    }
}
