/*
 * The kinds of hub message that arrive with each sender and text.
 */
namespace NorviRa.Customer.Services;

public enum MessageType
{
    BROADCAST_MESSAGE,
    NOTIFICATION_MESSAGE,
    PRIVATE_MESSAGE
}
