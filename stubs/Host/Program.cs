// Stand-in for the phone platform: opens the app headless against the backend named by
// --backend (or NORVIRA_BACKEND_URL), writes what the first page shows, and runs until Ctrl+C.
using System.Collections;
using NorviRa.Host;

string Setting(string name, string variable) =>
    args.SkipWhile(a => a != name).Skip(1).FirstOrDefault() ?? Environment.GetEnvironmentVariable(variable);

var backend = Setting("--backend", "NORVIRA_BACKEND_URL") ?? NorviRa.Customer.App.AzureBackendUrl;
var frontend = Setting("--frontend", "NORVIRA_FRONTEND_URL");
var host = AppHost.Start(backend, frontend);
Console.WriteLine($"NorviRa.Customer runs against {NorviRa.Customer.App.AzureBackendUrl}; Ctrl+C ends it.");

await Task.Delay(TimeSpan.FromSeconds(3));
var shown = host.Shell.CurrentPage.BindingContext;
foreach (var property in shown.GetType().GetProperties().Where(p => typeof(ICollection).IsAssignableFrom(p.PropertyType)))
{
    var items = ((ICollection)property.GetValue(shown))?.Cast<object>().ToList() ?? new();
    Console.WriteLine($"{property.Name}: {items.Count} {string.Join(", ", items.Take(3).Select(i => i.GetType().GetProperty("Name")?.GetValue(i) ?? i.GetType().GetProperty("Content")?.GetValue(i)))}");
}
await Task.Delay(Timeout.Infinite);
