/*
 * Holds the lines of a drawing surface in an observable collection, which the Clear command
 * empties in place.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

namespace NorviRa.Customer.ViewModels;

public partial class DrawingViewModel : BaseViewModel
{
	[ObservableProperty]
    public ObservableCollection<IDrawingLine> lines = new();


	[RelayCommand]
	public void Clear() { 
		Lines.Clear();
  }

}
