// Stand-in for The49.Maui.BottomSheet: the sheet is shown as a modal page of the current window
// and dismissed by popping it.
namespace The49.Maui.BottomSheet;

public abstract class Detent : BindableObject
{
}

public class RatioDetent : Detent
{
    public double Ratio { get; set; }
}

public class BottomSheet : ContentView
{
    ContentPage sheetPage;

    public IList<Detent> Detents { get; set; } = new List<Detent>();

    public double CornerRadius { get; set; }

    public bool IsCancelable { get; set; } = true;

    public bool HasHandle { get; set; }

    static INavigation WindowNavigation => Application.Current.Windows[0].Page.Navigation;

    public Task ShowAsync(bool animated = true)
    {
        sheetPage = new ContentPage { Content = this };
        return WindowNavigation.PushModalAsync(sheetPage, animated);
    }

    public async Task DismissAsync(bool animated = true)
    {
        if (sheetPage != null && WindowNavigation.ModalStack.Contains(sheetPage))
        {
            await WindowNavigation.PopModalAsync(animated);
        }
        sheetPage = null;
    }
}

public static class MauiAppBuilderExtensions
{
    // The stand-in needs nothing registered.
    public static MauiAppBuilder UseBottomSheet(this MauiAppBuilder builder) => builder;
}
