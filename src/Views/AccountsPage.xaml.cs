/*
 * Binds the page to its injected AccountsViewModel. Each time the page appears, it runs three
 * loads in turn, each awaited before the next starts.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class AccountsPage : ContentPage
{
    AccountsViewModel viewModel;

    public AccountsPage(AccountsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = this.viewModel = viewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        await viewModel.IsRegister();
        await viewModel.ShowRecentPurchasesAsync();
        await viewModel.LoadSuggestedProducts();
    }
}
