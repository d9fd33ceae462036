/*
 * Tells whether an Address is for shipping or billing; SHIPPING is 0, so it is the default.
 */
namespace NorviRa.Customer.Models;

public enum AddressType
{
    SHIPPING,
    BILLING
}
