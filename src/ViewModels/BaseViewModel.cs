/*
 * Shared view-model base that opens a SignalR connection for each instance, forwards that
 * connection's messages through the weak-reference messenger, and provides helpers for local
 * notifications, toasts, login-state checks and Shell navigation. The constructor attaches the
 * message handler, starts connecting in the background and then registers the instance for both
 * message types. Broadcast and notification messages are both sent on as NotificationMessage, and
 * private ones as ReceivedMessage; the Receive methods in this class do nothing with them.
 * IsRegisteredAsync reads the stored login and sets IsLoggedIn and IsCheckoutReady only for a
 * confirmed account.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using NorviRa.Customer.Views;
using Newtonsoft.Json;
using Plugin.LocalNotification;
using System.Reflection;
using System.Text.Json;

namespace NorviRa.Customer.ViewModels;

public partial class BaseViewModel : ObservableObject, IRecipient<ReceivedMessage>, IRecipient<NotificationMessage>
{
    /// <summary>
    /// Each view model instance, including every subclass instance, creates its own client in the
    /// constructor.
    /// </summary>
    public readonly SignalRClient signalR;

    [ObservableProperty]
    bool isLoggedIn;

    [ObservableProperty]
    (bool hasAccount, bool isConfirmed) isRegistered;

    [ObservableProperty]
    bool isBusy;

    [ObservableProperty]
    bool isCheckoutReady;

    [ObservableProperty]
    CustomerAddress customerAddress;

    /// <summary>
    /// Per-instance counter that SendNotification uses to derive each notification id and badge
    /// number; it starts at zero.
    /// </summary>
    int _tapCount;

    public BaseViewModel()
    {
        signalR = new SignalRClient();
        // The handler is attached before Connect starts, so messages raised once the client is
        // connected reach it.
        signalR.MessageReceived += SignalR_MessageReceived;
 
        // Connect runs on a thread-pool task that is not awaited, so the constructor returns
        // before the connection exists and any failure in Connect is not observed here.
        _ = Task.Run(async () =>
          {
              await signalR.Connect();
              
          });

        // Weak registration means the messenger does not keep this view model alive.
        WeakReferenceMessenger.Default.Register<ReceivedMessage>(this);
        WeakReferenceMessenger.Default.Register<NotificationMessage>(this);
    }

   

    /// <summary>
    /// Execution for signalR
    /// </summary>
    private void SignalR_MessageReceived(object? sender, MessageReceivedEventArgs e)
    {
        if(e.MessageTypeReceived == MessageType.BROADCAST_MESSAGE)
        {
            WeakReferenceMessenger.Default.Send(new NotificationMessage(e.Message));
        }
        else if(e.MessageTypeReceived == MessageType.NOTIFICATION_MESSAGE)
        {
            WeakReferenceMessenger.Default.Send(new NotificationMessage(e.Message));
        }
        else if (e.MessageTypeReceived == MessageType.PRIVATE_MESSAGE)
        {
            // send message to some receivers
            WeakReferenceMessenger.Default.Send(new ReceivedMessage(e.Message));
        }
    }

    /// <summary>
    /// Loads the embedded logo as the image bytes, builds a notification request and shows it,
    /// asking for permission first when notifications are disabled; if the resource is missing, the
    /// image stays null.
    /// </summary>
    public async Task SendNotification(INotificationService _notificationService, string _title, string _subTitle, string _description)
    {
        var assembly = GetType().GetTypeInfo().Assembly;
        using Stream? stream = assembly.GetManifestResourceStream("NorviRa.Customer.Resources.Images.logo.png");
        byte[]? imageBytes = null;
        if (stream != null)
        {
            using (var ms = new MemoryStream())
            {
                await stream.CopyToAsync(ms);
                imageBytes = ms.ToArray();
            }
        }
        _tapCount++;
        // For example, the first call makes _tapCount 1, so the id is 101 and the badge is 1; the
        // second call gives 102 and 2. Ids repeat across instances, because each instance counts
        // from zero.
        var uniqueId = 100 + _tapCount;
        // ReturningData is a JSON array of strings: the ExplorePage type name, the id, the title
        // and the count.
        string jsonString = System.Text.Json.JsonSerializer.Serialize(new List<string>
        {
            typeof(ExplorePage).FullName ?? nameof(ExplorePage),
          uniqueId.ToString(),
            _title,
            _tapCount.ToString()
        });

        var request = new NotificationRequest
        {
            NotificationId = uniqueId,
            Title = _title,
            Subtitle = _subTitle,
            Description = _description,
            BadgeNumber = _tapCount,
            ReturningData = jsonString,
            Image = {
                 Binary = imageBytes
             },
            CategoryType = NotificationCategoryType.Alarm,
            Android =
             {
                IconSmallName =
                {
                    ResourceName = "i2"
                },
                Color =
                {
                    ResourceName = "colorPrimary"
                },
                Priority = AndroidOption.AndroidPriority.High
             },

        };

        try
        {
            // Show is called whatever the permission request returns; any exception is written to
            // the console and not rethrown.
            if (!await _notificationService.AreNotificationsEnabled())
            { await _notificationService.RequestNotificationPermission(); }
            await _notificationService.Show(request);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
        }
    }

    int notificationId = 1111;

    [RelayCommand]
    public async Task GotoCart()
     => await Shell.Current.GoToAsync(nameof(CartPage), true);

    /// <summary>
    /// Returns (true,true) for a confirmed stored login and also sets both flags, and (true,false)
    /// for an unconfirmed one. It returns (false,false) when nothing deserializes or any exception
    /// is thrown. The flags are never cleared here.
    /// </summary>
    public async Task<(bool hasAccount,bool isConfirmed)> IsRegisteredAsync(AccountServices accountServices)
    {
        try
        {
            var retrieved = JsonConvert.DeserializeObject<LoginModel>(await SecureStorage.GetAsync("login_account"));

            if (retrieved != null)
            {
                if (retrieved.IsConfirmed)
                {
                    IsLoggedIn = true;
                    IsCheckoutReady = true;
                    return (true,true);
                }
                else
                    return (true,false);
            }
        }
        catch { }

        return (false,false);
    }

    /// <summary>
    /// Because this is async void, callers cannot await the toast or see its exceptions; the token
    /// source is never cancelled, so the toast runs for its full short duration.
    /// </summary>
    public async void CreateToast(string message)
    {


        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

        var toast = Toast.Make(message, ToastDuration.Short);

        await toast.Show(cancellationTokenSource.Token);
    }

    /// <summary>
    /// ShowAsync's task is not awaited, so the command completes before the sheet is shown.
    /// </summary>
    [RelayCommand]
    public void ShowChangeAddressBottomSheet() => new ChangeAddressBottomSheetPage()
    {
        IsCancelable = true,
        HasHandle = true,
    }.ShowAsync(true);
    
    [RelayCommand]
    public async Task Login() => await Shell.Current.GoToAsync(nameof(LoginPage));

    [RelayCommand]
    public async Task Register() => await Shell.Current.GoToAsync(nameof(RegisterPage));

    [RelayCommand]
    public async Task GotoNotifications() => await Shell.Current.GoToAsync(nameof(NotificationsPage));

    [RelayCommand]
    public async Task GotoMessages() => await Shell.Current.GoToAsync(nameof(MessagesPage));

    /// <summary>
    /// Messages are delivered here but have no effect in this class.
    /// </summary>
    public void Receive(ReceivedMessage message)
    {
    }

    public void Receive(NotificationMessage message)
    {
    }
}
