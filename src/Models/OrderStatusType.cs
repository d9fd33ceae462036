/*
 * The stages an order can be in; PENDING is 0, so it is the default.
 */
namespace NorviRa.Customer.Models;

public enum OrderStatusType
{
    PENDING,
    PROCESSING,
    SHIPPED,
    COMPLETED,
    CANCELLED
}
