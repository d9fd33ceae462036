/*
 * A product category that can name a parent category through the nullable ParentId.
 */
namespace NorviRa.Customer.Models;

public class Category
{
    public int Id { get; set; }
    public int? ParentId { get; set; }
    public string Name { get; set; }
    public string IconImage { get; set; }
}
