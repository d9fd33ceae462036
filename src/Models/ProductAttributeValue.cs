/*
 * One value of a ProductAttribute, with the lowest and highest unit price that go with it.
 */
namespace NorviRa.Customer.Models;

public class ProductAttributeValue
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Value { get; set; }
    public decimal UnitPriceMinimum { get; set; }
    public decimal UnitPriceMaximum { get; set; }
}
