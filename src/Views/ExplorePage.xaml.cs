/*
 * Sends a sample local notification through the injected notification service when the button is
 * clicked. The page subscribes to the service's received and action-tapped events at construction.
 * The view model does the sending.
 */
using NorviRa.Customer.ViewModels;
using Plugin.LocalNotification;
using Plugin.LocalNotification.EventArgs;

namespace NorviRa.Customer.Views;

public partial class ExplorePage : ContentPage
{
    private readonly INotificationService _notificationService;
    ExploreViewModel viewModel;

    
    public ExplorePage(INotificationService notificationService, ExploreViewModel viewModel)
    {
        InitializeComponent();
        _notificationService = notificationService;
        this.viewModel = viewModel;
        // Both handlers are attached once, when the page is built.
        _notificationService.NotificationReceived += ShowCustomAlertFromNotification;
        _notificationService.NotificationActionTapped += Current_NotificationActionTapped;

    }

    private void Current_NotificationActionTapped(NotificationActionEventArgs e)
    {
    }

    private void ShowCustomAlertFromNotification(NotificationEventArgs e)
    {
    }

    async void Button_Clicked(object sender, EventArgs e)
    {
        // The page hands its own notification service and three fixed sample strings to the view
        // model.
        await viewModel.SendNotification(_notificationService, "Sample Title", "Sample Sub Title", "Sample Notification");
    }

}
