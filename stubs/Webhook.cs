// Stand-in for a Discord webhook: prints each report as the channel would show it and answers
// 204 No Content. Run: dotnet run stubs/Webhook.cs [prefix]
using System.Net;
using System.Text.Json;

var listener = new HttpListener();
listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:8080/");
listener.Start();
while (true)
{
    var context = listener.GetContext();
    var message = JsonDocument.Parse(new StreamReader(context.Request.InputStream).ReadToEnd()).RootElement;
    Console.WriteLine("== " + message.GetProperty("username"));
    foreach (var embed in message.GetProperty("embeds").EnumerateArray())
    {
        Console.WriteLine(embed.GetProperty("title"));
        Console.WriteLine(embed.GetProperty("description"));
        Console.WriteLine("color: " + embed.GetProperty("color"));
    }
    context.Response.StatusCode = 204;
    context.Response.Close();
}
