/*
 * Defines a view model that adds no state or commands beyond those it inherits.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace NorviRa.Customer.ViewModels;

public partial class ExploreViewModel : BaseViewModel
{
	public ExploreViewModel()
	{
	}
}
