/*
 * Page built from XAML whose bindings resolve against the LottieViewModel passed to its
 * constructor.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class LottiePage : ContentPage
{
	public LottiePage(LottieViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
	}
}
