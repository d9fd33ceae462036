/*
 * Page that only loads its XAML layout, with no logic of its own.
 */
namespace NorviRa.Customer.Views;

public partial class BuyAgainItemsPage : ContentPage
{
	public BuyAgainItemsPage()
	{
		InitializeComponent();
	}
}
