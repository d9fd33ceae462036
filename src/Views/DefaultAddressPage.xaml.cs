/*
 * Binds the address page to DefaultAddressViewModel and, on each appearance, sets IsBusy so the
 * addresses load again.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class DefaultAddressPage : ContentPage
{
    DefaultAddressViewModel viewModel;

    public DefaultAddressPage(DefaultAddressViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = this.viewModel = viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // The bound refresh view loads the addresses.
        viewModel.IsBusy = true;
    }
}
