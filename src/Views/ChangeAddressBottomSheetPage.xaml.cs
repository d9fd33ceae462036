/*
 * Bottom sheet whose button dismisses it, and whose radio buttons show the delivery date-time
 * settings only while the option valued LATER is selected.
 */
using The49.Maui.BottomSheet;

namespace NorviRa.Customer.Views;

public partial class ChangeAddressBottomSheetPage : BottomSheet
{
	public ChangeAddressBottomSheetPage()
	{
		InitializeComponent();
	}

	private void Button_Clicked(object sender, EventArgs e)
	{
		_ = DismissAsync(true);
	}

    private void RadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
    {
		// Upper-casing the value makes "later" or "Later" match too.
		if (((RadioButton)sender).Value.ToString().ToUpper() == "LATER")
		{
			DeliveryDateTimeSetting.IsVisible = true;
			return;
		}
		DeliveryDateTimeSetting.IsVisible = false;
    }
}
