/*
 * One entry in an order's status history: an OrderStatus and when it was recorded.
 */
namespace NorviRa.Customer.Models;

public class CustomerOrderStatus
{
    public int Id { get; set; }
    public DateTime CreatedOn { get; set; }
    public OrderStatus OrderStatus { get; set; }
}
