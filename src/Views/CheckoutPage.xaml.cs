/*
 * Binds to CheckoutViewModel and calls LoadCheckoutData on every appearance without awaiting
 * anything.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class CheckoutPage : ContentPage
{
    CheckoutViewModel viewModel;

    public CheckoutPage(CheckoutViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = this.viewModel = viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        viewModel.LoadCheckoutData();
    }
}
