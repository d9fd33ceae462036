extern alias backend;

using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using backend::NorviRa.Backend;
using NorviRa.Customer.Models;
using NorviRa.Host;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorviRa.Customer.Tests;

/// <summary>
/// Each test gets a fresh backend stand-in on a free loopback port and the app started on it by
/// the host stand-in, as a user would open it.
/// </summary>
public abstract class AppTest : IAsyncLifetime
{
    public const string CustomerEmail = "customer@norvira.test";
    public const string CustomerPassword = "Passw0rd!";

    protected WebApplication Backend { get; private set; }
    protected AppHost Host { get; private set; }
    protected Shell Shell => Host.Shell;

    public async Task InitializeAsync()
    {
        Backend = BackendApp.Create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
        await Backend.StartAsync();
        Host = AppHost.Start(BackendApp.BaseUrl(Backend));
    }

    public async Task DisposeAsync()
    {
        await Backend.StopAsync();
        await Backend.DisposeAsync();
    }

    /// <summary>Waits until the condition holds; fails after twenty seconds.</summary>
    protected static async Task Until(Func<bool> condition, string what = "condition")
    {
        for (var i = 0; i < 400 && !condition(); i++)
            await Task.Delay(50);
        Assert.True(condition(), $"Timed out waiting for {what}");
    }

    /// <summary>Waits until the shell shows a page of type T and its view model.</summary>
    protected async Task<(T Page, TViewModel ViewModel)> Showing<T, TViewModel>() where T : Page
    {
        await Until(() => Shell.CurrentPage is T, typeof(T).Name);
        var page = (T)Shell.CurrentPage;
        return (page, (TViewModel)page.BindingContext);
    }

    /// <summary>Every element of type T below root, as the page's layouts created them; walks again when a load changes the tree during the walk.</summary>
    protected static List<T> All<T>(IVisualTreeElement root)
    {
        while (true)
            try { return Below<T>(root).ToList(); }
            catch (InvalidOperationException) { }
    }

    static IEnumerable<T> Below<T>(IVisualTreeElement root) =>
        root.GetVisualChildren().SelectMany(c => (c is T t ? new[] { t } : []).Concat(Below<T>(c)));

    /// <summary>The app's service of type T, from MauiProgram's container.</summary>
    protected T Service<T>() => Host.Services.GetRequiredService<T>();

    /// <summary>Reads the backend's store under its lock.</summary>
    protected T Stored<T>(Func<Store, T> read)
    {
        var store = Backend.Services.GetRequiredService<Store>();
        lock (store.Gate) return read(store);
    }

    protected Task GoTo(string route, IDictionary<string, object> parameters = null) =>
        parameters == null ? Shell.GoToAsync(route) : Shell.GoToAsync(route, parameters);

    /// <summary>Signs the seeded customer in, as a confirmed registration and a login leave the device.</summary>
    protected async Task SignInCustomer()
    {
        await SecureStorage.SetAsync("login_account", JsonConvert.SerializeObject(new LoginModel
        {
            email = CustomerEmail,
            password = CustomerPassword,
            RememberMe = true,
            IsConfirmed = true,
        }));
        Assert.True(await Service<Services.AccountServices>().PostLoginAsync(
            new LoginModel { email = CustomerEmail, password = CustomerPassword }));
    }
}
