/*
 * Exercises the app's other features: adding and editing addresses in a popup, guest checkout with
 * and without a stored token, the delivery bottom sheet, numbered notifications, hub messages
 * passed to the messenger, drawing, the web view, localization, list detail and simple routes.
 * Helpers find controls by text or placeholder in the visual tree and click them through
 * IButtonController. Popups and sheets are found on the shell's modal stack. Refreshes are
 * detected by a list that no longer holds any earlier item and matches the backend store.
 */
extern alias backend;

using System.Collections.Concurrent;
using backend::NorviRa.Backend;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using NorviRa.Customer.ViewModels;
using NorviRa.Customer.Views;
using Plugin.LocalNotification;
using StoredAddress = backend::NorviRa.Customer.Models.CustomerAddress;

namespace NorviRa.Customer.Tests;

public class FeatureTests : AppTest
{
    /// <summary>
    /// Single fails when no button or more than one matches; which narrows the match when several
    /// share a text, such as per-address buttons.
    /// </summary>
    static void Click(IVisualTreeElement root, string text, Func<Button, bool> which = null) =>
        ((IButtonController)All<Button>(root).Single(b => b.Text == text && (which == null || which(b)))).SendClicked();

    /// <summary>
    /// InputView covers both Entry and Editor; the placeholder must be unique under root.
    /// </summary>
    static void Type(IVisualTreeElement root, string placeholder, string text) =>
        All<InputView>(root).Single(e => e.Placeholder == placeholder).Text = text;

    /// <summary>
    /// Matches the button whose binding context is the address with that id.
    /// </summary>
    static Func<Button, bool> Of(int addressId) => b => b.BindingContext is CustomerAddress a && a.Id == addressId;

    /// <summary>
    /// The stored addresses are copied under the store lock, so the list stays readable after it is
    /// released.
    /// </summary>
    List<StoredAddress> StoredAddresses() => Stored(s => s.FindUser(CustomerEmail).Addresses.ToList());

    async Task<(DefaultAddressPage Page, DefaultAddressViewModel Vm)> Addresses()
    {
        await SignInCustomer();
        await GoTo(nameof(DefaultAddressPage));
        var (page, vm) = await Showing<DefaultAddressPage, DefaultAddressViewModel>();
        // The seeded customer has two addresses; the page is ready once both are listed and no
        // load is running.
        await Until(() => vm.CustomerAddresses.Count == 2 && !vm.IsBusy, "the addresses");
        return (page, vm);
    }

    /// <summary>Whether a refresh has refilled the list since it showed those items: none is left and it holds the stored addresses.</summary>
    bool Refilled(DefaultAddressViewModel vm, CustomerAddress[] shown) => vm.CustomerAddresses.ToArray() is var now
        && !now.Intersect(shown).Any() && now.Select(a => a.AddressLine).SequenceEqual(StoredAddresses().Select(a => a.AddressLine));

    /// <summary>Opens the popup for a new address and waits for the refresh that this starts.</summary>
    async Task NewAddress(DefaultAddressViewModel vm)
    {
        // The items shown before the command let Refilled tell the refresh's new items from the
        // old ones.
        var shown = vm.CustomerAddresses.ToArray();
        await vm.NewAddressCommand.ExecuteAsync(null);
        await Until(() => Refilled(vm, shown), "the refresh");
    }

    async Task SubmitPopup(DefaultAddressViewModel vm, string addressLine)
    {
        // The popup is the only NewAddressPopupPage on the modal stack; typing waits until any
        // refresh running has ended.
        var popup = Shell.Navigation.ModalStack.OfType<NewAddressPopupPage>().Single();
        await Until(() => !vm.IsBusy, "the refresh");
        Type(popup, "Enter full address", addressLine);
        // The snapshot is taken after typing, so only the refresh that follows Submit counts.
        var shown = vm.CustomerAddresses.ToArray();
        Click(popup, "Submit");
        // Submit closes the popup first, then the list is refreshed from the backend.
        await Until(() => Shell.Navigation.ModalStack.Count == 0, "the popup to close");
        await Until(() => !vm.IsBusy && Refilled(vm, shown), "the refreshed list");
    }

