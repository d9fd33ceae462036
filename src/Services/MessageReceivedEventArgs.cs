/*
 * Carries one received message, its type and, when known, its sender to event handlers; values are
 * set only by a constructor.
 */
namespace NorviRa.Customer.Services;

public class MessageReceivedEventArgs : EventArgs
{
    public string Sender { get; private set; }
    public string Message { get; private set; }
    public MessageType MessageTypeReceived { get; private set; }

    public MessageReceivedEventArgs(string sender, string message, MessageType messageType)
    {
        Message = message;
        Sender = sender;
        MessageTypeReceived = messageType;
    }

    /// <summary>
    /// Leaves Sender null, for messages that have no sender.
    /// </summary>
    public MessageReceivedEventArgs(string message, MessageType messageType)
    {
        Message = message;
        MessageTypeReceived = messageType;
    }

}
