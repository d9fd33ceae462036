/*
 * Popup page that saves an address through the injected view model, updating when its IsUpdating
 * flag is set and adding otherwise, then closes itself.
 */
using Mopups.Pages;
using Mopups.Services;
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class NewAddressPopupPage : Mopups.Pages.PopupPage
{
    DefaultAddressViewModel viewModel;
	public NewAddressPopupPage(DefaultAddressViewModel viewModel)
	{
		InitializeComponent();
        BackgroundColor = Color.FromArgb("#80000000");
        BindingContext = this.viewModel = viewModel;
	}


    async void Button_Clicked(System.Object sender, System.EventArgs e)
    {
        if (viewModel.IsUpdating)
        {
            await viewModel.UpdateAddress();
        }
        else
        {
            await viewModel.AddAddress();
        }

        // The popup closes only after the save completes; if the save throws, this line is not
        // reached and the popup stays open.
        await MopupService.Instance.PopAsync();
    }
}