    [Fact]
    public async Task Addresses_list_add_edit_and_set_default()
    {
        var (page, vm) = await Addresses();
        // Addresses are listed in id order.
        Assert.Equal(new[] { 1, 2 }, vm.CustomerAddresses.Select(a => a.Id));

        // The new-address popup opens empty; names and phone are typed here, the address line by
        // SubmitPopup.
        await NewAddress(vm);
        var popup = Shell.Navigation.ModalStack.OfType<NewAddressPopupPage>().Single();
        Type(popup, "Enter first name", "Ada");
        Type(popup, "Enter last name", "Lovelace");
        Type(popup, "Enter mobile number", "+358400000001");
        await SubmitPopup(vm, "Uusi katu 1");
        var added = StoredAddresses().Single(a => a.AddressLine == "Uusi katu 1");
        Assert.Equal(("Ada", "Lovelace", "+358400000001"), (added.FirstName, added.LastName, added.MobilePhone));

        // Edit opens the popup filled with address 2's line in its only Editor.
        Click(page, "Edit", Of(2));
        Assert.Equal("Hameenkatu 5, 33100 Tampere", All<Editor>(Shell.Navigation.ModalStack.Single()).Single().Text);
        await SubmitPopup(vm, "Hameenkatu 7, 33100 Tampere");
        // The edited address keeps its place and the new one comes last.
        Assert.Equal(new[] { "Mannerheimintie 12 B 7, 00100 Helsinki", "Hameenkatu 7, 33100 Tampere", "Uusi katu 1" },
            StoredAddresses().Select(a => a.AddressLine));

        // Set Default changes the backend first; the list shows the change only after its next
        // refresh.
        Click(page, "Set Default", Of(2));
        await Until(() => StoredAddresses().Single(a => a.IsDefault).Id == 2, "address 2 to become the default");
        await Until(() => !vm.IsBusy && vm.CustomerAddresses.ToArray().Where(a => a.IsDefault).Select(a => a.Id).SequenceEqual([2]), "the list to show it");
    }

    [Fact]
    public async Task Address_popup_adds_again_after_an_edit()
    {
        var (page, vm) = await Addresses();
        Click(page, "Edit", Of(1));
        // After an edit the popup must add a new address, not overwrite the edited one; the final
        // order shows both.
        await SubmitPopup(vm, "Edited 1");

        await NewAddress(vm);
        await SubmitPopup(vm, "Added after edit");

        Assert.Equal(new[] { "Edited 1", "Hameenkatu 5, 33100 Tampere", "Added after edit" }, StoredAddresses().Select(a => a.AddressLine));
    }

    async Task<GuestCheckoutPage> SubmitGuest(string email)
    {
        // The app starts on MainPage, which is awaited before pushing the guest form.
        await Showing<MainPage, MainViewModel>();
        await GoTo(nameof(GuestCheckoutPage));
        var (page, _) = await Showing<GuestCheckoutPage, GuestCheckoutViewModel>();
        Type(page, "Enter first name", "Gus");
        Type(page, "Enter last name", "Guest");
        // A null email leaves that field empty, which the backend refuses.
        if (email != null) Type(page, "Enter email", email);
        Type(page, "Enter mobile number", "+358409999999");
        Type(page, "Enter full address", "Vierastie 3, Turku");
        Click(page, "Submit");
        return page;
    }

