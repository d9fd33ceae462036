/*
 * Builds the MAUI app: it starts App, turns on the Community Toolkit, local notifications, bottom
 * sheets and Mopups popups, and then registers services, view models and pages in the dependency
 * container. Pages ask for their view model in their constructor, so a page the container builds
 * also gets its view model from the container. The four services are singletons with one instance
 * per run. View models and pages are transient, so each resolve makes a new one. Build turns these
 * registrations into the app, so every registration has to come before it.
 */
using CommunityToolkit.Maui;
using Mopups.Hosting;
using NorviRa.Customer.Services;
using NorviRa.Customer.ViewModels;
using Plugin.LocalNotification;
using The49.Maui.BottomSheet;

namespace NorviRa.Customer;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit()
            .UseLocalNotification()
            .UseBottomSheet()
            .ConfigureMopups();

        // Singletons: every view model gets the same instance, so the in-memory basket and each
        // service's HttpClient last for the whole run. ProductServices reads App.AzureBackendUrl
        // in its constructor, the first time it is resolved, so the address must be set before
        // then.
        builder.Services.AddSingleton<AccountServices>();
        builder.Services.AddSingleton<CustomerOrderServices>();
        builder.Services.AddSingleton<ProductServices>();
        // Registered by interface: a constructor asking for IShoppingBasketDataStore gets
        // ShoppingBasketDataStore, but a constructor asking for the class type itself would not be
        // satisfied.
        builder.Services.AddSingleton<IShoppingBasketDataStore, ShoppingBasketDataStore>();

        // Transient: each resolve makes a fresh view model, so state held in one is not seen by a
        // later page instance.
        builder.Services.AddTransient<AccountsViewModel>();
        builder.Services.AddTransient<BrandsViewModel>();
        builder.Services.AddTransient<CategoriesViewModel>();
        builder.Services.AddTransient<CheckoutViewModel>();
        builder.Services.AddTransient<DefaultAddressViewModel>();
        builder.Services.AddTransient<DrawingViewModel>();
        builder.Services.AddTransient<ExploreViewModel>();
        builder.Services.AddTransient<GuestCheckoutViewModel>();
        builder.Services.AddTransient<GuestPasswordViewModel>();
        builder.Services.AddTransient<ListDetailDetailViewModel>();
        builder.Services.AddTransient<LocalizationViewModel>();
        builder.Services.AddTransient<LoginViewModel>();
        builder.Services.AddTransient<LottieViewModel>();
        builder.Services.AddTransient<MainViewModel>();
        builder.Services.AddTransient<MapViewModel>();
        builder.Services.AddTransient<MediaElementViewModel>();
        builder.Services.AddTransient<MessagesViewModel>();
        builder.Services.AddTransient<NotificationsViewModel>();
        builder.Services.AddTransient<OrderDetailsViewModel>();
        builder.Services.AddTransient<ProductDetailViewModel>();
        builder.Services.AddTransient<PurchasesViewModel>();
        builder.Services.AddTransient<RegisterViewModel>();
        builder.Services.AddTransient<SearchViewModel>();
        builder.Services.AddTransient<ShoppingBasketViewModel>();
        builder.Services.AddTransient<SuggestedProductsViewModel>();
        builder.Services.AddTransient<TrackOrderViewModel>();
        builder.Services.AddTransient<ValidateCodeViewModel>();
        builder.Services.AddTransient<WebViewViewModel>();

        // Pages are transient as well; the container builds each one with the view model its
        // constructor asks for.
        builder.Services.AddTransient<AccountsPage>();
        builder.Services.AddTransient<BrandsPage>();
        builder.Services.AddTransient<BuyAgainItemsPage>();
        builder.Services.AddTransient<CartPage>();
        builder.Services.AddTransient<CategoriesPage>();
        builder.Services.AddTransient<CheckoutPage>();
        builder.Services.AddTransient<DefaultAddressPage>();
        builder.Services.AddTransient<DrawingPage>();
        builder.Services.AddTransient<ExplorePage>();
        builder.Services.AddTransient<GuestCheckoutPage>();
        builder.Services.AddTransient<ListDetailDetailPage>();
        builder.Services.AddTransient<LocalizationPage>();
        builder.Services.AddTransient<LoginPage>();
        builder.Services.AddTransient<LottiePage>();
        builder.Services.AddTransient<MainPage>();
        builder.Services.AddTransient<MessagesPage>();
        builder.Services.AddTransient<NotificationsPage>();
        builder.Services.AddTransient<OrderDetailsPage>();
        builder.Services.AddTransient<OrderHistoryPage>();
        builder.Services.AddTransient<ProductPage>();
        builder.Services.AddTransient<PurchasesPage>();
        builder.Services.AddTransient<RegisterPage>();
        builder.Services.AddTransient<SearchPage>();
        builder.Services.AddTransient<SetGuestPasswordPage>();
        builder.Services.AddTransient<ValidateCodePage>();
        builder.Services.AddTransient<WebViewPage>();

        // Build creates the service provider from everything registered above.
        return builder.Build();
    }
}
