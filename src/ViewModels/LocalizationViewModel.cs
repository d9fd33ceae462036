/*
 * Exposes one read-only string from the app's localized resources for a view to bind to.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NorviRa.Customer.Resources.Strings;

namespace NorviRa.Customer.ViewModels
{
    public class LocalizationViewModel : BaseViewModel
    {
        public string LocalizedText => AppResources.HelloMessage;
		
        public LocalizationViewModel()
        {
        }
    }
}
