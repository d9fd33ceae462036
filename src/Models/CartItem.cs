/*
 * One product line of a Cart, with its price, quantity and the ProductSpecific choices made for
 * it.
 */
namespace NorviRa.Customer.Models;

public class CartItem
{
    public int Id { get; set; }
    public Product Product { get; set; }
    public string DefaultImage { get; set; }
    public decimal Price { get; set; }
    public int Quantity { get; set; }
    public List<ProductSpecific> Specifics { get; set; }
    public DateTime CreatedOn { get; set; }
}
