using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using dummyReader.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dummyReader.Tests
{
    /// <summary>Starts the program as Main does, on a UI thread of its own, and drives its windows.</summary>
    static class Ui
    {
        public static readonly string Password = Environment.GetEnvironmentVariable("TEST_DB_PASSWORD") ?? "updaterpw";
        public static readonly string ConnectionString = "server=localhost;database=superticker;user id=Updater;password=" + Password;

        // Mono's WinForms posts every background completion to the first thread that used it, so all
        // the tests run on one UI thread.
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = e; }
                    // A failed test leaves its windows open: close them so that the next test starts clean.
                    Globals.exit = true;
                    Forms.ForEach(f => f.Close());
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Starts the tray with these saved instances, or with what the settings hold when none are given.</summary>
        public static TrayContext Start(params Instance[] saved)
        {
            Globals.exit = false;
            if (saved.Length > 0)
                Settings.Default.Instances = saved.ToList();
            TrayContext tray = new TrayContext();
            Forms.ForEach(Loaded);
            return tray;
        }

        public static Instance Saved(string name, string password, params string[] sheetIDs)
        {
            return new Instance
            {
                name = name, MySQLServer = "localhost", MySQLUserid = "Updater", MySQLPassword = password, MysQLPort = "3306",
                DatabaseName = "superticker", flowURL = "", contentGroup = "Global", clockInterval = 15,
                airsAt = new DateTime(2012, 1, 1, 18, 30, 0), expiry = new DateTime(2012, 1, 1, 6, 0, 0), sheetIDs = sheetIDs.ToList(),
            };
        }

        public static List<FormMain> Forms
        {
            get { return Application.OpenForms.OfType<FormMain>().ToList(); }
        }

        public static ToolStripItemCollection Menu(TrayContext tray)
        {
            return Field<NotifyIcon>(tray, "trayIcon").ContextMenuStrip.Items;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Waits for the connection check that the window starts at load.</summary>
        public static void Loaded(FormMain form)
        {
            Pump(() => Field<PictureBox>(form, "pictureBoxDBStatus").Image != null);
        }

        /// <summary>Brings a page to the front, as buttons on a hidden page can't be clicked.</summary>
        public static void Page(FormMain form, string page)
        {
            Field<TabControl>(form, "radPageViewMain").SelectedTab = Field<TabPage>(form, page);
        }

        public static bool Connected(FormMain form)
        {
            return ((Bitmap)Field<PictureBox>(form, "pictureBoxDBStatus").Image).GetPixel(8, 8).ToArgb() == Color.Green.ToArgb();
        }

        private static System.Windows.Forms.Timer answerer;
        private static string answer;
        private static List<string> shown;

        /// <summary>From now on, answers each dialog with the button named button, and lists what the dialogs said.</summary>
        public static List<string> Answer(string button)
        {
            if (answerer == null)
            {
                answerer = new System.Windows.Forms.Timer { Interval = 50 };
                answerer.Tick += (sender, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => !(f is FormMain)).ToList())
                    {
                        Button clicked = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == answer);
                        if (clicked == null)
                            continue;
                        // Mono's message box keeps its text in this field.
                        FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        shown.Add(text != null ? (string)text.GetValue(dialog) : dialog.Text);
                        clicked.PerformClick();
                    }
                };
                answerer.Start();
            }
            answer = button;
            return shown = new List<string>();
        }

        public static object Sql(string sql)
        {
            using (MySqlConnection conn = new MySqlConnection(ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public static void ResetDatabase()
        {
            Sql("TRUNCATE league; TRUNCATE team; TRUNCATE score; TRUNCATE data_source; TRUNCATE agent_status; TRUNCATE sr_users_hub; " +
                "INSERT INTO sr_users_hub (hub_name) VALUES ('Hub East'), ('Hub West')");
        }
    }
}
