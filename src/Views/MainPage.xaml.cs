/*
 * Binds to MainViewModel and calls OnAppearingAsync on every appearance; OnAppearing returns
 * without waiting for it.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class MainPage : ContentPage
{
    MainViewModel viewModel;

    public MainPage(MainViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = this.viewModel = viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        viewModel.OnAppearingAsync();
    }
}