    [Fact]
    public async Task Guest_checkout_creates_the_guest_keeps_posts_the_address_and_opens_checkout()
    {
        await SignInCustomer(); // the address post needs a token stored on the device
        await SubmitGuest("gus@guest.test");

        var (_, checkout) = await Showing<CheckoutPage, CheckoutViewModel>();
        var guest = Stored(s => s.FindUser("gus@guest.test").Info);
        Assert.Equal(("Gus", "Guest", "+358409999999"), (guest.FirstName, guest.LastName, guest.PhoneNumber));
        // The guest's details are kept on the device as a CustomerAddress.
        Assert.Equal("Vierastie 3, Turku", JsonConvert.DeserializeObject<CustomerAddress>(await SecureStorage.GetAsync("guest_customer")).AddressLine);
        // With a token stored, the address is posted to the signed-in customer's list.
        Assert.Contains(StoredAddresses(), a => a.AddressLine == "Vierastie 3, Turku" && a.FirstName == "Gus");

        await Until(() => checkout.IsCheckoutReady, "the checkout data");
        Assert.IsType<CheckoutPage>(Shell.CurrentPage);
        Assert.Empty(Host.Alerts);
    }

    [Fact]
    public async Task Guest_checkout_refused_by_the_backend_goes_back_and_keeps_nothing()
    {
        // The backend refuses a guest without an email, so the app returns to MainPage.
        await SubmitGuest(email: null);

        await Showing<MainPage, MainViewModel>();
        Assert.Null(await SecureStorage.GetAsync("guest_customer"));
        // Only the seeded customer is stored.
        Assert.Equal(1, Stored(s => s.Users.Count));
    }

    [Fact]
    public async Task Guest_address_is_kept_on_the_device_when_no_token_lets_it_be_posted()
    {
        // Without a sign-in, no token lets the address be posted.
        await SubmitGuest("gus@guest.test");

        // Checkout asks whether the user is registered and then returns to MainPage.
        await Until(() => Host.Alerts.Contains("Are you registered?: Login or Register"), "checkout's question");
        Assert.NotNull(await SecureStorage.GetAsync("guest_customer"));
        Assert.DoesNotContain(StoredAddresses(), a => a.AddressLine == "Vierastie 3, Turku");
        await Showing<MainPage, MainViewModel>();
    }

    [Fact]
    public async Task Delivery_bottom_sheet_shows_schedule_and_closes()
    {
        var (_, vm) = await Showing<MainPage, MainViewModel>();
        vm.ShowChangeAddressBottomSheetCommand.Execute(null);
        // The sheet is the Content of the only page on the modal stack.
        var sheet = (ChangeAddressBottomSheetPage)((ContentPage)Shell.Navigation.ModalStack.Single()).Content;
        var schedule = sheet.FindByName<StackLayout>("DeliveryDateTimeSetting");
        // Radio buttons are keyed by their value, "now" or "later".
        var radios = All<RadioButton>(sheet).ToDictionary(r => (string)r.Value);

        // Choosing "later" shows the date and time settings and "now" hides them again.
        radios["later"].IsChecked = true;
        Assert.True(schedule.IsVisible);
        radios["now"].IsChecked = true;
        Assert.False(schedule.IsVisible);

        Click(sheet, "Close");
        await Until(() => Shell.Navigation.ModalStack.Count == 0, "the sheet to close");
    }

    /// <summary>
    /// The queue lets the handler add requests while the test reads it.
    /// </summary>
    ConcurrentQueue<NotificationRequest> Notifications()
    {
        var shown = new ConcurrentQueue<NotificationRequest>();
        Service<INotificationService>().NotificationReceived += e => shown.Enqueue(e.Request);
        return shown;
    }

    [Fact]
    public async Task Explore_button_shows_numbered_sample_notifications()
    {
        var shown = Notifications();
        await GoTo("//explore");
        var (page, _) = await Showing<ExplorePage, ExploreViewModel>();
        for (var i = 1; i <= 3; i++)
        {
            Click(page, "Notification Test");
            // Waiting for each notification before the next click keeps them in order.
            await Until(() => shown.Count == i, $"notification {i}");
        }

        // The id is 100 plus a counter that also gives the badge, so the third click gives id 103
        // with badge 3.
        Assert.Equal(new[] { (101, 1, "Sample Title"), (102, 2, "Sample Title"), (103, 3, "Sample Title") },
            shown.Select(r => (r.NotificationId, r.BadgeNumber, r.Title)));
        using var logo = new MemoryStream();
        // Every notification carries the bytes of the app's embedded logo.
        typeof(App).Assembly.GetManifestResourceStream("NorviRa.Customer.Resources.Images.logo.png").CopyTo(logo);
        Assert.All(shown, r => Assert.Equal(logo.ToArray(), r.Image.Binary));
    }

