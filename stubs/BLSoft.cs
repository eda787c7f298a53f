// Stand-in for the maker's BLSoft library, which can't be had here: the daily error log and the
// About dialog.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace BLSoft
{
    public enum ErrorLogType
    {
        GENERAL
    }

    public static class ErrorLog
    {
        private static readonly object locker = new object();

        /// <summary>Today's file, in the user's local application data under the program's name.</summary>
        private static string CurrentLogFile
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName));
                Directory.CreateDirectory(folder);
                return Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            }
        }

        public static void Log(ErrorLogType type, string message)
        {
            lock (locker)
            {
                File.AppendAllText(CurrentLogFile, string.Format("{0:HH:mm:ss} {1} {2}{3}", DateTime.Now, type, message, Environment.NewLine));
            }
        }

        public static void ShowCurrentLog()
        {
            string file;
            lock (locker)
            {
                file = CurrentLogFile;
                File.AppendAllText(file, string.Empty);
            }
            // Mono 6 can no longer hand a file to the desktop's opener, so xdg-open is called by name there.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + file + "\"");
            else
                Process.Start(file);
        }
    }

    public class FormAbout : Form
    {
        public FormAbout()
        {
            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 100);
            Controls.Add(new Label { Text = Application.ProductName + " " + Application.ProductVersion, AutoSize = true, Location = new System.Drawing.Point(12, 20) });
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(173, 65) };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
