/*
 * Exposes a bindable Source string, generated by ObservableProperty, whose initial value is a
 * fixed sample video address.
 */
using CommunityToolkit.Mvvm.ComponentModel;
namespace NorviRa.Customer.ViewModels
{
    public partial class MediaElementViewModel : BaseViewModel
    {
        [ObservableProperty]
        public string source = "https://commondatastorage.googleapis.com/gtv-videos-bucket/sample/BigBuckBunny.mp4";

        public MediaElementViewModel()
        {
        }
    }
}
