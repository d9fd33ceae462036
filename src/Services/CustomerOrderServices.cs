/*
 * Client for the backend's order, shipping and address endpoints, built like the account client.
 * Each instance owns one HttpClient rooted at App.AzureBackendUrl. Before sending, each authorized
 * call reads the AuthToken JSON from SecureStorage under "oauth_token" and replaces the client's
 * default headers with a Bearer header. That token must already be stored, normally by a login;
 * without it the authorized methods fall into their catch blocks. Failures come back as values
 * rather than exceptions: null for objects and lists, 0 for the cost, false for the guest login.
 * GetShippingServiceAsync is the exception, because it has no try block.
 */
using Newtonsoft.Json;
using NorviRa.Customer.Models;
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace NorviRa.Customer.Services;

public class CustomerOrderServices
{
    private bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;

    /// <summary>
    /// Same check as the account client: an issuer of exactly "CN=localhost" passes regardless of
    /// errors, and anything else needs a clean policy result.
    /// </summary>
    public HttpClientHandler GetInsecureHandler()
    {
        HttpClientHandler handler = new HttpClientHandler();
        handler.ServerCertificateCustomValidationCallback =
        (message, cert, chain, errors) =>
        {
            if (cert.Issuer.Equals("CN=localhost"))
                return true;
            return errors == System.Net.Security.SslPolicyErrors.None;
        };
        return handler;
    }

    HttpClient client;
    public CustomerOrderServices()
    {
        client = new HttpClient();
        // The base ends in a slash, so the relative "api/..." paths below resolve under any path
        // the configured URL has.
        client.BaseAddress = new Uri($"{App.AzureBackendUrl}/");
    }

    /// <summary>
    /// Sends the guest details as escaped query parameters with an empty JSON body and an empty
    /// client_id. No header is cleared or set, so any Authorization header an earlier call left
    /// goes along. Returns true only for a success status; the body is read but unused, and any
    /// exception becomes false.
    /// </summary>
    public async Task<bool> CreateGuestLogin(string email, string phone, string firstname, string lastname)
    {
        try
        {

            var json = string.Empty;
            var content = new StringContent(json, Encoding.UTF8, "application/json");
            var uri = new Uri($"api/Accounts/CreateGuestUser/?phone={Uri.EscapeDataString(phone ?? string.Empty)}&client_id=&email={Uri.EscapeDataString(email ?? string.Empty)}&firstname={Uri.EscapeDataString(firstname ?? string.Empty)}&lastname={Uri.EscapeDataString(lastname ?? string.Empty)}", UriKind.Relative);
            var response = await client.PostAsync(uri, content);

            if (response.IsSuccessStatusCode)
            {
                var contentJson = await response.Content.ReadAsStringAsync();
                return response.IsSuccessStatusCode;
            }
        }
        catch (Exception ex)
        {

        }
        return false;
    }


