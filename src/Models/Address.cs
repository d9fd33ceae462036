/*
 * A postal address marked as shipping or billing by AddressType; a Merchant holds one.
 */
namespace NorviRa.Customer.Models;

public class Address
{
    public int Id { get; set; }
    public string Address1 { get; set; }
    public string Address2 { get; set; }
    public string City { get; set; }
    public string PostalCode { get; set; }
    public AddressType AddressType { get; set; }
}
