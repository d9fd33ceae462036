/*
 * Carries the refresh token that is sent to obtain a new AuthToken.
 */
namespace NorviRa.Customer.Models;

public class TokenRequest
{
    public string refreshToken { get; set; }
}
