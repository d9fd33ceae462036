/*
 * Messenger messages from CommunityToolkit.Mvvm; each wraps one string in Value, one for a
 * received message and one for a notification.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace NorviRa.Customer.Services;

public class ReceivedMessage : ValueChangedMessage<string>
{
    public ReceivedMessage(string value) : base(value)
    {
    }
}

public class NotificationMessage : ValueChangedMessage<string>
{
    public NotificationMessage(string value) : base(value)
    {
    }
}
