/*
 * Turns the lines held by the injected drawing view model into an image when save is clicked, and
 * shows it in the page's generated image. It does nothing when no lines exist.
 */
using CommunityToolkit.Maui.Views;
using NorviRa.Customer.ViewModels;

namespace NorviRa.Customer.Views;

public partial class DrawingPage : ContentPage
{
    public DrawingPage(DrawingViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }

    async void SaveClicked(object sender, EventArgs e)
    {
        var lines = (BindingContext as DrawingViewModel).Lines.ToList();
        // This guard is needed because Max and Min below throw on an empty point sequence.
        if (!lines.Any())
        {
            return;
        }

        var allPoints = lines.SelectMany(x => x.Points).ToList();
        // Size is the bounding box of all points: X from 10 to 110 gives width 100.
        var stream = await DrawingView.GetImageStream(lines, new Microsoft.Maui.Graphics.Size(allPoints.Max(x => x.X) - allPoints.Min(x => x.X), allPoints.Max(x => x.Y) - allPoints.Min(x => x.Y)), Colors.Gray);
		GeneratedImage.Source = ImageSource.FromStream(() => stream);
    }
}
