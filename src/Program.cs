/*
 * Runs the app from a tray icon rather than one main form. TrayContext creates the shared Sheets
 * client, opens a FormMain for each saved instance, and on Exit closes every form so each adds its
 * instance to Globals.instances before the list is saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Google.Apis.Services;
using Google.Apis.Sheets.v4;
using dummyReader.Properties;

namespace dummyReader
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Closing a FormMain does not end the process; it ends when Exit calls ExitThread.
            Application.Run(new TrayContext());
        }
    }

    /// <summary>
    /// Opens a FormMain for each saved instance and keeps the tray icon whose menu adds an instance
    /// or exits, saving every open instance.
    /// </summary>
    class TrayContext : ApplicationContext
    {
        private readonly NotifyIcon trayIcon;

        public TrayContext()
        {
            Globals.service = new SheetsService(new BaseClientService.Initializer
            {
                ApiKey = Settings.Default.GoogleApiKey,
                ApplicationName = "dummyReader",
            });

            List<Instance> saved = Settings.Default.Instances;
            // On a first run with nothing saved, one blank form still opens.
            if (saved == null || saved.Count == 0)
            {
                new FormMain().Show();
            }
            else
            {
                foreach (Instance instance in saved)
                {
                    FormMain form = new FormMain();
                    // Called before Show, so values are set before the form's Load event fires.
                    form.Settings(instance);
                    form.Show();
                }
            }

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("New Instance", null, (sender, e) => new FormMain().Show());
            menu.Items.Add("Exit", null, Exit);
            trayIcon = new NotifyIcon { Icon = SystemIcons.Application, Text = "dummyReader", ContextMenuStrip = menu, Visible = true };
        }

        private void Exit(object sender, EventArgs e)
        {
            // Set before closing the forms, so each FormClosed saves its instance; Clear drops any
            // stale entries.
            Globals.exit = true;
            Globals.instances.Clear();
            // ToList copies the forms because each Close removes one from OpenForms mid-loop.
            foreach (FormMain form in Application.OpenForms.OfType<FormMain>().ToList())
            {
                form.Close();
            }
            Settings.Default.Instances = Globals.instances;
            Settings.Default.Save();

            trayIcon.Visible = false;
            ExitThread();
        }
    }
}
