/*
 * The cart behind an order: its items, when it was created and its shipping total.
 */
namespace NorviRa.Customer.Models;

public class Cart
{
    public int Id { get; set; }
    public DateTime CreatedOn { get; set; }
    public decimal ShippingTotal { get; set; }
    public List<CartItem> Items { get; set; }
}
