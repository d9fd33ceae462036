/*
 * Async basket operations: add a line, update or delete it by Id, and list every line; the bool
 * reports success.
 */
using NorviRa.Customer.Models;

namespace NorviRa.Customer.Services;

public interface IShoppingBasketDataStore
{
    Task<bool> AddItemAsync(Basket item);
    Task<bool> UpdateItemAsync(Basket item);
    Task<bool> DeleteItemAsync(int id);
    Task<IEnumerable<Basket>> GetItemsAsync(bool forceRefresh = false);
}
