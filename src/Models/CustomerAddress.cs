/*
 * A delivery address saved for the customer: recipient name, mobile phone, one address line and a
 * default flag.
 */
namespace NorviRa.Customer.Models;

public class CustomerAddress
{
    public int Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string MobilePhone { get; set; }
    public string AddressLine { get; set; }
    public bool IsDefault { get; set; }
}
