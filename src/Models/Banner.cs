/*
 * A banner with an Id and a Content string, fetched by ProductServices from api/Banners.
 */
namespace NorviRa.Customer.Models;

public class Banner
{
    public int Id { get; set; }
    public string Content { get; set; }
}
