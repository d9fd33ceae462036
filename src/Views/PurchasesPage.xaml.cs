/*
 * Binds to PurchasesViewModel and reloads the customer's orders, awaited, every time the page is
 * navigated to.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class PurchasesPage : ContentPage
{
    PurchasesViewModel viewModel;

    public PurchasesPage(PurchasesViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = this.viewModel = viewModel;
    }

    protected override async void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
        await viewModel.LoadCustomerOrdersAsync();
    }
}
