using NorviRa.Customer.Models;

namespace NorviRa.Customer.Services;

/// <summary>
/// The basket lives in memory on the device; each line gets the next Id when it is added.
/// </summary>
public class ShoppingBasketDataStore : IShoppingBasketDataStore
{
    readonly List<Basket> items = new();
    int lastId;

    public Task<bool> AddItemAsync(Basket item)
    {
        item.Id = ++lastId;
        items.Add(item);
        return Task.FromResult(true);
    }

    public Task<bool> UpdateItemAsync(Basket item)
    {
        var index = items.FindIndex(b => b.Id == item.Id);
        if (index < 0)
            return Task.FromResult(false);
        items[index] = item;
        return Task.FromResult(true);
    }

    public Task<bool> DeleteItemAsync(int id) => Task.FromResult(items.RemoveAll(b => b.Id == id) > 0);

    public Task<IEnumerable<Basket>> GetItemsAsync(bool forceRefresh = false) => Task.FromResult<IEnumerable<Basket>>(items.ToList());
}