    [Fact]
    public async Task Notification_ids_and_badges_count_per_view_model()
    {
        var shown = Notifications();
        var service = Service<INotificationService>();
        // Both view models come from the app's container, each with its own counter.
        var (first, second) = (Service<ExploreViewModel>(), Service<MainViewModel>());

        await first.SendNotification(service, "A", "s", "d");
        await first.SendNotification(service, "B", "s", "d");
        await second.SendNotification(service, "C", "s", "d");

        // The counter is per view model: MainViewModel starts again at 101 after ExploreViewModel
        // reached 102.
        Assert.Equal(new[] { (101, 1), (102, 2), (101, 1) }, shown.Select(r => (r.NotificationId, r.BadgeNumber)));
        // ReturningData is a JSON array of the page type's full name, the id, the title and the
        // badge.
        Assert.Equal(new[] { typeof(ExplorePage).FullName, "102", "B", "2" },
            System.Text.Json.JsonSerializer.Deserialize<string[]>(shown.ElementAt(1).ReturningData));
    }

    [Fact]
    public async Task Hub_messages_reach_the_messenger_by_type()
    {
        await Showing<MainPage, MainViewModel>();
        var (notified, received, recipient) = (new ConcurrentQueue<string>(), new ConcurrentQueue<string>(), new object());
        // The default messenger outlives the test, so the finally block unregisters this
        // recipient.
        WeakReferenceMessenger.Default.Register<NotificationMessage>(recipient, (_, m) => notified.Enqueue(m.Value));
        WeakReferenceMessenger.Default.Register<ReceivedMessage>(recipient, (_, m) => received.Enqueue(m.Value));
        await using var hub = new HubConnectionBuilder().WithUrl($"{App.AzureBackendUrl}/messagehub").Build();
        await hub.StartAsync();
        async Task Send(MessageType type, string text, ConcurrentQueue<string> arrivesIn)
        {
            // The view models connect in the background: send again until one of them passes it on.
            for (var i = 0; i < 50 && !arrivesIn.Contains(text); i++)
            {
                await hub.InvokeAsync("SendMessage", "shop", text, (int)type);
                await Task.Delay(100);
            }
            Assert.Contains(text, arrivesIn);
        }

        try
        {
            await Send(MessageType.BROADCAST_MESSAGE, "sale today", notified);
            await Send(MessageType.NOTIFICATION_MESSAGE, "order shipped", notified);
            // An unknown type number is sent once and must reach neither queue.
            await hub.InvokeAsync("SendMessage", "shop", "unknown kind", 3);
            await Send(MessageType.PRIVATE_MESSAGE, "hello Nora", received);

            // Distinct removes copies left by the retries; broadcast and notification messages
            // both arrive as NotificationMessage, private ones as ReceivedMessage.
            Assert.Equal(new[] { "sale today", "order shipped" }, notified.Distinct());
            Assert.Equal(new[] { "hello Nora" }, received.Distinct());
        }
        finally
        {
            WeakReferenceMessenger.Default.UnregisterAll(recipient);
        }
    }

    [Fact]
    public async Task Drawing_clear_and_save()
    {
        await GoTo("//drawing");
        var (page, vm) = await Showing<DrawingPage, DrawingViewModel>();
        var image = page.FindByName<Image>("GeneratedImage");

        Click(page, "Save");
        // With no lines, Save gives no image; the short wait gives it time to set one if it did.
        await Task.Delay(100);
        Assert.Null(image.Source);

        vm.Lines.Add(new DrawingLine { Points = { new PointF(10, 20), new PointF(40, 60) } });
        Click(page, "Save");
        // One line of two points is enough for Save to produce a stream image.
        await Until(() => image.Source is StreamImageSource, "the saved image");

        Click(page, "Clear");
        // Clear empties the lines of the drawing view itself.
        Assert.Empty(All<DrawingView>(page).Single().Lines);
    }

