// Stand-in for the host's web server: answers the ping that PingServer asks, and runs the
// real-time notification hub that LoggerAdvisor joins. It listens where --urls says.
using Microsoft.AspNetCore.SignalR;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
builder.Services.AddSignalR();
WebApplication app = builder.Build();

app.MapGet("/Client/Ping", (string who) => $"Pong to {who} from the server at {DateTime.Now:yyyy-MM-dd HH:mm:ss}");

// Pushes a notification to the clients registered under one mail.
app.MapPost("/Client/Notify", async (string who, string content, IHubContext<RealTimeNotificationHub> hub) =>
{
    await hub.Clients.Group(who).SendAsync("SendSingleNotification", new { Content = content });
    return Results.Ok();
});

app.MapHub<RealTimeNotificationHub>("/realtimenotification");
app.Run();

public class RealTimeNotificationHub : Hub
{
    /// <summary>
    /// Remembers the caller under its mail and confirms the registration back to it.
    /// </summary>
    public async Task RegisterClient(string mail)
    {
        await Groups.AddToGroupAsync(Context.ConnectionId, mail);
        await Clients.Caller.SendAsync("RegisterClient", mail);
    }
}
