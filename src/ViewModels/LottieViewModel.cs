/*
 * Declares an empty view model that adds nothing to its base class.
 */
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;

namespace NorviRa.Customer.ViewModels
{
    public class LottieViewModel : BaseViewModel
    {
        public LottieViewModel()
        {

        }

    }
}
