/*
 * A catalogue product with its category, prices, shipping weight, and lists of media, ratings,
 * reviews and attributes.
 */
namespace NorviRa.Customer.Models;

public class Product
{
    public int Id { get; set; }
    public int CategoryId { get; set; }
    public Category Category { get; set; }
    public string Name { get; set; }
    public string SKU { get; set; }
    public string Description { get; set; }
    public string Details { get; set; }
    public decimal UnitPrice { get; set; }
    public decimal Discount { get; set; }
    /// <summary>
    /// Stored as given; nothing here computes it from UnitPrice and Discount.
    /// </summary>
    public decimal DiscountedPrice { get; set; }
    public decimal ShippingWeight { get; set; }
    public string TempField { get; set; }
    /// <summary>
    /// These lists start empty, so a product whose JSON leaves them out can still be enumerated.
    /// </summary>
    public List<MediaContent> MediaContents { get; set; } = new();
    public List<Rating> Ratings { get; set; } = new();
    public List<Review> Reviews { get; set; } = new();
    public List<ProductAttribute> ProductAttributes { get; set; } = new();
}
