/*
 * Builds the page's XAML layout and binds it to the supplied view model.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class ListDetailDetailPage : ContentPage
{
    public ListDetailDetailPage(ListDetailDetailViewModel viewModel)
    {
        InitializeComponent();
        // XAML bindings on this page resolve against this view model.
        BindingContext = viewModel;
    }
}
