/*
 * Code-behind view whose content comes entirely from its paired XAML markup.
 */
namespace NorviRa.Customer.Views;

public partial class PurchasesMenuView : ContentView
{
	public PurchasesMenuView()
	{
		// Builds that markup's elements; omitting this leaves the view empty.
		InitializeComponent();
	}
}
