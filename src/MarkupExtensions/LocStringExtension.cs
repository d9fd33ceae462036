/*
 * When XAML evaluates this extension, it returns the AppResources string whose key is Name, for
 * AppResources.Culture.
 */
using NorviRa.Customer.Resources.Strings;

namespace NorviRa.Customer.MarkupExtensions;

[ContentProperty(nameof(Name))]
[AcceptEmptyServiceProvider]
public class LocStringExtension : IMarkupExtension<string>
{
    public string Name { get; set; }

    /// <summary>
    /// ResourceManager.GetString gives null for a key it does not have.
    /// </summary>
    public string ProvideValue(IServiceProvider serviceProvider) => AppResources.ResourceManager.GetString(Name, AppResources.Culture);

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
}
