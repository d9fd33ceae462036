/*
 * Page for GuestPasswordViewModel; its only code makes that view model the binding context.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class SetGuestPasswordPage : ContentPage
{
    public SetGuestPasswordPage(GuestPasswordViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
