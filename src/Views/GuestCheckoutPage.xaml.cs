using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class GuestCheckoutPage : ContentPage
{
    GuestCheckoutViewModel viewModel;
    /// <summary>
    /// The view model is injected and becomes the binding context, which the XAML compiled bindings
    /// expect to be GuestCheckoutViewModel.
    /// </summary>
    public GuestCheckoutPage(GuestCheckoutViewModel _viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel = _viewModel;
    }

    protected override void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
    }
}
