/*
 * A name and description pair recorded as a choice on a CartItem.
 */
namespace NorviRa.Customer.Models;

public class ProductSpecific
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
}
