/*
 * Holds a verification Code as a string.
 */
namespace NorviRa.Customer.Models;

public class VerifyPhone
{
    public string Code { get; set; }
}