    /// <summary>
    /// Returns the order as the server sends it back. A non-success status, a missing token or any
    /// exception gives null.
    /// </summary>
    public async Task<CustomerOrder?> PostCustomerOrderAsync(CustomerOrder order)
    {
        try
        {

            var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.accessToken);

            var jsonOrder = JsonConvert.SerializeObject(order);
            var content = new StringContent(jsonOrder, Encoding.UTF8, "application/json");
            var uri = new Uri($"api/CustomerOrders/", UriKind.Relative);
            var response = await client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var contentJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<CustomerOrder?>(contentJson);
            }
        }
        catch (Exception ex)
        {

        }
        return null;
    }


    public async Task<IEnumerable<CustomerOrder>> GetCustomerOrdersAsync()
    {
        try
        {
            var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.accessToken);

            var response = await client.GetAsync($"api/CustomerOrders/");
            if (response.IsSuccessStatusCode)
            {
                var responseJson = await response.Content.ReadAsStringAsync();
                // Failure yields null rather than an empty sequence, so callers must check before
                // enumerating.
                return JsonConvert.DeserializeObject<IEnumerable<CustomerOrder>>(responseJson);
            }

        }
        catch
        {

        }
        return null;

    }

    public async Task<CustomerOrder> GetCustomerOrderAsync(int id)
    {
        try
        {
            var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.accessToken);

            // The id goes into the path as is; a non-success status or any error gives null.
            var response = await client.GetAsync($"api/CustomerOrders/{id}");
            if (response.IsSuccessStatusCode)
            {
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<CustomerOrder>(responseJson);
            }

        }
        catch
        {

        }
        return null;

    }

    /// <summary>
    /// There is no try block and no header reset, so network and JSON errors propagate to the
    /// caller, and the request carries whatever Authorization header a previous call left. The type
    /// is written by its enum member name.
    /// </summary>
    public async Task<ShippingService?> GetShippingServiceAsync(decimal weight, ShippingCostType type)
    {

        // The weight is formatted with the invariant culture, so 1.5 stays "1.5" in the path on
        // every device.
        var response = await client.GetAsync($"api/Shipments/ShippingService/{weight.ToString(System.Globalization.CultureInfo.InvariantCulture)}/{type}");
        if (response.IsSuccessStatusCode)
        {
            var responseJson = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<ShippingService?>(responseJson);
        }

        return null;
    }


    /// <summary>
    /// Posts the chosen ShippingService as JSON, with the weight in the path; the double is
    /// formatted with the invariant culture, so the decimal point stays a dot.
    /// </summary>
    public async Task<decimal> PostCalculateCostAsync(double weight, ShippingService shipping)
    {
        try
        {
            var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.accessToken);

            var jsonShipping = JsonConvert.SerializeObject(shipping);
            var bodyContent = new StringContent(jsonShipping, Encoding.UTF8, "application/json");
            var uri = new Uri($"api/Shipments/ShippingTotal/{weight.ToString(System.Globalization.CultureInfo.InvariantCulture)}/", UriKind.Relative);
            var response = await client.PostAsync(uri, bodyContent);
            if (response.IsSuccessStatusCode)
            {
                var responseJson = await response.Content.ReadAsStringAsync();
                // The body must be a bare number, read with the invariant culture; quoted JSON
                // makes Parse throw, and the method then returns 0.
                return Decimal.Parse(responseJson, System.Globalization.CultureInfo.InvariantCulture);
            }

        }
        catch { }

        // Returned for a non-success status, a missing token or a parse failure; this is the same
        // value a genuine zero total would give.
        return 0;
    }

    public async Task<IEnumerable<CustomerAddress>> GetCustomerAddressesAsync()
    {
        try
        {
            var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
            client.DefaultRequestHeaders.Clear();
            // Sets the header through the typed Authorization property; the result is the same
            // Bearer header the other methods add by name.
            client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", authToken.accessToken);
            var response = await client.GetAsync("api/CustomerAddresses");
            if (response.IsSuccessStatusCode)
            {
                var responseJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<IEnumerable<CustomerAddress>>(responseJson);
            }

        }
        catch (Exception ex)
        {

        }
        return null;
    }

    /// <summary>
    /// Creates an address and returns the deserialized reply, or null on any failure.
    /// </summary>
    public async Task<CustomerAddress> PostCustomerAddressAsync(CustomerAddress address)
    {
        try
        {

            var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.accessToken);

            var jsonAddress = JsonConvert.SerializeObject(address);
            var content = new StringContent(jsonAddress, Encoding.UTF8, "application/json");
            var uri = new Uri($"api/CustomerAddresses", UriKind.Relative);
            var response = await client.PostAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var contentJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<CustomerAddress?>(contentJson);
            }
        }
        catch (Exception ex)
        {

        }
        return null;
    }


    /// <summary>
    /// A PUT whose path Id picks which address is replaced with the serialized body; any failure
    /// returns null.
    /// </summary>
    public async Task<CustomerAddress> UpdateCustomerAddressAsync(CustomerAddress address)
    {
        try
        {
            var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.accessToken);

            var jsonAddress = JsonConvert.SerializeObject(address);
            var content = new StringContent(jsonAddress, Encoding.UTF8, "application/json");
            var uri = new Uri($"api/CustomerAddresses/{address.Id}", UriKind.Relative);
            var response = await client.PutAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var contentJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<CustomerAddress?>(contentJson);
            }
        }
        catch (Exception ex)
        {

        }
        return null;
    }


    /// <summary>
    /// The path with its Id names the target, and the whole address is sent as the body as well.
    /// </summary>
    public async Task<CustomerAddress> SetDefaultCustomerAddressAsync(CustomerAddress address)
    {
        try
        {
            var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.accessToken);

            var jsonAddress = JsonConvert.SerializeObject(address);
            var content = new StringContent(jsonAddress, Encoding.UTF8, "application/json");
            var uri = new Uri($"api/CustomerAddresses/SetDefault/{address.Id}", UriKind.Relative);
            var response = await client.PutAsync(uri, content);
            if (response.IsSuccessStatusCode)
            {
                var contentJson = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<CustomerAddress?>(contentJson);
            }
        }
        catch (Exception ex)
        {

        }
        return null;
    }
}
