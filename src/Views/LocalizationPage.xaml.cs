/*
 * Loads the page's XAML-defined controls, then binds them to the supplied view model.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class LocalizationPage : ContentPage
{
	public LocalizationPage(LocalizationViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
	}
}
