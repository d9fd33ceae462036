/*
 * Empty view model that only inherits BaseViewModel and adds nothing.
 */
namespace NorviRa.Customer.ViewModels
{
    public class MapViewModel : BaseViewModel
    {
        public MapViewModel()
        {
        }
    }
}
