/*
 * Brands view model whose ShowBrands only waits one second and loads nothing.
 */
using NorviRa.Customer.Models;
using NorviRa.Customer.Services;

namespace NorviRa.Customer.ViewModels;

public partial class BrandsViewModel : BaseViewModel
{

    public BrandsViewModel()
    {
    
    }

    public async Task ShowBrands()
    {

        await Task.Delay(1000);


    }
}
