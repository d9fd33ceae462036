/*
 * Content view built from XAML; it sets no BindingContext, so it inherits its parent's.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class LoginView : ContentView
{
	public LoginView()
	{
		InitializeComponent();
	}
}
