/*
 * Declares no members, so an instance carries no data and serializes as {}.
 */
namespace NorviRa.Customer.Models;

public class FacebookLoginModel
{
}
