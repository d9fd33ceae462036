/*
 * A user account's profile: ids, names, email, phone number and a Photo string.
 */
namespace NorviRa.Customer.Models;

public class AppUser
{
    public string Id { get; set; }
    public string UserName { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public string PhoneNumber { get; set; }
    public string Photo { get; set; }
}
