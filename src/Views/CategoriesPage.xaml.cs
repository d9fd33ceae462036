/*
 * Binds to CategoriesViewModel and loads subcategories every time Shell navigates to this page,
 * after the base handler has run.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class CategoriesPage : ContentPage
{
    CategoriesViewModel viewModel;

    public CategoriesPage(CategoriesViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = this.viewModel = viewModel;
    }

    protected override async void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
        await viewModel.LoadSubCategories();
    }
}
