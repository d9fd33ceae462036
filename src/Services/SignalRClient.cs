using Microsoft.AspNetCore.SignalR.Client;

namespace NorviRa.Customer.Services;

/// <summary>
/// Client of the backend's message hub; each received message is raised as MessageReceived.
/// </summary>
public class SignalRClient
{
    readonly HubConnection connection;

    public event EventHandler<MessageReceivedEventArgs> MessageReceived;

    public SignalRClient()
    {
        connection = new HubConnectionBuilder()
            .WithUrl($"{App.AzureBackendUrl}/messagehub")
            .WithAutomaticReconnect()
            .Build();

        connection.On<string, string, MessageType>("ReceiveMessage", (sender, message, type) =>
            MessageReceived?.Invoke(this, new MessageReceivedEventArgs(sender, message, type)));
    }

    public Task Connect() => connection.StartAsync();
}
