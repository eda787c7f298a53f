/*
 * Checks feed reads end to end: each test writes an NHL tab as CSV into its own temporary folder,
 * which the Google Sheets stub serves through GOOGLE_SHEETS_DIR, then starts a saved instance and
 * triggers Read Now. Assertions look at the status box, the Sports heartbeat row, the error log
 * and the league, team and score rows. Each read is awaited with Pump until the status stops
 * ending in Reading Feed, so its rows are in place before they are checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;
using static dummyReader.Tests.Ui;

namespace dummyReader.Tests
{
    public class DatafeedTests
    {
        /// <summary>
        /// A new GUID per test instance gives every test its own sheet folder.
        /// </summary>
        private readonly string sheets = Path.Combine(Path.GetTempPath(), "dummyReader-sheets-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Dates go into the sheet as day, month, four-digit year, without leading zeros.
        /// </summary>
        private static readonly string Today = DateTime.Today.ToString("d/M/yyyy"), Yesterday = DateTime.Today.AddDays(-1).ToString("d/M/yyyy");

        public DatafeedTests()
        {
            ResetDatabase();
            Directory.CreateDirectory(Path.Combine(sheets, "book1"));
            Environment.SetEnvironmentVariable("GOOGLE_SHEETS_DIR", sheets);
            // Tab !Notes sorts before NHL in ordinal order ('!' comes before 'N'), so it is
            // book1's first tab; its game sits on row 3 with today's date, yet the team list
            // checked below never contains AAA or BBB.
            File.WriteAllText(Path.Combine(sheets, "book1", "!Notes.csv"), "\n\nAAA,1,BBB,2,Final,," + Today + ",18:00\n");
        }

        private void League(params string[] games)
        {
            // Row 1 holds the league code and row 2 the headers, so games start on row 3; each
            // call rewrites the whole tab.
            File.WriteAllLines(Path.Combine(sheets, "book1", "NHL.csv"), new[] { "NHL", "Visitor,VS,Home,HS,State,Status,Date,Time" }.Concat(games));
        }

        /// <summary>Plays the feed when paused, clicks Read Now and waits for the read to finish.</summary>
        private static string ReadNow(FormMain form)
        {
            if (!Field<Timer>(form, "timerDatafeed").Enabled)
                Field<Button>(form, "radButtonPlayPause").PerformClick();
            Field<Button>(form, "radButtonReadNow").PerformClick();
            TextBox status = Field<TextBox>(form, "textBoxStatus");
            // Waits until the status no longer ends in Reading Feed; callers then expect it to end
            // in the read's outcome.
            Pump(() => !status.Text.EndsWith("Reading Feed"));
            return status.Text;
        }

        [Fact]
        public void ReadNowCreatesTodaysAndYesterdaysGamesThenUpdatesChangedScores()
        {
            // Of these four games only yesterday's and today's are expected to be stored; the one
            // from an old date and the one with no visitor code are skipped, leaving two score
            // rows.
            League("BOS,2,TOR,3,Final,," + Yesterday + ",19:00", "MTL,1,OTT,0,2nd,12:00," + Today + ",19:30",
                "NYR,4,NJD,1,Final,,1/1/2020,19:00", ",1,CHI,2,Final,," + Today + ",20:00");
            Instance saved = Saved("Alpha", Password, "book1");
            // Hub West is the third content group the load check lists, and the test expects hub
            // ID 2 for it on the league row.
            saved.contentGroup = "Hub West";
            // With on-air times enabled, the 19:30 game gets onairstart 18:30 today and expires at
            // 06:00 tomorrow, as asserted below.
            saved.airsAtEnabled = true;
            Run(() =>
            {
                Start(saved);
                FormMain form = Forms.Single();
                Assert.EndsWith("Feed read successfully.", ReadNow(form));
                Assert.Equal("Feed read successfully.", Sql("SELECT message FROM agent_status WHERE module='Sports'"));
                Assert.Equal("NHL 2", Sql("SELECT CONCAT(datafeedChar, ' ', hubID) FROM league"));
                Assert.Equal("BOS MTL OTT TOR", Sql("SELECT GROUP_CONCAT(code ORDER BY code SEPARATOR ' ') FROM team"));
                Assert.Equal(2L, Sql("SELECT COUNT(*) FROM score"));
                string today = DateTime.Today.ToString("yyyy-MM-dd"), tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
                Assert.Equal("1 0 2nd 12:00 " + today + " 18:30:00 " + tomorrow + " 06:00:00",
                    Sql("SELECT CONCAT_WS(' ', vscore, hscore, gamestate, status, onairstart, expires) FROM score S JOIN team V ON S.vteamID=V.ID WHERE V.code='MTL'"));

                // Only MTL's game changes; the count staying at 2 shows that its row, ID 2 as the
                // second one inserted, is updated in place rather than duplicated.
                League("BOS,2,TOR,3,Final,," + Yesterday + ",19:00", "MTL,2,OTT,0,3rd,05:00," + Today + ",19:30");
                Assert.EndsWith("Feed read successfully.", ReadNow(form));
                Assert.Equal(2L, Sql("SELECT COUNT(*) FROM score"));
                Assert.Equal("2 3rd 05:00", Sql("SELECT CONCAT_WS(' ', vscore, gamestate, status) FROM score WHERE ID=2"));

                // With the on-air box cleared, the new CAR game (score ID 3) gets no onairstart;
                // earlier games stay in the table although the tab no longer lists them.
                Field<CheckBox>(form, "checkBoxOnAir").Checked = false;
                League("CAR,0,FLA,0,Pre,," + Today + ",21:00");
                ReadNow(form);
                Assert.Equal(DBNull.Value, Sql("SELECT onairstart FROM score WHERE ID=3"));
            });
        }

        [Fact]
        public void AnUnknownSheetIDOrAnUnreachableDatabaseIsLoggedAndShown()
        {
            League("BOS,2,TOR,3,Final,," + Today + ",19:00");
            Run(() =>
            {
                // The unknown spreadsheet comes first; the single stored score shows its failure
                // does not stop book1 being read.
                Start(Saved("Alpha", Password, "nosuchbook", "book1"));
                FormMain form = Forms.Single();
                Assert.Contains("nosuchbook", ReadNow(form));
                Assert.Equal(1L, Sql("SELECT COUNT(*) FROM score"));
                string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName), DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                // Today's log file is found the same way ErrorLog builds its path, and the line
                // starts with the instance name.
                Assert.Contains("Alpha: Requested entity was not found: spreadsheet nosuchbook", File.ReadAllText(log));

                // The database turns the read away after the connection check let it through.
                typeof(FormMain).GetField("MySQLPassword", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, "wrong");
                // Setting the private field bypasses the password box, so the read itself meets
                // the refused login and reports it in both the status and the heartbeat.
                Assert.EndsWith("Could not connect to database.", ReadNow(form));
                Assert.Equal("Could not connect to database.", Sql("SELECT message FROM agent_status WHERE module='Sports'"));
            });
        }

        [Fact]
        public void TestingTheConnectionDuringAReadNeitherStartsASecondReadNorStopsTheFeed()
        {
            League("MTL,1,OTT,0,2nd,12:00," + Today + ",19:30");
            Run(() =>
            {
                Start(Saved("Alpha", Password, "book1"));
                FormMain form = Forms.Single();
                // Answers the Test button's dialogs; their texts are not checked here.
                Answer("OK");
                // Starts the feed so the timer is running before the held read begins.
                Field<Button>(form, "radButtonPlayPause").PerformClick();
                Button readNow = Field<Button>(form, "radButtonReadNow"), test = Field<Button>(form, "radButtonTestDBConnect");
                TextBox password = Field<TextBox>(form, "textBoxMysqlPassword"), status = Field<TextBox>(form, "textBoxStatus");
                // Locking the scores holds the read until the lock's connection closes.
                using (MySqlConnection lockScores = new MySqlConnection(ConnectionString + ";pooling=false"))
                {
                    // pooling=false makes leaving the using block close the server session, which
                    // is what releases the table lock; a pooled connection would stay open in the
                    // pool.
                    lockScores.Open();
                    new MySqlCommand("LOCK TABLES score WRITE", lockScores).ExecuteNonQuery();
                    // This read blocks on the locked score table, so the clicks that follow happen
                    // while it is still running.
                    readNow.PerformClick();
                    Page(form, "radPageSetup");
                    test.PerformClick();
                    // During the read both Read Now and the timer are off, and a successful test
                    // must not turn either back on.
                    Assert.False(readNow.Enabled || Field<Timer>(form, "timerDatafeed").Enabled);
                    password.Text = "wrong";
                    // A failing test during the read must not stop the feed; ending the using
                    // block then lets the held read finish.
                    test.PerformClick();
                }
                Pump(() => !status.Text.EndsWith("Reading Feed"));

                // The read ended with the database unreachable; once it is back, the timer reads again.
                League("MTL,2,OTT,0,3rd,05:00," + Today + ",19:30");
                password.Text = Password;
                test.PerformClick();
                // Read Now is not clicked again, so the score reaching 2 can only come from a
                // timer read after the successful test.
                Pump(() => "2".Equals(Sql("SELECT vscore FROM score")));
            });
        }
    }
}
