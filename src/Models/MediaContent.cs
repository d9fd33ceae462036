/*
 * One media item of a product, held as an Id and a Content string.
 */
namespace NorviRa.Customer.Models;

public class MediaContent
{
    public int Id { get; set; }
    public string Content { get; set; }
}
