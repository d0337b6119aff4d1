/*
 * Builds one Discord embed for a work session (date, time range, which of three activity flags
 * were set, and a free-text description) and posts it as JSON to a webhook URL taken from the
 * environment. The static sender name must be set before calling, and the flag combination picks
 * both the embed text and its color.
 */
using System.IO;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace DiscordReport
{
    class Discord
    {

        /// <summary>
        /// The literal URL is used only when DISCORD_WEBHOOK is unset.
        /// </summary>
        string token = System.Environment.GetEnvironmentVariable("DISCORD_WEBHOOK") ?? "https://discord.com/api/webhooks/WEBHOOK_ID/WEBHOOK_TOKEN";
        
        /// <summary>
        /// Shared by every instance and sent as the webhook username; if it was never assigned,
        /// Newtonsoft writes it as null.
        /// </summary>
        public static string editorName;
        public void DiscordSend(string Description, bool _Monitor, bool _FTP, bool _DB, string Date, string TimeStart, string TimeEnd)
        {
            // Each of these is true only when exactly that one flag is set, so _Monitor=true with
            // _FTP=true leaves all three false and reaches the combined branch.
            bool Mon = _Monitor && !_FTP && !_DB;
            bool FTP = _FTP && !_Monitor && !_DB;
            bool DB = _DB && !_Monitor && !_FTP;

            string color = "";
            string App = "";
            if (Mon)
            {
                color = "53503";
                App = "Zdalnego pulpitu";
            }
            else if (FTP)
            {
                color = "8651007";
                App = "Połączenia FTP";
            }
            else if (DB)
            {
                color = "16745472";
                App = "Bazy danych";
            }
            else if (_Monitor || _FTP || _DB)
            {
                // Any two or all three flags share this color; the final else inside covers all
                // three.
                color = "16767232";
                if (_Monitor && _FTP && !_DB)
                    App = "Zdalnego pulpitu oraz Połączenia FTP";
                else if (_Monitor && _DB && !_FTP)
                    App = "Zdalnego pulpitu oraz Bazy danych";
                else if (_FTP && _DB && !_Monitor)
                    App = "Połączenia FTP oraz Bazy danych";
                else
                    App = "Zdalnego pulpitu, Połączenia FTP, Bazy danych";
            }
            else
            {
                // Reached only when no flag is set.
                color = "16711718";
                App = " `*Nie zaznaczono*` ";
            }

            var httpWebRequest = (HttpWebRequest)WebRequest.Create(token);
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Method = "POST";
            using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                string json = JsonConvert.SerializeObject(new
                {
                    username = editorName,

                    embeds = new[]{
                        new{
                            // In the description below, an empty string becomes a fixed
                            // placeholder, but null is not caught and concatenates as empty text.
                            title = "**Data:** "+Date+"     `("+TimeStart+" - "+TimeEnd+")`\n",
                            description = "**Używał:** "+App+"\n-----------------------------------------------------------------------------------------\n**Opis działań:**  "+(Description == "" ? "Brak" : Description),
                            color = color,
                        }
                    }
                });
                streamWriter.Write(json);
            }
            // Blocks until the webhook answers; an error status throws WebException, and closing
            // releases the connection.
            httpWebRequest.GetResponse().Close();

        }
    }
}
