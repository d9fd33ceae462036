/*
 * Drives the customer app through its account flows: registration and code validation, login and
 * remembered fields, the account tab signed out and signed in, purchases, order details, the guest
 * password and token refresh. Each test reaches pages and their view models through the shell,
 * presses controls by their visible text, and checks the outcome against the backend's store
 * through Stored. Registration codes are caught by subscribing to INotificationService before
 * registering, because the code only travels inside the notification text. Reloads of the account
 * tab are detected by ProductsList turning into a new list instance.
 */
extern alias backend;

using System.Reflection;
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;
using NorviRa.Customer.ViewModels;
using NorviRa.Customer.Views;
using Plugin.LocalNotification;
using UserRecord = backend::NorviRa.Backend.UserRecord;

namespace NorviRa.Customer.Tests;

public class AccountTests : AppTest
{
    const string NewEmail = "ada@norvira.test";

    /// <summary>
    /// Reads the backend's record for that email under the store lock; the registration tests
    /// expect null when no user with it exists.
    /// </summary>
    UserRecord User(string email) => Stored(s => s.FindUser(email));

    /// <summary>Whether the element and every parent of it are visible, as the user sees it.</summary>
    static bool Shown(Element element) =>
        element is not VisualElement visual || visual.IsVisible && (element.Parent == null || Shown(element.Parent));

    /// <summary>Waits for the shown button with that text and clicks it, or for the shown label with that text and taps it (or its tappable parent).</summary>
    static async Task Press(Page page, string text)
    {
        View view = null;
        // The assignment inside the condition keeps the match in view once Until succeeds; Shown
        // skips controls whose own visibility or any parent's is off, so a hidden twin with the
        // same text is never chosen.
        await Until(() => (view = All<View>(page).FirstOrDefault(v => Shown(v) && ((v as Button)?.Text == text || (v as Label)?.Text == text))) != null, text);
        // A button is clicked through IButtonController, which runs its command or handlers as a
        // real click would.
        if (view is Button button) { ((IButtonController)button).SendClicked(); return; }
        while (view.GestureRecognizers.Count == 0) view = (View)view.Parent;
        // SendTapped is not public, so it is called by reflection on each tap recognizer of the
        // first parent that has any, with the view as sender and no parameter.
        var sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
            sendTapped.Invoke(tap, [view, null]);
    }

    /// <summary>
    /// The absolute route switches to the account tab, whatever page is shown.
    /// </summary>
    async Task<(AccountsPage Page, AccountsViewModel Vm)> AccountTab()
    {
        await GoTo("//account");
        return await Showing<AccountsPage, AccountsViewModel>();
    }

    /// <summary>
    /// The handler adds each shown request to the list, so it must be attached before the action
    /// that sends the notification; the app's service stays subscribed for the rest of the test.
    /// </summary>
    List<NotificationRequest> Notifications()
    {
        var received = new List<NotificationRequest>();
        Service<INotificationService>().NotificationReceived += e => received.Add(e.Request);
        return received;
    }

    /// <summary>
    /// Every value passes the registration checks and both passwords match, so a test can break
    /// exactly one rule by changing one field.
    /// </summary>
    static RegisterViewModel Filled(RegisterViewModel vm)
    {
        (vm.FirstName, vm.LastName, vm.Email, vm.MobilePhone) = ("Ada", "Lovelace", NewEmail, "+358409999999");
        (vm.Birthdate, vm.Password, vm.ConfirmPassword) = ("1990-05-01", "S3cret!x", "S3cret!x");
        return vm;
    }

    /// <summary>Registers through RegisterPage; gives ValidateCodePage, its view model and the code of the last notification.</summary>
    async Task<(ValidateCodePage Page, LoginViewModel Vm, string Code)> Register(List<NotificationRequest> notes)
    {
        await GoTo(nameof(RegisterPage));
        var (_, vm) = await Showing<RegisterPage, RegisterViewModel>();
        await Filled(vm).RegisterNowCommand.ExecuteAsync(null);
        var (page, codeVm) = await Showing<ValidateCodePage, LoginViewModel>();
        // The code is the last six characters of the last notification's description, e.g. "Please
        // use this code to validate your registration. 123456" gives "123456".
        return (page, codeVm, notes.Last().Description[^6..]);
    }

