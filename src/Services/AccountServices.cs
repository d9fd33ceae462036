/*
 * Wraps the backend's account endpoints: login, token refresh, registration with a phone code,
 * code confirmation and password setting. Each instance owns one HttpClient rooted at
 * App.AzureBackendUrl. Calls that need auth read the AuthToken JSON kept in SecureStorage under
 * "oauth_token", clear the client's default headers and add a Bearer header, so the most recent
 * such call decides what later requests on this instance carry. Login and refresh write that token
 * back. Registration, ResendCode and GetPhoneVerification share the pending LoginModel stored
 * under "login_account", so PostRegisterAsync must run before the other two can find a user name.
 */
using Newtonsoft.Json;
using NorviRa.Customer.Models;
using System.Net;
using System.Text;
using System.Security.Cryptography.X509Certificates;

namespace NorviRa.Customer.Services;

public class AccountServices
{
    /// <summary>
    /// True only when the platform reports full internet access; constrained or local-only access
    /// counts as offline.
    /// </summary>
    private bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;

    /// <summary>
    /// The returned handler accepts any certificate whose issuer string is exactly "CN=localhost",
    /// whatever chain errors it has; any other certificate passes only when no policy error was
    /// found.
    /// </summary>
    public HttpClientHandler GetInsecureHandler()
    {
        HttpClientHandler handler = new HttpClientHandler();
        handler.ServerCertificateCustomValidationCallback = (message, cert, chain, errors) =>
        {
            if (cert.Issuer.Equals("CN=localhost"))
                return true;
            return errors == System.Net.Security.SslPolicyErrors.None;
        };
        return handler;
    }

    HttpClient client;
    /// <summary>
    /// The trailing slash on the base matters. With a base ending in /app/, "api/Accounts/Register"
    /// lands at /app/api/Accounts/Register, while the rooted "/login" and "/refresh" land at /login
    /// and /refresh on the same host.
    /// </summary>
    public AccountServices()
    {
        client = new HttpClient();
        client.BaseAddress = new Uri($"{App.AzureBackendUrl}/");
    }

