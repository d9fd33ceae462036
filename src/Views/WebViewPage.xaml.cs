/*
 * Builds the page from its markup, then binds it to the view model passed in.
 */
namespace NorviRa.Customer.Views;

using NorviRa.Customer.ViewModels;

public partial class WebViewPage : ContentPage
{
    public WebViewPage(WebViewViewModel viewModel)
    {
		InitializeComponent();

        BindingContext = viewModel;
	}
}
