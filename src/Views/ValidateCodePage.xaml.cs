/*
 * Hosts the code-entry screen. The injected LoginViewModel serves as the page's binding context,
 * and when the PIN control reports a complete entry, the PIN is passed to that view model's
 * ConfirmCode. The page also subscribes to the local notification service's events.
 */
using NorviRa.Customer.ViewModels;
using PINView.Maui.Helpers;

namespace NorviRa.Customer.Views;

public partial class ValidateCodePage : ContentPage
{
    LoginViewModel viewModel;

    private readonly Plugin.LocalNotification.INotificationService _notificationService;

    public ValidateCodePage(LoginViewModel viewModel,Plugin.LocalNotification.INotificationService notificationService)
    {
        InitializeComponent();

        _notificationService = notificationService;
        // One instance backs both the XAML bindings and the completion handler, so both use the
        // same login state.
        this.BindingContext = this.viewModel = viewModel;

        _notificationService.NotificationReceived += ShowCustomAlertFromNotification;
        _notificationService.NotificationActionTapped += Current_NotificationActionTapped;

    }



    private void Current_NotificationActionTapped(Plugin.LocalNotification.EventArgs.NotificationActionEventArgs e)
    {
    }

    private void ShowCustomAlertFromNotification(Plugin.LocalNotification.EventArgs.NotificationEventArgs e)
    {
    }

    private async void PINView_PINEntryCompleted(object sender, PINCompletedEventArgs e)
    {
       // The handler is async void to match the event signature.
       await viewModel.ConfirmCode(e.PIN);
    }
}