    [Fact]
    public async Task Register_creates_the_user_and_sends_the_code_in_a_notification()
    {
        var notes = Notifications();
        await Register(notes);

        // The user is stored at once but stays unconfirmed until the code is entered.
        var user = User(NewEmail);
        Assert.Equal(("Ada", "+358409999999", false), (user.Info.FirstName, user.Info.PhoneNumber, user.Confirmed));
        // Exactly one notification, and its text carries the same code the backend stored.
        Assert.Equal($"Please use this code to validate your registration. {user.Code}", Assert.Single(notes).Description);
        Assert.Empty(Host.Alerts);
    }

    [Theory]
    [InlineData("FirstName", "", "All fields are required.")]
    [InlineData("Birthdate", "", "All fields are required.")]
    [InlineData("Birthdate", "not a date", "All fields are required.")]
    [InlineData("Email", CustomerEmail, "Please double check your entries and try again. All fields are required.")]
    [InlineData("ConfirmPassword", "s3cret!x", "Password and Confirm Password must be the same.")]
    public async Task Registration_needs_every_field_and_the_same_password_twice(string field, string value, string alert)
    {
        // Filled gives a valid model; reflection then sets the one named property to the bad
        // value, so only that rule can fail.
        var vm = Filled(Service<RegisterViewModel>());
        typeof(RegisterViewModel).GetProperty(field).SetValue(vm, value);
        await vm.RegisterNowCommand.ExecuteAsync(null);

        // A failed check shows exactly one alert, titled "Alert", and stores no user; the email
        // case uses the seeded customer's address, which is already taken.
        Assert.Equal($"Alert: {alert}", Assert.Single(Host.Alerts));
        Assert.Null(User(NewEmail));
    }

    [Fact]
    public async Task The_right_code_confirms_signs_in_and_opens_MainPage()
    {
        var (page, vm, code) = await Register(Notifications());
        var pin = All<PINView.Maui.PINView>(page).Single();

        // Adding one modulo a million and padding to six digits gives a code that differs from the
        // right one, e.g. "999999" becomes "000000" and "000123" becomes "000124".
        pin.PINValue = ((int.Parse(code) + 1) % 1_000_000).ToString("D6");
        // Entering the PIN starts validation by itself, so the test waits for the error text to
        // appear.
        await Until(() => vm.ErrMessage != "", "the error text");
        Assert.Equal("Can't confirm your mobile number.: Incorrect Code.", vm.ErrMessage);
        Assert.False(User(NewEmail).Confirmed);

        pin.PINValue = code;
        // The right code leads to MainPage; the stored token then lets GetUserInfo return this
        // user.
        await Showing<MainPage, MainViewModel>();
        Assert.True(User(NewEmail).Confirmed);
        Assert.Equal(NewEmail, (await Service<AccountServices>().GetUserInfo()).Email);
    }

    [Fact]
    public async Task Resending_the_code_sends_a_new_one_and_the_old_one_stops_working()
    {
        var notes = Notifications();
        var (page, vm, oldCode) = await Register(notes);
        // "Resend Code" is a tappable label, so Press taps its recognizer.
        await Press(page, "Resend Code");
        await Until(() => notes.Count == 2, "the second notification");
        // The second notification holds the new code; the old one must now give an error and leave
        // the user unconfirmed.
        var newCode = notes[1].Description[^6..];
        var pin = All<PINView.Maui.PINView>(page).Single();

        pin.PINValue = oldCode;
        await Until(() => vm.ErrMessage != "", "the error text");
        pin.PINValue = newCode;
        await Showing<MainPage, MainViewModel>();
        Assert.True(User(NewEmail).Confirmed);
    }

