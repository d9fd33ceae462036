/*
 * Holds the SampleItem handed to the detail page through the Item navigation query parameter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using NorviRa.Customer.Models;

namespace NorviRa.Customer.ViewModels
{
    [QueryProperty(nameof(Item), nameof(Item))]
    public partial class ListDetailDetailViewModel : BaseViewModel
    {
        [ObservableProperty]
        SampleItem item;
    }
}
