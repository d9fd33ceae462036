/*
 * Code-behind for a .NET MAUI page that loads its XAML layout.
 */
using Microsoft.Maui.Controls;


namespace NorviRa.Customer.Views;

public partial class OrderHistoryPage : ContentPage
{

    public OrderHistoryPage()
	{
		// Builds the XAML-declared controls; named elements stay null until this runs.
		InitializeComponent();
	}
}
