/*
 * A plain pair of title and description strings.
 */
namespace NorviRa.Customer.Models;

public class SampleItem
{
    public string Title { get; set; }
    public string Description { get; set; }
}
