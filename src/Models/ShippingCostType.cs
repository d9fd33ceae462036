/*
 * Shipping speed classes; STANDARD is 0, so it is the default.
 */
namespace NorviRa.Customer.Models;

public enum ShippingCostType
{
    STANDARD,
    EXPRESS,
    SAME_DAY
}
