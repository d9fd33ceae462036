/*
 * Placeholder class with only an empty constructor and no base class.
 */
namespace NorviRa.Customer.ViewModels
{
    internal class MessagesViewModel
    {
        public MessagesViewModel()
        {
        }
    }
}
