namespace NorviRa.Customer;

public partial class App : Application
{
    /// <summary>
    /// Addresses of the shop's backend (REST and message hub) and of its web frontend (pictures
    /// and web pages). The host points them at this machine before the app is built.
    /// </summary>
    public static string AzureBackendUrl { get; set; } = "http://127.0.0.1:5080";
    public static string AzureFrontendUrl { get; set; } = "http://127.0.0.1:5080";

    public App()
    {
        InitializeComponent();
    }

    protected override Window CreateWindow(IActivationState activationState) => new Window(new AppShell());
}
