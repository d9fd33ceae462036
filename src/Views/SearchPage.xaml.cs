/*
 * Code-behind for a search page: on each text change it clears the injected view model's results
 * when the bar's command parameter is empty, otherwise awaits a search with it.
 */
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class SearchPage : ContentPage
{

    SearchViewModel viewModel;

    public SearchPage(SearchViewModel viewModel)
    {
        InitializeComponent();
        // One instance serves as binding source and field, so handler changes show on the page.
        this.BindingContext = this.viewModel = viewModel;
    }

    protected override void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
    }

    private async void searchBar_TextChanged(object sender, TextChangedEventArgs e)
    {
        var searchBar = (SearchBar)sender;
        if ((string)searchBar.SearchCommandParameter == "")
        {
            viewModel.SearchResults.Clear();
        }
        else
        {
            await viewModel.SearchWhile((string)searchBar.SearchCommandParameter);
        }
    }
}
