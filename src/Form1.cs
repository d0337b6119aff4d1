/*
 * Shows a Windows Forms window where a remote-work report is filled in: a name, three tool
 * checkboxes, a date, start and end times and a description. Clicking the button copies the name
 * into the static Discord.editorName and then passes the other values to Discord.DiscordSend as
 * booleans and culture-formatted strings.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace DiscordReport
{
    class Form1 : Form
    {
        TextBox name = new TextBox { Width = 250 };
        CheckBox monitor = new CheckBox { Text = "Zdalny pulpit" };
        CheckBox ftp = new CheckBox { Text = "FTP" };
        CheckBox db = new CheckBox { Text = "Baza danych" };
        DateTimePicker date = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 120 };
        DateTimePicker start = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Width = 110 };
        DateTimePicker end = new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Width = 110 };
        TextBox description = new TextBox { Multiline = true, Width = 370, Height = 100 };
        Button send = new Button { Text = "Wyślij" };

        public Form1()
        {
            Text = "Raport pracy zdalnej";
            Width = 400;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.Add(new Label { Text = "Imię i nazwisko:", AutoSize = true });
            // FlowLayoutPanel places controls in the order they are added, so the single label
            // sits only before the name box.
            panel.Controls.AddRange(new Control[] { name, monitor, ftp, db, date, start, end, description, send });
            Controls.Add(panel);
            send.Click += Send_Click;
        }

        void Send_Click(object sender, EventArgs e)
        {
            // editorName is static and shared by every Discord instance, so it must be set before
            // DiscordSend runs; the tests read it back as the message username.
            Discord.editorName = name.Text;
            try
            {
                // Only the time part of start and end is passed, so their date part has no effect;
                // all three strings follow the current culture's short formats.
                new Discord().DiscordSend(description.Text, monitor.Checked, ftp.Checked, db.Checked, date.Value.ToShortDateString(), start.Value.ToShortTimeString(), end.Value.ToShortTimeString());
                MessageBox.Show("Raport został wysłany.");
            }
            catch (WebException ex)
            {
                // Only WebException is caught, so any other exception thrown while sending is not
                // handled here.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
