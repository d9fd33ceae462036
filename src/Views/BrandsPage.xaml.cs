/*
 * Page that binds to the view model it is given and asks it to show brands when navigated to.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class BrandsPage : ContentPage
{
    BrandsViewModel viewModel;
    public BrandsPage(BrandsViewModel viewModel)
    {
        InitializeComponent();
        // The field keeps the view model so OnNavigatedTo can call it later.
        BindingContext = this.viewModel = viewModel;
    }

	protected async override void OnNavigatedTo(NavigatedToEventArgs args)
	{
		base.OnNavigatedTo(args);
        // Called again on every navigation to this page, not only the first.
        await viewModel.ShowBrands();
	}
}
