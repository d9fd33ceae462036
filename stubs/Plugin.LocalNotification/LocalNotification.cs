// Stand-in for the Plugin.LocalNotification package: a shown notification is written to the
// console and raised as NotificationReceived; there is no device notification centre here.
namespace Plugin.LocalNotification
{
    using Plugin.LocalNotification.EventArgs;

    public delegate void NotificationReceivedEventHandler(NotificationEventArgs e);

    public delegate void NotificationActionTappedEventHandler(NotificationActionEventArgs e);

    public enum NotificationCategoryType
    {
        None,
        Alarm,
        Status,
        Reminder,
        Event,
        Error,
        Progress,
        Promo,
        Recommendation,
        Service
    }

    public interface INotificationService
    {
        event NotificationReceivedEventHandler NotificationReceived;

        event NotificationActionTappedEventHandler NotificationActionTapped;

        Task<bool> AreNotificationsEnabled();

        Task<bool> RequestNotificationPermission();

        Task<bool> Show(NotificationRequest request);
    }

    public class NotificationImage
    {
        public byte[] Binary { get; set; }
    }

    public class NotificationRequest
    {
        public int NotificationId { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Description { get; set; }
        public int BadgeNumber { get; set; }
        public string ReturningData { get; set; }
        public NotificationImage Image { get; set; } = new();
        public NotificationCategoryType CategoryType { get; set; }
        public AndroidOptions Android { get; set; } = new();
    }

    class ConsoleNotificationService : INotificationService
    {
        public event NotificationReceivedEventHandler NotificationReceived;

        public event NotificationActionTappedEventHandler NotificationActionTapped;

        /// <summary>
        /// Reports true without asking the platform, unlike the plugin, which checks whether the
        /// user allows notifications.
        /// </summary>
        public Task<bool> AreNotificationsEnabled() => Task.FromResult(true);

        /// <summary>
        /// Grants permission without any prompt, unlike the plugin, which may ask the user.
        /// </summary>
        public Task<bool> RequestNotificationPermission() => Task.FromResult(true);

        /// <summary>
        /// Only prints the request and raises NotificationReceived at once on the caller's thread,
        /// whereas the plugin posts a real device notification.
        /// </summary>
        public Task<bool> Show(NotificationRequest request)
        {
            Console.WriteLine($"Notification {request.NotificationId} (badge {request.BadgeNumber}): {request.Title} / {request.Subtitle}: {request.Description}");
            NotificationReceived?.Invoke(new NotificationEventArgs { Request = request });
            return Task.FromResult(true);
        }
    }

    public static class MauiAppBuilderExtensions
    {
        public static MauiAppBuilder UseLocalNotification(this MauiAppBuilder builder)
        {
            builder.Services.AddSingleton<INotificationService, ConsoleNotificationService>();
            return builder;
        }
    }
}

namespace Plugin.LocalNotification
{
    public static class AndroidOption
    {
        public enum AndroidPriority
        {
            Min,
            Low,
            Default,
            High,
            Max
        }
    }

    public class AndroidIcon
    {
        public string ResourceName { get; set; }
    }

    public class AndroidColor
    {
        public string ResourceName { get; set; }
    }

    public class AndroidOptions
    {
        public AndroidIcon IconSmallName { get; set; } = new();
        public AndroidColor Color { get; set; } = new();
        public AndroidOption.AndroidPriority Priority { get; set; } = AndroidOption.AndroidPriority.Default;
    }
}

namespace Plugin.LocalNotification.EventArgs
{
    public class NotificationEventArgs : System.EventArgs
    {
        public NotificationRequest Request { get; set; }
    }

    public class NotificationActionEventArgs : System.EventArgs
    {
        public int ActionId { get; set; }
        public NotificationRequest Request { get; set; }
    }
}
