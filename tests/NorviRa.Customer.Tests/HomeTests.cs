using NorviRa.Customer.ViewModels;
using NorviRa.Customer.Views;

namespace NorviRa.Customer.Tests;

public class HomeTests : AppTest
{
    [Fact]
    public async Task J1_home_loads_banners_categories_and_pages_of_products()
    {
        var (_, vm) = await Showing<MainPage, MainViewModel>();
        await Until(() => vm.Products.Count == 10 && !vm.IsRefreshing, "the first products");

        Assert.Equal(4, vm.Banners.Count);
        Assert.All(vm.Banners, b => Assert.StartsWith(App.AzureFrontendUrl + "/", b.Content));
        Assert.Equal(4, vm.Categories.Count);
        Assert.Equal(Enumerable.Range(1, 10), vm.Products.Select(p => p.Id));
        Assert.Equal($"{App.AzureFrontendUrl}{vm.Products[0].MediaContents[0].Content[App.AzureFrontendUrl.Length..]}", vm.Products[0].TempField);

        await vm.LoadMoreProductsCommand.ExecuteAsync(null);
        Assert.Equal(Enumerable.Range(1, 20), vm.Products.Select(p => p.Id));
        Assert.Equal(2, vm.PageNo);
    }
}
