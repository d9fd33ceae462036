/*
 * A merchant with a name and one Address.
 */
namespace NorviRa.Customer.Models;

public class Merchant
{
    public int Id { get; set; }
    public string Name { get; set; }
    public Address Address { get; set; }
}
