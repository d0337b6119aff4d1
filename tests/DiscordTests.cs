using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DiscordReport.Tests
{
    public class DiscordTests
    {
        // Sends one report to a webhook opened here and returns the embed that arrived.
        static JToken Send(string description, bool monitor, bool ftp, bool db)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18080/");
            listener.Start();
            Environment.SetEnvironmentVariable("DISCORD_WEBHOOK", "http://127.0.0.1:18080/");
            // GetContext blocks, so the listener waits on a background task started before
            // DiscordSend, which can then get its 204 reply.
            var received = Task.Run(() =>
            {
                var context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.StatusCode = 204;
                context.Response.Close();
                return body;
            });
            new Discord().DiscordSend(description, monitor, ftp, db, "13.12.2026", "08:00", "10:30");
            // Closing the listener frees the fixed port for the next test.
            listener.Close();
            var message = JObject.Parse(received.Result);
            Assert.Equal(Discord.editorName, (string)message["username"]);
            return message["embeds"][0];
        }

        [Fact]
        public void ReportArrivesWithNameDateToolAndDescription()
        {
            Discord.editorName = "Jan Kowalski";
            var embed = Send("Aktualizacja serwera", false, true, false);
            // With date "13.12.2026" and times "08:00" and "10:30", the title is the bold date,
            // five spaces, then the time range in backticks.
            Assert.Equal("**Data:** 13.12.2026     `(08:00 - 10:30)`\n", (string)embed["title"]);
            Assert.StartsWith("**Używał:** Połączenia FTP\n", (string)embed["description"]);
            Assert.EndsWith("  Aktualizacja serwera", (string)embed["description"]);
            Assert.Equal("8651007", (string)embed["color"]);
        }

        /// <summary>
        /// Rows cover no tools (a marker and 16711718), two tools joined by "oraz", three tools
        /// joined by commas, and an empty description that becomes "Brak" with color 53503 when
        /// only the remote-desktop box is checked.
        /// </summary>
        [Theory]
        [InlineData(false, false, false, "x", "16711718", " `*Nie zaznaczono*` ")]
        [InlineData(true, false, true, "x", "16767232", "Zdalnego pulpitu oraz Bazy danych")]
        [InlineData(true, true, true, "x", "16767232", "Zdalnego pulpitu, Połączenia FTP, Bazy danych")]
        [InlineData(true, false, false, "", "53503", "  Brak")]
        public void ToolsAndEmptyDescriptionFollowTheRules(bool monitor, bool ftp, bool db, string description, string color, string expected)
        {
            var embed = Send(description, monitor, ftp, db);
            Assert.Contains(expected, (string)embed["description"]);
            Assert.Equal(color, (string)embed["color"]);
        }
    }
}
