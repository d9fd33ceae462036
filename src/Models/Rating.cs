/*
 * One rating of a product, held as an integer Rate.
 */
namespace NorviRa.Customer.Models;

public class Rating
{
    public int Id { get; set; }
    public int Rate { get; set; }
}
