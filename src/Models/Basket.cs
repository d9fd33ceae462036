/*
 * One line of the shopping basket: a product, its chosen specifics, a quantity and prices.
 */
namespace NorviRa.Customer.Models;

public class Basket
{
    public int Id { get; set; }
    public int ProductId { get; set; }
    public string ProductName { get; set; }
    public string DefaultImage { get; set; }
    public string Specifics { get; set; }
    public int Quantity { get; set; }
    public decimal Price { get; set; }
    public decimal DeliveryFee { get; set; }
    /// <summary>
    /// Price times Quantity, for example 12.50 × 2 = 25.00; DeliveryFee is not included.
    /// </summary>
    public decimal TotalPrice => Price * Quantity;
    public bool IsCheckedOut { get; set; }
    public DateTimeOffset CreatedOn { get; set; }
}
