/*
 * Page that binds the injected view model and lets two tap handlers show or mask the password and
 * confirmation entries, reading the tapped label's text as the current state.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class RegisterPage : ContentPage
{
	RegisterViewModel viewModel;

	public RegisterPage(RegisterViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = this.viewModel = viewModel;
	}

	void Password_Tapped(object sender, TappedEventArgs e)
	{
		Label label = (Label)sender;

		// Any other label text falls to the else branch, which masks the entry.
		if (label.Text == "eye")
		{
			label.Text = "eye-slash";
			passwordEntry.IsPassword = false;
		}
		else
		{
			label.Text = "eye";
			passwordEntry.IsPassword = true;
		}
	}

	void ConfirmPassword_Tapped(object sender, TappedEventArgs e)
	{
		Label label = (Label)sender;

		if (label.Text == "eye")
		{
			label.Text = "eye-slash";
			confirmPasswordEntry.IsPassword = false;
		}
		else
		{
			label.Text = "eye";
			confirmPasswordEntry.IsPassword = true;
		}
	}
}
