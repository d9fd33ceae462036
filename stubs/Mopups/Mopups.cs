// Stand-in for the Mopups package: a popup page is pushed and popped as a modal page of the
// current window.
namespace Mopups.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }
    }
}

namespace Mopups.Services
{
    using Mopups.Pages;

    public class MopupService
    {
        public static MopupService Instance { get; } = new();

        static INavigation Navigation => Application.Current.Windows[0].Page.Navigation;

        public Task PushAsync(PopupPage page, bool animate = true) => Navigation.PushModalAsync(page, animate);

        public Task PopAsync(bool animate = true) => Navigation.PopModalAsync(animate);
    }
}

namespace Mopups.Hosting
{
    public static class AppHostBuilderExtensions
    {
        // The stand-in needs nothing registered.
        public static MauiAppBuilder ConfigureMopups(this MauiAppBuilder builder) => builder;
    }
}
