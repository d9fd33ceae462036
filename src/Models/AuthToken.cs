/*
 * Holds an access token with its type and lifetime, and a refresh token, which TokenRequest
 * carries.
 */
namespace NorviRa.Customer.Models;

public class AuthToken
{
    public string tokenType { get; set; }
    public string accessToken { get; set; }
    public long expiresIn { get; set; }
    public string refreshToken { get; set; }
}
