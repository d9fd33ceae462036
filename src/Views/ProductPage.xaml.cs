/*
 * Shows one product through a shared detail view model: it loads the product after navigation, and
 * each newly checked radio button replaces the selected specific and fetches a fresh unit price.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class ProductPage : ContentPage
{
	ProductDetailViewModel viewModel;
	public ProductPage(ProductDetailViewModel viewModel)
	{
		InitializeComponent();
        // The field and the bindings share one instance.
        BindingContext = this.viewModel = viewModel;
    }

    protected override async void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
        await viewModel.ShowProductDetail();
    }
    private async void RadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        // Only the button being checked sets the selection, not the one being unchecked.
        if (sender is RadioButton b && e.Value)
        {
            viewModel.Specific = new Models.ProductSpecific();
            viewModel.Specific.Name = b.GroupName;
            viewModel.Specific.Description = b.Content.ToString();
            // The button's Value must read as an integer, or int.Parse throws.
            viewModel.UnitPrice = await viewModel.GetUnitPrice(int.Parse(b.Value.ToString()));
        }
    }
}
