/*
 * Builds the shell from its XAML and registers each listed page type as a Shell route under its
 * class name, so code can navigate to those pages by name with GoToAsync.
 */
namespace NorviRa.Customer;

public partial class AppShell : Shell
{
    public AppShell()
    {
        InitializeComponent();

        // Pages the code navigates to by name.
        Routing.RegisterRoute(nameof(MainPage), typeof(MainPage));
        // Each route string is the class's simple name taken through nameof, for example
        // "ProductPage". Renaming a page class renames its route, so a navigation that spells the
        // old name as a literal would stop matching.
        Routing.RegisterRoute(nameof(ProductPage), typeof(ProductPage));
        Routing.RegisterRoute(nameof(CategoriesPage), typeof(CategoriesPage));
        Routing.RegisterRoute(nameof(SearchPage), typeof(SearchPage));
        Routing.RegisterRoute(nameof(LoginPage), typeof(LoginPage));
        Routing.RegisterRoute(nameof(RegisterPage), typeof(RegisterPage));
        Routing.RegisterRoute(nameof(ValidateCodePage), typeof(ValidateCodePage));
        Routing.RegisterRoute(nameof(GuestCheckoutPage), typeof(GuestCheckoutPage));
        Routing.RegisterRoute(nameof(CheckoutPage), typeof(CheckoutPage));
        Routing.RegisterRoute(nameof(CartPage), typeof(CartPage));
        Routing.RegisterRoute(nameof(DefaultAddressPage), typeof(DefaultAddressPage));
        Routing.RegisterRoute(nameof(PurchasesPage), typeof(PurchasesPage));
        Routing.RegisterRoute(nameof(SetGuestPasswordPage), typeof(SetGuestPasswordPage));
        Routing.RegisterRoute(nameof(OrderDetailsPage), typeof(OrderDetailsPage));
        Routing.RegisterRoute(nameof(NotificationsPage), typeof(NotificationsPage));
        Routing.RegisterRoute(nameof(MessagesPage), typeof(MessagesPage));
        Routing.RegisterRoute(nameof(ListDetailDetailPage), typeof(ListDetailDetailPage));
    }
}
