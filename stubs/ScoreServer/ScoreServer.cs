// A plain stand-in for the game's PHP highscore server, not that server: Insert.php, Update.php and
// Select.php, the entries in memory, bound to 127.0.0.1 only on the port given as its argument.
// It does not look at the host name: scores.example and testscores.example alike reach it as a proxy.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class ScoreServer
{
    private static List<(string name, double score)> entries = new List<(string name, double score)>();

    public static void Main(string[] args)
    {
        Start(int.Parse(args[0])).WaitForShutdown();
    }

    public static WebApplication Start(int port)
    {
        var builder = WebApplication.CreateBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        app.Urls.Add($"http://127.0.0.1:{port}");
        app.MapPost("/Insert.php", async (HttpRequest request) => Save(await request.ReadFormAsync(), false));
        app.MapPost("/Update.php", async (HttpRequest request) => Save(await request.ReadFormAsync(), true));
        app.MapGet("/Select.php", () =>
        {
            lock (entries)
            {
                return string.Concat(entries.OrderBy(e => e.score).Select(e => $"{e.name} {e.score.ToString(CultureInfo.InvariantCulture)}|"));
            }
        });
        app.Start();
        return app;
    }

    // Update.php setzt den Score des Namens, Insert.php fügt immer hinzu
    private static void Save(IFormCollection form, bool update)
    {
        var entry = (form["name"].ToString(), double.Parse(form["score"], CultureInfo.InvariantCulture));
        lock (entries)
        {
            int at = entries.FindIndex(e => e.name == entry.Item1);
            if (update && at >= 0)
            {
                entries[at] = entry;
            }
            else
            {
                entries.Add(entry);
            }
        }
    }
}
