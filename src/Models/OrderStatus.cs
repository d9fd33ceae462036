/*
 * Wraps an OrderStatusType together with its own Id.
 */
namespace NorviRa.Customer.Models;

public class OrderStatus
{
    public int Id { get; set; }
    public OrderStatusType StatusType { get; set; }
}