    [Fact]
    public async Task Login_stores_the_token_closes_and_remembers_the_fields()
    {
        await GoTo(nameof(LoginPage));
        var (_, vm) = await Showing<LoginPage, LoginViewModel>();
        vm.Email = CustomerEmail;
        // First attempt with only the email filled, then with a wrong password; both give the same
        // alert and stay on LoginPage.
        await vm.GoLoginNowCommand.ExecuteAsync(null);
        vm.Password = "wrong";
        await vm.GoLoginNowCommand.ExecuteAsync(null);
        Assert.Equal(2, Host.Alerts.Count(a => a == "Login Alert: Please enter correct username or password"));
        Assert.IsType<LoginPage>(Shell.CurrentPage);

        (vm.Password, vm.RememberMe) = (CustomerPassword, true);
        await vm.GoLoginNowCommand.ExecuteAsync(null);
        // A successful login takes LoginPage off the navigation stack.
        Assert.DoesNotContain(Shell.Navigation.NavigationStack, p => p is LoginPage);
        Assert.False(await Service<AccountServices>().PostLoginAsync(new LoginModel { email = CustomerEmail, password = "wrong" }));
        Assert.Equal(CustomerEmail, (await Service<AccountServices>().GetUserInfo()).Email); // the refused login kept the token

        await GoTo(nameof(LoginPage));
        var (_, again) = await Showing<LoginPage, LoginViewModel>();
        // The remembered fields are loaded after the page appears, so RememberMe is awaited before
        // the fields are compared.
        await Until(() => again.RememberMe, "the remembered login");
        Assert.Equal((CustomerEmail, CustomerPassword), (again.Email, again.Password));
    }

    [Fact]
    public async Task The_eye_shows_the_password_and_the_other_buttons_open_their_pages()
    {
        await GoTo(nameof(LoginPage));
        var (page, vm) = await Showing<LoginPage, LoginViewModel>();
        var entry = All<Entry>(page).Single(e => e.IsPassword);
        // The eye is pressed by its text, which changes to "eye-slash" while the password is
        // visible.
        await Press(page, "eye");
        Assert.False(entry.IsPassword);
        await Press(page, "eye-slash");
        Assert.True(entry.IsPassword);

        // Each command opens its page; going back returns to LoginPage before the next command
        // runs.
        foreach (var (command, target) in new (IAsyncRelayCommand, Type)[]
        {
            (vm.FBLoginCommand, typeof(GuestCheckoutPage)),
            (vm.GoogleLoginCommand, typeof(ValidateCodePage)),
            (vm.GotoRegisterCommand, typeof(RegisterPage)),
        })
        {
            await command.ExecuteAsync(null);
            Assert.IsType(target, Shell.CurrentPage);
            await GoTo("..");
        }
    }

    [Fact]
    public async Task Account_shows_the_login_view_until_signed_in_and_sends_unconfirmed_users_to_the_code()
    {
        var (page, vm) = await AccountTab();
        // The first list is kept so a later reload can be seen as a new list instance.
        await Until(() => vm.ProductsList != null, "the suggested products");
        var suggested = vm.ProductsList;
        Assert.True(All<LoginView>(page).Single().IsVisible);
        // Signed out, the customer buttons exist but sit inside a hidden parent.
        Assert.False(Shown(All<Button>(page).Single(b => b.Text == "My Addresses")));

        ShellNavigationSource? back = null;
        var pushed = false;
        // back stays null until an alert has been shown, i.e. the guest sign-in failed, and then
        // takes the source of the first navigation that starts.
        Shell.Navigating += (_, e) => back ??= Host.Alerts.IsEmpty ? null : e.Source;
        // pushed records that the push to SetGuestPasswordPage has finished.
        Shell.Navigated += (_, e) => pushed |= e.Source == ShellNavigationSource.Push;
        await Press(page, "Set Password");
        await Until(() => Host.AppearedPages.Any(p => p is SetGuestPasswordPage), "SetGuestPasswordPage");
        // The view model goes back when its guest sign-in fails; while the push has not ended, Shell
        // takes that ".." as a push to the page itself, and the test goes back instead.
        await Until(() => back != null && pushed, "the failed guest sign-in to go back");
        // If Shell reported the view model's ".." as a push, the test does the back step itself.
        if (back == ShellNavigationSource.Push) await GoTo("..");
        // Back on AccountsPage, the tab loads its products again into a new list.
        await Until(() => Shell.CurrentPage is AccountsPage && vm.ProductsList != suggested, "the account loaded again");

        // The stored login names the unconfirmed new user and sets no confirmation flag, so
        // reopening the account tab must lead to ValidateCodePage.
        await SecureStorage.SetAsync("login_account", JsonConvert.SerializeObject(new LoginModel { email = NewEmail }));
        // Leaving for another tab and returning makes the account tab load again with the new
        // stored login.
        await GoTo("//explore");
        await GoTo("//account");
        await Showing<ValidateCodePage, LoginViewModel>();
    }

