/*
 * Login request: credentials, remember-me, a code and whether the account is confirmed.
 */
namespace NorviRa.Customer.Models;

public class LoginModel
{
    public string email { get; set; }
    public string password { get; set; }
    public bool RememberMe { get; set; }
    public string Code { get; set; }
    public bool IsConfirmed { get; set; }
}
