// Part of the stand-in for the shop's backend, which can't be had here.
using Microsoft.AspNetCore.SignalR;

namespace NorviRa.Backend;

/// <summary>SignalR hub at /messagehub: every message is sent on to all connected clients.</summary>
public class MessageHub : Hub
{
    public Task SendMessage(string sender, string message, int type) =>
        Clients.All.SendAsync("ReceiveMessage", sender, message, type);
}
