/*
 * Reads the catalogue from the backend's REST API: banners, categories and sub-categories,
 * products by category, page or search, single products and attribute values. Every call goes
 * through GetAsync, which sends a GET on one HttpClient and parses the body with Newtonsoft.Json.
 * Failures never reach the caller as exceptions. List methods return an empty list instead, and
 * single-item methods return null.
 */
using Newtonsoft.Json;
using NorviRa.Customer.Models;

namespace NorviRa.Customer.Services;

public class ProductServices
{
    HttpClient client;
    public ProductServices()
    {
        client = new HttpClient();
        client.BaseAddress = new Uri($"{App.AzureBackendUrl}/");
    }

    /// <summary>
    /// A null from GetAsync becomes an empty list, so callers never get null.
    /// </summary>
    public async Task<IEnumerable<Banner>> GetBannersAsync()
        => await GetAsync<List<Banner>>("api/Banners") ?? new List<Banner>();

    public async Task<IEnumerable<Category>> GetCategoriesAsync()
        => await GetAsync<List<Category>>("api/Categories") ?? new List<Category>();

    public async Task<IEnumerable<Category>> GetSubCategoriesAsync(int id)
        => await GetAsync<List<Category>>($"api/Categories/{id}/SubCategories") ?? new List<Category>();

    public async Task<IEnumerable<Product>> GetCategoryProductsAsync(int id)
        => await GetAsync<List<Product>>($"api/Categories/{id}/Products") ?? new List<Product>();

    public async Task<IEnumerable<Product>> GetProductsAsync(int pageNo, int pageSize)
        => await GetAsync<List<Product>>($"api/Products?pageNo={pageNo}&pageSize={pageSize}") ?? new List<Product>();

    /// <summary>
    /// A null query is sent as empty, and the text is percent-escaped, so "tea &amp; cup" becomes
    /// "tea%20%26%20cup".
    /// </summary>
    public async Task<IEnumerable<Product>> SearchProductsAsync(string query)
        => await GetAsync<List<Product>>($"api/Products/Search?query={Uri.EscapeDataString(query ?? string.Empty)}") ?? new List<Product>();

    /// <summary>
    /// Returns null when the product is not found or the request fails.
    /// </summary>
    public Task<Product> GetProductAsync(int id) => GetAsync<Product>($"api/Products/{id}");

    public Task<ProductAttributeValue> GetProductAttributeValueAsync(int id) => GetAsync<ProductAttributeValue>($"api/ProductAttributeValues/{id}");

    /// <summary>
    /// Returns default(T), which is null for the types used here, on a non-success status, a thrown
    /// request error or a JSON parse error, since the catch swallows every exception.
    /// </summary>
    async Task<T> GetAsync<T>(string uri)
    {
        try
        {
            var response = await client.GetAsync(uri);
            if (response.IsSuccessStatusCode)
            {
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<T>(responseJson);
            }
        }
        catch
        {

        }
        return default;
    }
}
