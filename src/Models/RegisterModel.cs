/*
 * Data sent to create an account: user name, email, password, first and last names, phone number,
 * birthdate and a role name.
 */
namespace NorviRa.Customer.Models;

public class RegisterModel
{
    public string UserName { get; set; }
    public string Email { get; set; }
    public string Password { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string PhoneNumber { get; set; }
    public DateTime Birthdate { get; set; }
    public string UserRole { get; set; }
}