    [Fact]
    public async Task Account_of_a_customer_shows_profile_orders_on_the_way_and_opens_its_pages()
    {
        await SignInCustomer();
        // Clearing the second product's media leaves its TempField null, which the assertion below
        // checks.
        Stored(s => s.Products[1].MediaContents).Clear();
        var (page, vm) = await AccountTab();
        // The last product getting its TempField shows the whole list of 25 has been loaded.
        await Until(() => vm.ProductsList?.Count == 25 && vm.ProductsList[24].TempField != null, "the suggested products");
        Assert.Null(vm.ProductsList[1].TempField); // a product with no media
        Assert.Equal(("customer", "Nora", "Virtanen", "+358401234567"), (vm.UserName, vm.FirstName, vm.LastName, vm.MobilePhone));
        // Only orders 2 and 3 count as on the way for the seeded customer.
        Assert.Equal([2, 3], vm.ShippingOrders.Select(o => o.Id));
        Assert.False(All<LoginView>(page).Single().IsVisible);

        Assert.False(Shown(All<Button>(page).Single(b => b.Text == "Set Password")));
        // For a signed-in customer the command stays on AccountsPage.
        await vm.GoSetGuestPasswordCommand.ExecuteAsync(null);
        Assert.IsType<AccountsPage>(Shell.CurrentPage);
        // Product 0's name is read once, when the array is built; each press opens its page, and
        // the list in use is noted before going back so the reload can be told apart.
        foreach (var (text, target) in new[]
        {
            ("My Addresses", typeof(DefaultAddressPage)), ("My Purchases", typeof(PurchasesPage)),
            ("Order #2", typeof(OrderDetailsPage)), (vm.ProductsList[0].Name, typeof(ProductPage)),
        })
        {
            await Press(page, text);
            await Until(() => target.IsInstanceOfType(Shell.CurrentPage), target.Name);
            var loaded = vm.ProductsList;
            await GoTo("..");
            await Until(() => Shell.CurrentPage is AccountsPage && vm.ProductsList != loaded, "the account loaded again");
        }
    }

    [Fact]
    public async Task Purchases_are_sorted_by_their_last_status()
    {
        await SignInCustomer();
        await GoTo(nameof(PurchasesPage));
        var (_, vm) = await Showing<PurchasesPage, PurchasesViewModel>();
        // The three orders are sorted in the background, so the test waits until all of them are
        // placed.
        await Until(() => vm.ShippingOrders.Count + vm.ReceivingOrders.Count + vm.CompletedOrders.Count == 3, "the sorted orders");

        Assert.Equal(3, Assert.Single(vm.ShippingOrders).Id);   // PROCESSING
        Assert.Equal(2, Assert.Single(vm.ReceivingOrders).Id);  // SHIPPED
        Assert.Equal(1, Assert.Single(vm.CompletedOrders).Id);  // SHIPPED, then COMPLETED

        // A second load must clear the lists before filling them, or each order would show twice.
        await vm.LoadCustomerOrdersAsync(); // the page appears again
        Assert.Equal(new[] { 3, 2, 1 }, new[] { vm.ShippingOrders, vm.ReceivingOrders, vm.CompletedOrders }.Select(o => Assert.Single(o).Id));
    }

    [Fact]
    public async Task Order_details_show_the_last_status_and_the_estimated_delivery_date()
    {
        await SignInCustomer();
        var order = await Service<CustomerOrderServices>().GetCustomerOrderAsync(3);
        // The order is passed as the "Order" navigation parameter, as the app does.
        await GoTo(nameof(OrderDetailsPage), new Dictionary<string, object> { { "Order", order } });
        var (_, vm) = await Showing<OrderDetailsPage, OrderDetailsViewModel>();

        Assert.Equal(OrderStatusType.PROCESSING, vm.OrderLastStatus.StatusType);
        // The estimated delivery is the order's creation date plus seven days, as a long date
        // string.
        Assert.Equal(order.CreatedOn.Value.AddDays(7).ToLongDateString(), vm.EstDeliveryDate);
    }

