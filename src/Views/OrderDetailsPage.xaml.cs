/*
 * Binds to OrderDetailsViewModel and calls ShowOrderDetails each time Shell navigates to this
 * page, forward or back.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class OrderDetailsPage : ContentPage
{
    OrderDetailsViewModel viewModel;

    public OrderDetailsPage(OrderDetailsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = this.viewModel = viewModel;
    }

    protected override void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
        viewModel.ShowOrderDetails();
    }
}
