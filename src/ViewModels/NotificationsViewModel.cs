/*
 * View model whose ShowNotifications only waits one second and returns, holding no notification
 * data.
 */
using System;
using System.Threading.Tasks;

namespace NorviRa.Customer.ViewModels
{
    public class NotificationsViewModel : BaseViewModel
    {
        public NotificationsViewModel()
        {
        }

        public async Task ShowNotifications()
        {
            await Task.Delay(1000);
        }
    }
}