    [Fact]
    public async Task Guest_password_is_set_on_the_server_and_the_login_kept()
    {
        await GoTo(nameof(LoginPage));
        var (_, login) = await Showing<LoginPage, LoginViewModel>();
        (login.Email, login.Password) = (CustomerEmail, CustomerPassword);
        await login.GoLoginNowCommand.ExecuteAsync(null);
        // The token from the login is kept to see it replaced later.
        var signedIn = await SecureStorage.GetAsync("oauth_token");
        var (page, _) = await AccountTab();
        await Press(page, "Set Password");
        var (_, vm) = await Showing<SetGuestPasswordPage, GuestPasswordViewModel>();
        // Opening SetGuestPasswordPage refreshes the token, so the test waits until the stored one
        // differs; Result blocks inside the poll.
        await Until(() => SecureStorage.GetAsync("oauth_token").Result is { } t && t != signedIn, "the refreshed token");

        // An empty form and mismatched passwords both give the same alert, and the server password
        // stays unchanged.
        await vm.SetPasswordCommand.ExecuteAsync(null); // nothing typed yet
        (vm.Email, vm.Password, vm.ConfirmPassword) = (CustomerEmail, "N3wPass!", "N3wPass");
        await vm.SetPasswordCommand.ExecuteAsync(null);
        Assert.Equal(2, Host.Alerts.Count(a => a == "Oppsss!: The password and confirm password are not the same."));
        Assert.Equal(CustomerPassword, User(CustomerEmail).Password);

        vm.ConfirmPassword = "N3wPass!";
        // With matching passwords the page closes, the backend accepts the new password and the
        // device keeps it with RememberMe set.
        await vm.SetPasswordCommand.ExecuteAsync(null);
        Assert.IsNotType<SetGuestPasswordPage>(Shell.CurrentPage);
        Assert.True(await Service<AccountServices>().PostLoginAsync(new LoginModel { email = CustomerEmail, password = "N3wPass!" }));
        var kept = JsonConvert.DeserializeObject<LoginModel>(await SecureStorage.GetAsync("login_account"));
        Assert.Equal((CustomerEmail, "N3wPass!", true), (kept.email, kept.password, kept.RememberMe));
    }

    [Fact]
    public async Task A_refused_token_gives_no_profile_and_no_orders_on_the_account()
    {
        await SignInCustomer();
        // Only the access token is replaced, with one the backend refuses.
        await SecureStorage.SetAsync("oauth_token", JsonConvert.SerializeObject(new AuthToken { accessToken = "refused" }));

        var account = Service<AccountsViewModel>();
        // With a refused token the profile stays empty and every order list stays empty.
        await account.IsRegister();
        await account.ShowRecentPurchasesAsync();
        Assert.Null(account.FirstName);
        Assert.Empty(account.ShippingOrders);
        var purchases = Service<PurchasesViewModel>();
        await purchases.LoadCustomerOrdersAsync();
        Assert.Empty(purchases.CustomerOrders);

        // A refused refresh keeps the stored token.
        Assert.False((await Service<AccountServices>().PostRefreshTokenAsync()).Status);
        Assert.Equal("refused", JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token")).accessToken);
    }

    [Fact]
    public async Task Home_refreshes_a_refused_access_token_and_loads_the_default_address()
    {
        await SignInCustomer();
        var token = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
        // Only the access token is broken; the refresh token from the real sign-in stays valid.
        token.accessToken = "expired";
        await SecureStorage.SetAsync("oauth_token", JsonConvert.SerializeObject(token));

        await GoTo(nameof(MainPage));
        // Going to MainPage pushes a second home page on top of the first.
        await Until(() => Shell.Navigation.NavigationStack.Count == 2, "a second home page");
        var vm = (MainViewModel)Shell.CurrentPage.BindingContext;
        // The default address and checkout readiness load only once the refreshed token is
        // accepted.
        await Until(() => vm.CustomerAddress?.Id == 1 && vm.IsCheckoutReady, "the default address and checkout ready");
        Assert.NotNull(await Service<AccountServices>().GetUserInfo());
    }
}
