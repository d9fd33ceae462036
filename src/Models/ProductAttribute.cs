/*
 * A named product attribute with the values offered for it.
 */
namespace NorviRa.Customer.Models;

public class ProductAttribute
{
    public int Id { get; set; }
    public string Name { get; set; }
    public List<ProductAttributeValue> AttributeValues { get; set; } = new();
}
