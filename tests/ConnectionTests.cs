/*
 * Checks how the main form connects to MySQL: the check run when a saved instance loads, the Test
 * button, and Get DB Info, which fills server and database from a Flow server's preferences. Each
 * test runs its steps inside Run, drives controls found by their field names and asserts on form
 * state, on rows read back with Sql and on the dialog texts gathered in the list that Answer
 * returns. The Flow test serves the stubs/flow folder with a Python HTTP server on a free loopback
 * port and kills it afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;
using static dummyReader.Tests.Ui;

namespace dummyReader.Tests
{
    public class ConnectionTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so ResetDatabase runs before every test.
        /// </summary>
        public ConnectionTests()
        {
            ResetDatabase();
        }

        [Fact]
        public void ConnectionCheckAtLoadListsContentGroupsAndReportsWithoutAsking()
        {
            Run(() =>
            {
                // Answer is set up before Start so that any dialog raised while the form loads
                // would land in shown; the empty list at the end shows the load check asked
                // nothing.
                var shown = Answer("OK");
                Start(Saved("Alpha", Password));
                FormMain form = Forms.Single();
                Assert.True(Connected(form));
                Assert.Equal(new object[] { "Global", "Hub East", "Hub West" }, Field<ComboBox>(form, "comboBoxContentGroup").Items.Cast<object>());
                // The Sports heartbeat row is already written at load, before any feed read.
                Assert.Equal("Datafeed Inactive", Sql("SELECT message FROM agent_status WHERE module='Sports'"));
                Assert.Empty(shown);
            });
        }

        [Fact]
        public void TestConnectionReportsEachOutcomeAndKeepsOneDataSource()
        {
            Run(() =>
            {
                // With the wrong saved password the load check fails and no data_source row is
                // made, so the source row checked below comes only from the Test button.
                Start(Saved("Alpha", "wrong"));
                FormMain form = Forms.Single();
                Assert.False(Connected(form));
                Assert.Equal(0L, Sql("SELECT COUNT(*) FROM data_source"));
                Page(form, "radPageSetup");

                var shown = Answer("OK");
                Field<TextBox>(form, "textBoxMysqlPassword").Text = Password;
                Telerik.WinControls.UI.RadButton test = Field<Telerik.WinControls.UI.RadButton>(form, "radButtonTestDBConnect");
                // Clicking twice with the right password must still leave one Google Sheets row:
                // the second lookup has to find the row the first one inserted.
                test.PerformClick();
                test.PerformClick();
                Assert.True(Connected(form));
                Assert.Equal(3, Field<ComboBox>(form, "comboBoxContentGroup").Items.Count);
                Assert.Equal(1L, Sql("SELECT COUNT(*) FROM data_source WHERE name='Google Sheets'"));

                Field<TextBox>(form, "textBoxMysqlPassword").Text = "wrong";
                test.PerformClick();
                Assert.False(Connected(form));
                // One dialog per click, in click order: two successes, then the failure once the
                // password is wrong again.
                Assert.Equal(new[] { "Successful connection to database.", "Successful connection to database.", "Could not connect to database." }, shown);
            });
        }

        [Fact]
        public void GetDBInfoFillsServerAndDatabaseFromTheFlowServer()
        {
            int port = FreePort();
            // Goes up four folders from the test binaries' directory to reach stubs/flow.
            string flow = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/flow"));
            // UseShellExecute false starts python3 directly as a child process whose handle can be
            // killed in finally.
            using (Process server = Process.Start(new ProcessStartInfo("python3", string.Format("-m http.server {0} --bind 127.0.0.1 --directory \"{1}\"", port, flow)) { UseShellExecute = false }))
            {
                try
                {
                    Run(() =>
                    {
                        Start(Saved("Alpha", Password));
                        FormMain form = Forms.Single();
                        Page(form, "radPageSetup");
                        TextBox url = Field<TextBox>(form, "textBoxFlowURL"), host = Field<TextBox>(form, "textBoxMysqlServer"), database = Field<TextBox>(form, "textBoxMysqlDatabase");
                        Button getInfo = Field<Telerik.WinControls.UI.RadButton>(form, "radButtonGetDBInfo");
                        // Values unlike the served ones let the two failing clicks below show that
                        // they leave both boxes untouched.
                        host.Text = "elsewhere";
                        database.Text = "other";

                        var shown = Answer("OK");
                        url.Text = "";
                        getInfo.PerformClick();
                        // A second free port with no server behind it, so the download fails and
                        // the form reports it can't get attributes.
                        url.Text = "localhost:" + FreePort() + "/chameleon";
                        getInfo.PerformClick();
                        Assert.Equal(new[] { "Please enter a Flow URL", "Couldn't get attributes from that url" }, shown);
                        Assert.Equal("elsewhere", host.Text);
                        Assert.Equal("other", database.Text);

                        url.Text = "localhost:" + port + "/chameleon";
                        // Process.Start returns before the Python server listens, so this polls
                        // until the preferences download works; a WebException means not yet.
                        Pump(() => { try { new WebClient().DownloadString("http://" + url.Text + "/preferences.xml"); return true; } catch (WebException) { return false; } });
                        getInfo.PerformClick();
                        Assert.Equal("localhost", host.Text);
                        // Host and database come from the served preferences, and the test expects
                        // the connection check run with them to succeed.
                        Assert.Equal("superticker", database.Text);
                        Assert.Equal("Successful connection to database.", shown.Last());
                        Assert.True(Connected(form));
                    });
                }
                finally
                {
                    // Kill runs in finally so a failed assertion does not leave the Python server
                    // running on its port.
                    server.Kill();
                }
            }
        }

        /// <summary>
        /// Binding to port 0 makes the system choose an unused port; the listener is stopped at
        /// once so the caller can use that number.
        /// </summary>
        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
