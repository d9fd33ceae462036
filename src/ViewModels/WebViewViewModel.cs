/*
 * Backs a page that shows the site's Posts index in a WebView, with a loading flag and commands
 * the view binds to. The toolkit generates the Source and IsLoading properties and a Command for
 * each [RelayCommand] method; the navigation commands receive the WebView itself as their
 * parameter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace NorviRa.Customer.ViewModels;

public partial class WebViewViewModel : BaseViewModel
{
    [ObservableProperty]
    public string source;

    [ObservableProperty]
    public bool isLoading;

    public WebViewViewModel()
    {
        Source = App.AzureFrontendUrl + "/Posts/Index";
        IsLoading = true;
    }

    [RelayCommand]
    async Task WebViewNavigated(WebNavigatedEventArgs e)
    {
        // The flag drops on the first Navigated event whether or not navigation succeeded; a
        // failure also shows the result name in an alert.
        IsLoading = false;
        if(e.Result != WebNavigationResult.Success)
        {
            await Shell.Current.DisplayAlert("Navigation failed", e.Result.ToString(), "OK");
            return;
        }
    }

    [RelayCommand]
    void NavigateBack(WebView webView)
    {
        if (webView.CanGoBack)
        {
            webView.GoBack();
        }
    }

    [RelayCommand]
    void NavigateForward(WebView webView)
    {
        if(webView.CanGoForward)
        {
            webView.GoForward();
        }
    }

    [RelayCommand]
    void RefreshPage(WebView webView)
    {
        webView.Reload();
    }

    [RelayCommand]
    async Task OpenInBrowser()
    {
        // Passes Source to the system launcher, which opens it outside the app.
        await Launcher.OpenAsync(Source);
    }
}
