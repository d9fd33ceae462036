/*
 * An internal page whose only code makes the injected MessagesViewModel its binding context.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

internal partial class MessagesPage : ContentPage
{
    public MessagesPage(MessagesViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
