using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class ProductPage : ContentPage
{
	ProductDetailViewModel ViewModel;
	public ProductPage(ProductDetailViewModel viewModel)
	{
		InitializeComponent();
        BindingContext = ViewModel = viewModel;
    }

    /// <summary>
    /// Reloads product detail on every navigation to this page.
    /// </summary>
    protected override async void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
        await ViewModel.ShowProductDetail();
    }
    private async void RadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
        // Only the button being checked sets the selection, not the one being unchecked.
        if (sender is RadioButton b && e.Value)
        {
            ViewModel.Specific = new Models.ProductSpecific();
            ViewModel.Specific.Name = b.GroupName;
            ViewModel.Specific.Description = b.Content.ToString();
            // Value holds the bound attribute-value Id; int.Parse throws if it is not a whole
            // number. Specific is replaced before the price is fetched, so each checked button
            // resets the selection.
            ViewModel.UnitPrice = await ViewModel.GetUnitPrice(int.Parse(b.Value.ToString()));
        }
    }
}