    public async Task<AppUser> GetUserInfo()
    {
        try
        {
            // A missing stored token makes this line throw. Any failure, including an unreadable
            // reply, ends in the empty catch and a null result. The status code is never checked,
            // so an error body is deserialized as it stands.
            var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
            // DefaultRequestHeaders belong to the shared client and persist across calls, so
            // clearing first keeps exactly one Authorization header.
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.accessToken);

            var uri = new Uri("api/Accounts/GetUserInfo", UriKind.Relative);
            var response = await client.GetAsync(uri);

            var content = await response.Content.ReadAsStringAsync();

            return JsonConvert.DeserializeObject<AppUser>(content);

        }
        catch { }
        return null;
    }

    // refresh expired accesstoken
    public async Task<(bool Status, string Message)> PostRefreshTokenAsync()
    {
        try
        {
            var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
            client.DefaultRequestHeaders.Clear();
            client.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.accessToken);
            // The expired access token still goes in the header, while the refresh token travels
            // in the JSON body.
            var jsonToken = JsonConvert.SerializeObject(new TokenRequest { refreshToken = authToken.refreshToken });
            var content = new StringContent(jsonToken, Encoding.UTF8, "application/json");

            var uri = new Uri("/refresh", UriKind.Relative);
            var response = await client.PostAsync(uri, content);
            // A refused refresh throws here, so its error body never replaces the stored token.
            response.EnsureSuccessStatusCode();
            var contentJson = await response.Content.ReadAsStringAsync();
            var newAuthToken = JsonConvert.DeserializeObject<AuthToken>(contentJson);
            // A body that deserializes to null, such as the literal null, skips the update and
            // falls through to the failure tuple.
            if (newAuthToken != null)
            {
                // replace stored token with the new one
                authToken = newAuthToken;
                // The new token is written back in the same JSON shape that every reader of
                // "oauth_token" deserializes.
                SecureStorage.Remove("oauth_token");
                await SecureStorage.SetAsync("oauth_token", JsonConvert.SerializeObject(authToken));
                return (true,"success");
            }
        }
        catch (Exception ex)
        {
            Console.Write(ex.Message);
        }
        return (false, "Could not refresh token");
    }


    /// <summary>
    /// Waits 100 ms and returns false in every case; no request is sent and nothing is stored.
    /// </summary>
    public async Task<bool> PostLoginGuestAsync()
    {
        try
        {
            await Task.Delay(100);
        }
        catch
        {

        }
        return false;
    }

    public async Task<bool> PostLoginAsync(LoginModel model)
    {
        // No header is cleared here, so an Authorization header left by an earlier call on this
        // instance is sent along with the credentials.
        var json = JsonConvert.SerializeObject(model);
        var content = new StringContent(json, Encoding.UTF8, "application/json");
        var uri = new Uri("/login", UriKind.Relative);
        // The request sits outside the try, so network errors reach the caller; a failed login
        // keeps the stored token.
        var response = await client.PostAsync(uri, content);


        try
        {
            response.EnsureSuccessStatusCode();
            var jsonToken = await response.Content.ReadAsStringAsync();
            var authToken = JsonConvert.DeserializeObject<AuthToken>(jsonToken);
            SecureStorage.Remove("oauth_token");
            await SecureStorage.SetAsync("oauth_token", JsonConvert.SerializeObject(authToken));
        }
        catch (Exception ex)
        {
            Console.Write(ex.Message);
        }

        // The result follows the status code alone. A 200 whose body fails to store is only
        // logged, and the method still returns true.
        return response.IsSuccessStatusCode;
    }

    /// <summary>
    /// Only the status code counts. The body is read and discarded, and no token is saved, so
    /// "oauth_token" is unchanged after this login.
    /// </summary>
    public async Task<bool> PostLoginSocialAsync(AppUser model)
    {
        var json = JsonConvert.SerializeObject(model);
        var content = new StringContent(json, Encoding.UTF8, "application/json");
        var uri = new Uri("api/Accounts/SocialLogin", UriKind.Relative);
        var response = await client.PostAsync(uri, content);

        try
        {
            var jsonToken = await response.Content.ReadAsStringAsync();
        }
        catch (Exception ex)
        {
            Console.Write(ex.Message);
        }

        return response.IsSuccessStatusCode;
    }

    /// <summary>
    /// Same flow as PostLoginSocialAsync, aimed at the Facebook endpoint.
    /// </summary>
    public async Task<bool> PostFBLoginAsync(FacebookLoginModel model)
    {
        var json = JsonConvert.SerializeObject(model);
        var content = new StringContent(json, Encoding.UTF8, "application/json");
        var uri = new Uri("api/Accounts/FacebookLogin", UriKind.Relative);
        var response = await client.PostAsync(uri, content);

        try
        {
            var jsonToken = await response.Content.ReadAsStringAsync();
        }
        catch (Exception ex)
        {
            Console.Write(ex.Message);
        }

        return response.IsSuccessStatusCode;
    }

    public async Task<(bool Status, string Code)> PostRegisterAsync(RegisterModel model)
    {

        // The whole RegisterModel is posted. What gets stored for ResendCode and
        // GetPhoneVerification is this LoginModel, built from its user name and password.
        var loginModel = new LoginModel();
        loginModel.email = model.UserName;
        loginModel.password = model.Password;

        var json = JsonConvert.SerializeObject(model);
        var content = new StringContent(json, Encoding.UTF8, "application/json");
        var uri = new Uri("api/Accounts/Register", UriKind.Relative);
        var response = await client.PostAsync(uri, content);

        try
        {
            // A refused registration throws here, so no pending login is saved for it.
            response.EnsureSuccessStatusCode();
            var contentJson = await response.Content.ReadAsStringAsync();
            var verify = JsonConvert.DeserializeObject<VerifyPhone>(contentJson);
            loginModel.Code = verify.Code;
            loginModel.IsConfirmed = false;
            await SecureStorage.SetAsync("login_account", JsonConvert.SerializeObject(loginModel));
            // The code is saved with IsConfirmed false until confirmation.
            return (true, verify.Code);
        }
        catch (Exception ex)
        {
            Console.Write(ex.Message);
        }

        // Reached on any exception. After a success status it yields (true, ""): for example, a
        // 200 with a body of null makes verify null, the code assignment throws, and nothing is
        // stored.
        return (response.IsSuccessStatusCode, "");
    }

    public async Task<(bool Status, string Code)> ResendCode()
    {
        try
        {
            // Needs the "login_account" entry written by PostRegisterAsync; without it
            // deserialization throws and the method returns (false, "").
            var jsonToken = await SecureStorage.GetAsync("login_account");
            var login = JsonConvert.DeserializeObject<LoginModel>(jsonToken);
            var uri = new Uri($"api/Accounts/GenerateConfirmCode?userName=" + Uri.EscapeDataString(login.email ?? string.Empty), UriKind.Relative);
            var response = await client.GetAsync(uri);

            var contentJson = await response.Content.ReadAsStringAsync();
            // The reply is parsed whatever its status. The new code replaces the stored one before
            // the status is returned.
            var verify = JsonConvert.DeserializeObject<VerifyPhone>(contentJson);
            login.Code = verify.Code;
            login.IsConfirmed = false;
            await SecureStorage.SetAsync("login_account", JsonConvert.SerializeObject(login));
            return (response.IsSuccessStatusCode, login.Code);
        }
        catch (Exception ex)
        {
            Console.Write(ex.Message);
        }

        return (false, "");
    }

    public async Task<(bool Status, string Message)> GetPhoneVerification(string code)
    {
        try
        {
            var jsonToken = await SecureStorage.GetAsync("login_account");
            var login = JsonConvert.DeserializeObject<LoginModel>(jsonToken);
            // The user name comes from the stored pending login, and the typed code is sent as the
            // token; both are escaped.
            var uri = new Uri($"api/Accounts/ConfirmCode?userName=" + Uri.EscapeDataString(login.email ?? string.Empty) + "&token=" + Uri.EscapeDataString(code ?? string.Empty), UriKind.Relative);
            var response = await client.GetAsync(uri);

            var result = await response.Content.ReadAsStringAsync();
            var resultObject = JsonConvert.DeserializeObject<ResponseObject>(result);
            // A null or unparsable body throws and ends in (false, "Error"). Only succeeded is
            // read; the errors list is not used here.
            if (resultObject.succeeded)
            {
                // Only a confirmed result flips IsConfirmed and rewrites the entry, keeping the
                // email, password and code already stored.
                login.IsConfirmed = true;
                await SecureStorage.SetAsync("login_account", JsonConvert.SerializeObject(login));
                return (resultObject.succeeded, "Thank you for completing the registration process.");
            }
            else
                return (resultObject.succeeded, "Can't confirm your mobile number.");
        }
        catch (Exception ex)
        {

            Console.Write(ex.Message);
        }
        return (false, "Error");

    }

    public async Task<bool> PostResetPassword(string password)
    {
        // Reading the token and sending the request sit outside the try, so a missing token or a
        // network error reaches the caller; only the body read is guarded.
        var authToken = JsonConvert.DeserializeObject<AuthToken>(await SecureStorage.GetAsync("oauth_token"));
        client.DefaultRequestHeaders.Clear();
        client.DefaultRequestHeaders.Add("Authorization", "Bearer " + authToken.accessToken);

        var json = string.Empty;
        var content = new StringContent(json, Encoding.UTF8, "application/json");
        // The password travels escaped in the path, with an empty JSON body. For example, "a/b c"
        // becomes "a%2Fb%20c", so it stays a single segment.
        var uri = new Uri($"api/Accounts/SetGuestPassword/{Uri.EscapeDataString(password ?? string.Empty)}", UriKind.Relative);
        var response = await client.PostAsync(uri, content);


        try
        {
            var jsonToken = await response.Content.ReadAsStringAsync();
        }
        catch
        {

        }
        return response.IsSuccessStatusCode;
    }
}

/// <summary>
/// Shape of the ConfirmCode reply; GetPhoneVerification reads only succeeded.
/// </summary>
internal class ResponseObject
{
    public bool succeeded { get; set; }
    public ICollection<ErrorResponse> errors { get; set; }


}

/// <summary>
/// One entry of ResponseObject.errors.
/// </summary>
internal class ErrorResponse
{
    public string code { get; set; }
    public string description { get; set; }
}
