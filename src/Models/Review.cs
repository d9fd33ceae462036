/*
 * A product review that holds only its Id.
 */
namespace NorviRa.Customer.Models;

public class Review
{
    public int Id { get; set; }
}
