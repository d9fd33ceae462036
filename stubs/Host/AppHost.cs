// Stand-in for the phone platform: runs the app headless. It gives MAUI a dispatcher, named font sizes, handler
// stand-ins for the application, window and shell, answers alerts and action sheets, keeps the
// secure storage in memory and writes what the launcher is asked to open; no screen is drawn.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using NorviRa.Customer;

namespace NorviRa.Host;

public class AppHost
{
    public MauiApp MauiApp { get; private set; }
    public App App { get; private set; }
    public Window Window { get; private set; }
    public Shell Shell => (Shell)Window.Page;
    public IServiceProvider Services => MauiApp.Services;

    /// <summary>Each alert and action sheet shown, as "title: message".</summary>
    public ConcurrentQueue<string> Alerts { get; } = new();
    /// <summary>Each page that appeared, in order.</summary>
    public ConcurrentQueue<Page> AppearedPages { get; } = new();
    /// <summary>Each address handed to the launcher.</summary>
    public ConcurrentQueue<Uri> OpenedUris { get; } = new();

    /// <summary>The answer to alerts: false is the cancel button.</summary>
    public bool AlertAnswer { get; set; }
    /// <summary>The button chosen in action sheets; null chooses the cancel button.</summary>
    public string ActionSheetAnswer { get; set; }

    public static AppHost Start(string backendUrl, string frontendUrl = null)
    {
        var host = new AppHost();
        var dispatcher = new HostDispatcher();
        DispatcherProvider.SetCurrent(dispatcher);
        DependencyService.RegisterSingleton<IFontNamedSizeService>(new HostFontSizes());
        SetDefault(typeof(SecureStorage), new MemorySecureStorage());
        SetDefault(typeof(Launcher), new HostLauncher(host));

        App.AzureBackendUrl = backendUrl;
        App.AzureFrontendUrl = frontendUrl ?? backendUrl;

        host.MauiApp = MauiProgram.CreateMauiApp();
        var context = new MauiContext(new HostServices(host, host.MauiApp.Services));
        host.App = (App)host.MauiApp.Services.GetRequiredService<IApplication>();
        host.App.PageAppearing += (_, page) =>
        {
            Console.WriteLine($"Page appeared: {page.GetType().Name}");
            host.AppearedPages.Enqueue(page);
        };
        Attach(new HeadlessHandler(), host.App, context);

        host.Window = (Window)((IApplication)host.App).CreateWindow(new ActivationState(context));
        Attach(new HeadlessHandler(), host.Window, context);
        Attach(new HeadlessViewHandler(), host.Shell, context);
        // As a platform's shell renderer does, the page of the Shell item shown is created: the
        // first one now, the others when they are switched to.
        void ShowCurrentItem() => ((IShellContentController)host.Shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
        host.Shell.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(Shell.CurrentState))
                ShowCurrentItem();
        };
        ShowCurrentItem();
        return host;
    }

    static void Attach(IElementHandler handler, IElement element, IMauiContext context)
    {
        handler.SetMauiContext(context);
        handler.SetVirtualView(element);
    }

    static void SetDefault(Type type, object implementation) =>
        type.GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
            .Invoke(null, new[] { implementation });

    Task<bool> ShowAlert(Page page, AlertArguments arguments)
    {
        Console.WriteLine($"Alert: {arguments.Title}: {arguments.Message} [{arguments.Accept}/{arguments.Cancel}] -> {(AlertAnswer ? arguments.Accept : arguments.Cancel)}");
        Alerts.Enqueue($"{arguments.Title}: {arguments.Message}");
        return Task.FromResult(AlertAnswer);
    }

    Task<string> ShowActionSheet(Page page, ActionSheetArguments arguments)
    {
        var answer = ActionSheetAnswer ?? arguments.Cancel;
        Console.WriteLine($"Action sheet: {arguments.Title} [{string.Join("/", arguments.Buttons.Prepend(arguments.Cancel))}] -> {answer}");
        Alerts.Enqueue($"{arguments.Title}: {string.Join("/", arguments.Buttons)}");
        return Task.FromResult(answer);
    }

    /// <summary>
    /// The app's services, plus the alert and action sheet that a platform would show.
    /// </summary>
    class HostServices(AppHost host, IServiceProvider services) : IKeyedServiceProvider
    {
        public object GetService(Type serviceType) => services.GetService(serviceType);

        public object GetKeyedService(Type serviceType, object serviceKey) => serviceKey switch
        {
            "Microsoft.Maui.Controls.DisplayAlert" => new Func<Page, AlertArguments, Task<bool>>(host.ShowAlert),
            "Microsoft.Maui.Controls.DisplayActionSheet" => new Func<Page, ActionSheetArguments, Task<string>>(host.ShowActionSheet),
            _ => (services as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey),
        };

        public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
            GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service for {serviceType} '{serviceKey}'");
    }

    class HeadlessHandler() : ElementHandler<IElement, object>(new PropertyMapper<IElement>())
    {
        protected override object CreatePlatformElement() => new();
    }

    class HeadlessViewHandler() : ViewHandler<IView, object>(new PropertyMapper<IView>())
    {
        protected override object CreatePlatformView() => new();
    }

    /// <summary>The phone's named font sizes, in points.</summary>
    class HostFontSizes : IFontNamedSizeService
    {
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 12,
            NamedSize.Large => 18,
            NamedSize.Title => 22,
            NamedSize.Header => 24,
            _ => 14,
        };
    }

    /// <summary>Runs every action at once on the calling thread.</summary>
    class HostDispatcher : IDispatcher, IDispatcherProvider
    {
        public bool IsDispatchRequired => false;

        public bool Dispatch(Action action)
        {
            action();
            return true;
        }

        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            Task.Delay(delay).ContinueWith(_ => action());
            return true;
        }

        public IDispatcherTimer CreateTimer() => new HostTimer();

        public IDispatcher GetForCurrentThread() => this;
    }

    class HostTimer : IDispatcherTimer
    {
        Timer timer;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            timer = new Timer(_ =>
            {
                if (!IsRepeating)
                    Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }, null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    /// <summary>The device keystore, kept in memory.</summary>
    class MemorySecureStorage : ISecureStorage
    {
        readonly ConcurrentDictionary<string, string> values = new();

        public Task<string> GetAsync(string key) => Task.FromResult(values.TryGetValue(key, out var value) ? value : null);

        public Task SetAsync(string key, string value)
        {
            values[key] = value;
            return Task.CompletedTask;
        }

        public bool Remove(string key) => values.TryRemove(key, out _);

        public void RemoveAll() => values.Clear();
    }

    /// <summary>Writes the address that the phone would open.</summary>
    class HostLauncher(AppHost host) : ILauncher
    {
        public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

        public Task<bool> OpenAsync(Uri uri)
        {
            Console.WriteLine($"Launcher: {uri}");
            host.OpenedUris.Enqueue(uri);
            return Task.FromResult(true);
        }

        public Task<bool> OpenAsync(OpenFileRequest request) => Task.FromResult(false);

        public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
    }
}
