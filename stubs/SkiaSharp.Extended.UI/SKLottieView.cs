// Stand-in for SkiaSharp.Extended.UI's Lottie view: holds what the page sets; no animation is
// rendered here.
namespace SkiaSharp.Extended.UI.Controls;

public enum SKLottieRepeatMode
{
    Restart,
    Reverse
}

public class SKLottieView : View
{
    public static readonly BindableProperty SourceProperty =
        BindableProperty.Create(nameof(Source), typeof(string), typeof(SKLottieView));

    public static readonly BindableProperty RepeatCountProperty =
        BindableProperty.Create(nameof(RepeatCount), typeof(int), typeof(SKLottieView), 0);

    public static readonly BindableProperty RepeatModeProperty =
        BindableProperty.Create(nameof(RepeatMode), typeof(SKLottieRepeatMode), typeof(SKLottieView), SKLottieRepeatMode.Restart);

    /// <summary>
    /// Source is a plain string here; the library's view takes an SKLottieImageSource and plays it.
    /// </summary>
    public string Source
    {
        get => (string)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public int RepeatCount
    {
        get => (int)GetValue(RepeatCountProperty);
        set => SetValue(RepeatCountProperty, value);
    }

    public SKLottieRepeatMode RepeatMode
    {
        get => (SKLottieRepeatMode)GetValue(RepeatModeProperty);
        set => SetValue(RepeatModeProperty, value);
    }
}
