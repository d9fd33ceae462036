/*
 * Binds an injected view model as the page's context; arriving at the page only calls the base
 * navigation handler and loads nothing itself.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class NotificationsPage : ContentPage
{
	NotificationsViewModel viewModel;

	public NotificationsPage(NotificationsViewModel viewModel)
	{
		InitializeComponent();

		BindingContext = this.viewModel = viewModel;
	}

    protected override async void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
	}
}