    [Fact]
    public async Task Web_page_address_failure_alert_buttons_and_browser()
    {
        await GoTo("//webview");
        var (page, vm) = await Showing<WebViewPage, WebViewViewModel>();
        var webview = All<WebView>(page).Single();
        // The page opens the frontend's posts index.
        Assert.Equal($"{App.AzureFrontendUrl}/Posts/Index", ((UrlWebViewSource)webview.Source).Url);

        ((IWebViewController)webview).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, webview.Source, vm.Source, WebNavigationResult.Failure));
        await Until(() => Host.Alerts.Contains("Navigation failed: Failure"), "the failure alert");
        Assert.False(vm.IsLoading);

        var (requests, controller) = (new List<string>(), (IWebViewController)webview);
        controller.GoBackRequested += (_, _) => requests.Add("Back");
        controller.GoForwardRequested += (_, _) => requests.Add("Forward");
        controller.ReloadRequested += (_, _) => requests.Add("Reload");
        (controller.CanGoBack, controller.CanGoForward) = (true, true);
        foreach (var button in new[] { "Back", "Forward", "Reload", "Open in Browser" })
            Click(page, button);

        Assert.Equal(new[] { "Back", "Forward", "Reload" }, requests);
        // Open in Browser hands the page's address to the launcher, which the host records.
        await Until(() => Host.OpenedUris.SequenceEqual([new Uri(vm.Source)]), "the launcher");
    }

    [Fact]
    public async Task Web_navigation_success_shows_no_alert_and_back_forward_need_history()
    {
        await GoTo("//webview");
        var (page, vm) = await Showing<WebViewPage, WebViewViewModel>();
        var controller = (IWebViewController)All<WebView>(page).Single();
        var requests = 0;
        controller.GoBackRequested += (_, _) => requests++;
        controller.GoForwardRequested += (_, _) => requests++;

        // A successful navigation shows no alert and ends loading.
        controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, null, vm.Source, WebNavigationResult.Success));
        Click(page, "Back");
        // Without history, Back and Forward send no request.
        Click(page, "Forward");

        Assert.False(vm.IsLoading);
        Assert.Empty(Host.Alerts);
        Assert.Equal(0, requests);
    }

    [Fact]
    public async Task Localization_page_shows_hello_three_ways()
    {
        await GoTo("//localization");
        var (page, _) = await Showing<LocalizationPage, LocalizationViewModel>();
        // The same greeting appears in three labels, each localized a different way.
        Assert.Equal(3, All<Label>(page).Count(l => l.Text == "Hello, World!"));
    }

    [Fact]
    public async Task List_detail_shows_the_item_passed()
    {
        // The item is passed as the "Item" navigation parameter.
        await GoTo(nameof(ListDetailDetailPage), new Dictionary<string, object> { ["Item"] = new SampleItem { Title = "Mug", Description = "A big mug" } });
        var (page, _) = await Showing<ListDetailDetailPage, ListDetailDetailViewModel>();
        // The detail page shows only the item's title and description, in that order.
        Assert.Equal(new[] { "Mug", "A big mug" }, All<Label>(page).Select(l => l.Text));
    }

    [Theory]
    [InlineData("//brands", "BrandsPage")]
    [InlineData("//buyagain", "BuyAgainItemsPage")]
    [InlineData("//orderhistory", "OrderHistoryPage")]
    [InlineData("//lottie", "LottiePage")]
    [InlineData("NotificationsPage", "NotificationsPage")]
    [InlineData("MessagesPage", "MessagesPage")]
    public async Task Simple_pages_open(string route, string page)
    {
        // Waiting for MainPage first means the route is taken from the home page; "//" routes
        // switch tabs, the others push.
        await Showing<MainPage, MainViewModel>();
        await GoTo(route);
        await Until(() => Shell.CurrentPage.GetType().Name == page, page);
        // The page must have appeared, not only been set as current.
        Assert.Contains(Host.AppearedPages, p => p.GetType().Name == page);
    }
}
