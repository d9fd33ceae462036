/*
 * Drives the home screen's view model: it waits for the first refresh, checks banners, categories
 * and the first ten products, then loads ten more. It then adds products to the backend Store and
 * pulls to refresh, to check that the new page's items are appended after those already shown.
 */
extern alias backend;

using NorviRa.Customer.ViewModels;
using NorviRa.Customer.Views;
using Store = backend::NorviRa.Backend.Store;

namespace NorviRa.Customer.Tests;

public class HomeTests : AppTest
{
    [Fact]
    public async Task Home_loads_banners_categories_and_pages_of_products()
    {
        var (_, vm) = await Showing<MainPage, MainViewModel>();
        // PageNo becomes 2 once the first refresh has finished, so waiting on it shows that page 1
        // has arrived.
        await Until(() => vm.PageNo == 2, "the first refresh");

        Assert.Equal(4, vm.Banners.Count);
        Assert.Equal($"{App.AzureFrontendUrl}/images/banners/1.png", vm.Banners[0].Content);
        Assert.Equal(4, vm.Categories.Count);
        Assert.Equal(Enumerable.Range(1, 10), vm.Products.Select(p => p.Id));
        Assert.Equal($"{App.AzureFrontendUrl}/images/products/1-1.jpg", vm.Products[0].TempField);

        await vm.LoadMoreProductsCommand.ExecuteAsync(null);
        Assert.Equal(Enumerable.Range(1, 20), vm.Products.Select(p => p.Id));

        // A server page holds 100 products; pulling to refresh asks for page 2.
        Backend.Services.GetRequiredService<Store>().Products.AddRange(
            Enumerable.Range(1001, 100).Select(id => new backend::NorviRa.Customer.Models.Product { Id = id, Name = $"Extra {id}" }));
        vm.IsRefreshing = true;
        await Until(() => vm.PageNo == 3, "the refresh");
        // The refresh keeps the twenty shown products and appends ten from the new server page,
        // which starts at id 1073.
        Assert.Equal(Enumerable.Range(1, 20).Concat(Enumerable.Range(1073, 10)), vm.Products.Select(p => p.Id));
        Assert.Equal(3, vm.PageNo);

        // Loading more goes on from the new page's shown items, not from all that is shown.
        await vm.LoadMoreProductsCommand.ExecuteAsync(null);
        Assert.Equal(Enumerable.Range(1, 20).Concat(Enumerable.Range(1073, 20)), vm.Products.Select(p => p.Id));
    }
}
