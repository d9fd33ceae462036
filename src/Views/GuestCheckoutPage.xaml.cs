/*
 * Builds the checkout page from its XAML and binds it to the injected view model, which it also
 * keeps in a field.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class GuestCheckoutPage : ContentPage
{
    GuestCheckoutViewModel viewModel;
    public GuestCheckoutPage(GuestCheckoutViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = this.viewModel = viewModel;
    }

    protected override void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
    }
}
