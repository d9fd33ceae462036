using System.Globalization;

namespace NorviRa.Customer.Converters;

/// <summary>
/// Hands the WebView's Navigated event args on to the command as they are.
/// </summary>
[AcceptEmptyServiceProvider]
public class WebNavigatedEventArgsConverter : IValueConverter, IMarkupExtension<WebNavigatedEventArgsConverter>
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value as WebNavigatedEventArgs;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();

    public WebNavigatedEventArgsConverter ProvideValue(IServiceProvider serviceProvider) => this;

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
}
