/*
 * Declares an internal view model with only an empty parameterless constructor and no state.
 */
namespace NorviRa.Customer.ViewModels
{
    class ValidateCodeViewModel
    {
        public ValidateCodeViewModel()
        {
        }
    }
}
