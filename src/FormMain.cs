/*
 * Runs one reader instance as a window. It pulls score rows from the Google Sheets listed in its
 * grid and writes them into MySQL league, team and score tables on a countdown timer. Settings
 * copies a saved Instance into the fields before the form loads. Load pushes those fields into the
 * controls and tests the connection in the background, and ToggleDBStatus and ToggleEnabledStatus
 * then decide whether the timer and Read Now are usable. When a tick brings clockSeconds to zero,
 * the UI thread snapshots the grid's sheet IDs and the selected hub, bgWorkerDatafeed runs
 * ReadFeed inside a transaction on its own connection, and the completion handler reports through
 * agentStatus and restarts the countdown. The UI thread and the worker use separate connection and
 * command pairs, pass results through errMsg, and share the on-air and expiry settings through
 * locked properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using MySql.Data.MySqlClient;

using dummyReader.Properties;

namespace dummyReader
{
    public partial class FormMain : Form
    {
        /* Local Variables */
        private bool ignoreEvents = false;
        /// <summary>
        /// Whether the datafeed runs on its timer. ToggleEnabledStatus flips it, and it is saved
        /// with the instance.
        /// </summary>
        private bool enabled;
        /// <summary>
        /// Guards the on-air and expiry fields, which UI handlers write and the datafeed worker
        /// reads while building new scores.
        /// </summary>
        private readonly object locker = new object();
        public FormMain()
        {
            InitializeComponent();
        }
        #region Load/Shutdown Routines
        /// <summary>
        /// Load only copies fields into controls, so Settings must have filled the fields first.
        /// Load also creates the command objects that DBInit and DBInitGUI later configure, so
        /// neither may run before Load.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            this.originalInstanceName = this.Text;

            // Initialize these variables BEFORE the user is able to change them.
            ignoreEvents = true;
            // The countdown starts at the full interval; e.g. the default 15 minutes gives 900
            // seconds, shown as 15:00.
            clockSeconds = clockInterval * 60;
            numericUpDownDatafeedInterval.Value = clockInterval;
            ignoreEvents = false;

            // These connections have no connection string yet. The commands are kept for the life
            // of the form and rewired to a fresh connection each time DBInit or DBInitGUI runs.
            dbConn = new MySqlConnection();
            dbCommand = new MySqlCommand();
            dbConnGUI = new MySqlConnection();
            dbCommandGUI = new MySqlCommand();

            // Display instance settings in the GUI
            textBoxMysqlServer.Text = MySQLServer;
            textBoxMysqlDatabase.Text = DatabaseName;
            textBoxMysqlUserid.Text = MySQLUserid;
            textBoxMysqlPassword.Text = MySQLPassword;
            textBoxFlowURL.Text = flowURL;

            // Setting these controls raises their change events. With ignoreEvents on, those
            // handlers skip writing back to the fields.
            ignoreEvents = true;
            dateTimePickerOnAir.Value = airsAt;
            dateTimePickerExpiry.Value = expiry;
            checkBoxOnAir.Checked = airsAtEnabled;
            dateTimePickerOnAir.Enabled = airsAtEnabled;
            ignoreEvents = false;

            // Add the sheet IDs to the GridView
            foreach (string sheetID in sheetIDs)
            {
                // Each saved ID becomes a new last row, with the ID written into its first cell.
                radGridSheets.Rows.AddNew();
                radGridSheets.Rows[radGridSheets.Rows.Count - 1].Cells[0].Value = sheetID;
            }
            
            // Opens the GUI connection off the UI thread. bgWorkerLoading_RunWorkerCompleted then
            // judges the database status from the connection state.
            bgWorkerLoading.RunWorkerAsync();
        }
            
        // FormClosed Event
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // agentStatus only has connection details after ToggleDBStatus(true), so the closing
            // heartbeat is sent only when the database was reached.
            if (dbOK)
            {
                agentStatus.HeartBeat(false, "Application Closed", 0);
            }

            // Get a list of Sheet IDs before we close. A new list, as a running read may still be
            // enumerating the old one.
            sheetIDs = new List<string>();
            for (int j = 0; j < radGridSheets.Rows.Count; j++)
            {
                sheetIDs.Add(radGridSheets.Rows[j].Cells[0].Value as string);
            }

            // Save all instances to application settings
            if (Globals.exit)
            {
                /* Create a new instance object and set all locally defined  variables */
                Instance newInstance = new Instance();
                // When the whole application exits, the form's state is kept as a new Instance in
                // Globals.instances. When only this window closes, FormClosing has already
                // confirmed deletion and nothing is added, so the instance is dropped.
                newInstance.name = instanceName;
                newInstance.MySQLServer = MySQLServer;
                newInstance.MySQLUserid = MySQLUserid;
                newInstance.MySQLPassword = MySQLPassword;
                newInstance.MysQLPort = MySQLPort;
                newInstance.DatabaseName = DatabaseName;
                newInstance.clockInterval = clockInterval;
                newInstance.enabled = enabled;
                newInstance.airsAt = airsAt;
                newInstance.expiry = expiry;
                newInstance.sheetIDs = sheetIDs;
                newInstance.airsAtEnabled = airsAtEnabled;
                newInstance.flowURL = flowURL;
                newInstance.contentGroup = contentGroup;
                Globals.instances.Add(newInstance);
            }
        }
        /// <summary>
        /// Builds the same snapshot as FormClosed without saving it. sheetIDs is handed over as the
        /// list object itself, so a later timer tick that clears and refills the list also changes
        /// what this Instance holds.
        /// </summary>
        public Instance GetInstance()
        {
            return new Instance
            {
                name = instanceName,
                MySQLServer = MySQLServer, 
                MySQLUserid = MySQLUserid, 
                MySQLPassword = MySQLPassword, 
                MysQLPort = MySQLPort,
                DatabaseName = DatabaseName,
                clockInterval = clockInterval,
                enabled = enabled,
                airsAt = airsAt,
                expiry = expiry,
                sheetIDs = sheetIDs,
                airsAtEnabled = airsAtEnabled,
                flowURL = flowURL,
                contentGroup = contentGroup,
            };

        }
        /// <summary>
        /// Copies a saved Instance into the fields. Call it before the form loads, because only
        /// Load pushes these fields into the controls. The instance setter also sets the window
        /// title and the name box.
        /// </summary>
        public void Settings(Instance instance)
        {
            this.instance = instance.name;

            MySQLServer = instance.MySQLServer;
            MySQLUserid = instance.MySQLUserid;
            MySQLPassword = instance.MySQLPassword;
            MySQLPort = instance.MysQLPort;
            DatabaseName = instance.DatabaseName;
            clockInterval = instance.clockInterval;
            enabled = instance.enabled;
            airsAt = instance.airsAt;
            expiry = instance.expiry;
            sheetIDs = instance.sheetIDs;
            airsAtEnabled = instance.airsAtEnabled;
            flowURL = instance.flowURL;
            contentGroup = instance.contentGroup;
        }
        public string instance
        {
            // Assigning textBoxInstance.Text raises textBoxInstance_TextChanged, which writes the
            // same value to Text and instanceName again.
            set { this.Text = textBoxInstance.Text = instanceName = value; }
        }
        /// <summary>
        /// Only the time of day of these two values is used when a score is created. Their date
        /// part has no effect.
        /// </summary>
        private DateTime _airsAt = new DateTime(2012, 1, 1, 12, 0, 0);
        private DateTime _expiry = new DateTime(2012, 1, 1, 12, 0, 0);
        private DateTime airsAt
        {
            get { lock (locker) { return _airsAt; } }
            set { lock (locker) { _airsAt = value; } }
        }
        private DateTime expiry
        {
            get { lock (locker) { return _expiry; } }
            set { lock (locker) { _expiry = value; } }
        }
        private bool _airsAtEnabled = false;
        /// <summary>
        /// Decides whether newly created scores get an on-air start time or a null one.
        /// </summary>
        private bool airsAtEnabled
        {
            get { lock (locker) { return _airsAtEnabled; } }
            set { lock (locker) { _airsAtEnabled = value; } }
        }

        /// <summary>
        /// Sheet IDs to read. Each timer tick refills this list from the grid before the worker
        /// starts, and ReadFeed enumerates it on the worker thread.
        /// </summary>
        List<string> sheetIDs = new List<string>();
        #endregion

        #region MySQL

        /// <summary>
        /// Set only by ToggleDBStatus. It gates heartbeats, the timer and the Read Now button.
        /// </summary>
        private bool dbOK = false;
        /// <summary>
        /// dbConn and dbCommand belong to the datafeed worker, and the GUI pair is used on the UI
        /// thread, so the two threads never share a connection or command.
        /// </summary>
        private MySqlConnection dbConn;
        private MySqlConnection dbConnGUI;
        private MySqlCommand dbCommand;
        private MySqlCommand dbCommandGUI;
        /// <summary>
        /// Source ID stamped on every league, team and score the datafeed inserts. ToggleDBStatus
        /// sets it, and it falls back to 0 when the lookup fails.
        /// </summary>
        private int dataSourceID;

        /// <summary>
        /// Builds a fresh connection from the current fields on every read, so an edited server,
        /// user or password takes effect on the next run. The timeouts are 30 seconds to connect
        /// and 60 seconds per command. Requires dbCommand to exist, which Load ensures.
        /// </summary>
        private void DBInit()
        {
            string connectionString = string.Format("data source={0};user id={1};password={2};database={3};port={4};Connect Timeout=30;Default Command Timeout=60",
                this.MySQLServer, this.MySQLUserid, this.MySQLPassword, this.DatabaseName, this.MySQLPort);
            dbConn = new MySqlConnection(connectionString);
            dbCommand.CommandType = CommandType.Text;
            dbCommand.Connection = dbConn;
        }
        /// <summary>
        /// Returns true when the connection ends up open. An open failure is logged with the
        /// instance name and reported as false rather than thrown.
        /// </summary>
        private bool DBConnect()
        {
            try
            {
                if (dbConn.State != ConnectionState.Open) // Only (re)open the connection if it is not already open.
                {
                    dbConn.Open();
                }
            }
            catch (Exception e)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, string.Format("{0}: Error connecting to the database: {1}", instanceName, e.Message));
                return false;
            }

            return true;
        }
        /// <summary>
        /// A failure on close is logged and returned as false. The calls in this form discard the
        /// result.
        /// </summary>
        public bool DBDisconnect()
        {
            try
            {
                dbConn.Close();
            }
            catch (Exception e)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, string.Format("{0}: Error disconnecting to the database: {1}", instanceName, e.Message));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as DBInit, but for the UI-thread pair used by the connection test, the source ID
        /// lookup and the content group list.
        /// </summary>
        private void DBInitGUI()
        {
            string connectionString = string.Format("data source={0};user id={1};password={2};database={3};port={4};Connect Timeout=30;Default Command Timeout=60",
                this.MySQLServer, this.MySQLUserid, this.MySQLPassword, this.DatabaseName, this.MySQLPort);
            dbConnGUI = new MySqlConnection(connectionString);
            dbCommandGUI.CommandType = CommandType.Text;
            dbCommandGUI.Connection = dbConnGUI;
        }
        /// <summary>
        /// Leaves an already open GUI connection as it is. A failed open is logged and returned as
        /// false.
        /// </summary>
        private bool DBConnectGUI()
        {
            try
            {
                if (dbConnGUI.State != ConnectionState.Open) // Only (re)open the connection if it is not already open.
                {
                    dbConnGUI.Open();
                }
            }
            catch (Exception e)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, string.Format("{0}: Error connecting to the database: {1}", instanceName, e.Message));
                return false;
            }

            return true;
        }
        public bool DBDisconnectGUI()
        {
            try
            {
                dbConnGUI.Close();
            }
            catch (Exception e)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, string.Format("{0}: Error disconnecting to the database: {1}", instanceName, e.Message));
                return false;
            }

            return true;
        }

        #endregion
        #region GUI
        /// <summary>
        /// Minutes between reads. Each restart of the countdown begins at clockInterval * 60
        /// seconds.
        /// </summary>
        private int clockInterval = 15;
        /// <summary>
        /// The 300 here is replaced in Load from clockInterval before the user sees it.
        /// </summary>
        private int _clockSeconds = 300;
        /// <summary>
        /// Every write also updates textBoxClock, and every write comes from UI-thread code: Load,
        /// the timer tick, Read Now, the interval box and the worker's completion handler.
        /// </summary>
        private int clockSeconds
        {
            get
            {
                return _clockSeconds;
            }
            set
            {
                _clockSeconds = value;
                // Shows minutes and two-digit seconds; e.g. 75 gives 1:15 and 300 gives 5:00.
                textBoxClock.Text = string.Format("{0}:{1:00}", _clockSeconds / 60, _clockSeconds % 60);
            }
        }
        #endregion

        #region GUI Thread
        /// <summary>
        /// Records the new enabled state and swaps the play button's image. When the database is
        /// known good, it also reports Active or Inactive in a heartbeat carrying the interval.
        /// </summary>
        private void ToggleEnabledStatus(bool ok)
        {
            enabled = ok;

            // Set image for the toggling play button
            if (ok)
            {
                radButtonPlayPause.ImageIndex = 3;

                if (dbOK)
                {
                    agentStatus.HeartBeat(true, "Datafeed Active", this.clockInterval);
                }
            }
            else
            {
                radButtonPlayPause.ImageIndex = 0;

                if (dbOK)
                {
                    agentStatus.HeartBeat(true, "Datafeed Inactive", this.clockInterval);
                }
            }

            // The timer and Read Now are usable only when the database is reachable, the feed is
            // enabled and no read is running; a running read's completion restarts them.
            timerDatafeed.Enabled = radButtonReadNow.Enabled = (dbOK & enabled & !bgWorkerDatafeed.IsBusy);
        }
        
        /// <summary>
        /// The default construction carries no connection details. ToggleDBStatus(true) replaces it
        /// with one aimed at the instance's database, and ToggleDBStatus(false) resets it.
        /// </summary>
        private ReaderUtils.AgentStatus agentStatus = new ReaderUtils.AgentStatus();
        private string instanceName = string.Empty;
        /// <summary>
        /// Holds the window title as it was when the form loaded.
        /// </summary>
        private string originalInstanceName = string.Empty;
        /// <summary>
        /// When ok is true, this must run on the UI thread with dbConnGUI open, because it queries
        /// the source ID and the hub list through the GUI pair. Both callers close the connection
        /// only after it returns.
        /// </summary>
        private void ToggleDBStatus(bool ok)
        {
            dbOK = ok; // dbOK holds the connection status.
            if (ok)
            {
                int port;
                // A port that is not a number falls back to 3306, the MySQL default. This applies
                // only to the status agent; the connection strings use the text unchanged.
                if (!int.TryParse(MySQLPort, out port))
                    port = 3306;
                agentStatus = new ReaderUtils.AgentStatus(MySQLServer, port, DatabaseName, MySQLUserid, MySQLPassword);
                agentStatus.ModuleName = "Sports";

                pictureBoxDBStatus.Image = imageListStatus.Images[0];

                if (enabled)
                {
                    agentStatus.HeartBeat(true, "Datafeed Active", this.clockInterval);
                }
                else
                {
                    agentStatus.HeartBeat(true, "Datafeed Inactive", this.clockInterval);
                }

                // Get/Create DataSourceID. It is looked up in a local, so a running read never sees
                // a passing 0.
                int sourceID = 0;
                try
                {
                    ReaderUtils.SourceTracking sourceTracking = new ReaderUtils.SourceTracking(dbConnGUI, string.Empty);
                    // If the lookup throws, dataSourceID becomes 0 and every league, team and score
                    // written by the datafeed carries source 0.
                    sourceID = sourceTracking.GetSourceId("Google Sheets", "Google", ReaderUtils.SourceTracking.SourceType.OTHER, "http://google.com", null);
                }
                catch (Exception ex)
                {
                    BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, string.Format("{0}: {1}", instanceName, ex.Message));
                }
                dataSourceID = sourceID;
                
                // Update combo box
                comboBoxContentGroup.Items.Clear();
                // The list is rebuilt on every successful check. Global comes first and maps to a
                // null hub, then each sr_users_hub row adds its name and ID.
                contentGroups.Clear();

                comboBoxContentGroup.Items.Add("Global");
                contentGroups.Add("Global", null);

                dbCommandGUI.CommandText = "SELECT ID, hub_name FROM sr_users_hub";
                MySqlDataReader myReader = dbCommandGUI.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        string name = myReader.GetString(1);
                        // A duplicate hub_name, or one named "Global", keeps the group listed
                        // first.
                        if (contentGroups.ContainsKey(name))
                            continue;
                        contentGroups.Add(name, myReader.GetInt32(0));
                        comboBoxContentGroup.Items.Add(name);
                    }
                }
                myReader.Close();
                // Setting Text selects a matching item, which raises SelectedIndexChanged and
                // writes contentGroup back. If the saved group is not in the list, nothing is
                // selected, so Global is chosen instead.
                comboBoxContentGroup.Text = contentGroup;
                if (comboBoxContentGroup.SelectedIndex < 0)
                {
                    comboBoxContentGroup.Text = "Global";
                }
            }
            else
            {
                agentStatus = new ReaderUtils.AgentStatus();
                pictureBoxDBStatus.Image = imageListStatus.Images[1];
            }

            comboBoxContentGroup.Enabled = dbOK;
            timerDatafeed.Enabled = radButtonReadNow.Enabled = (dbOK & enabled & !bgWorkerDatafeed.IsBusy);
        }
        #endregion
        /// <summary>
        /// Copies the connection boxes into the fields, then reconnects the GUI pair; the port
        /// field is not read from the form. ToggleDBStatus(true) runs before DBDisconnectGUI
        /// because it reads through the still-open connection.
        /// </summary>
        private void buttonTestDBConnect_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            this.MySQLServer = textBoxMysqlServer.Text;
            this.DatabaseName = textBoxMysqlDatabase.Text;
            this.MySQLUserid = textBoxMysqlUserid.Text;
            this.MySQLPassword = textBoxMysqlPassword.Text;

            DBInitGUI();
            if (!DBConnectGUI())
            {
                ToggleDBStatus(false);
                System.Windows.Forms.MessageBox.Show("Could not connect to database.");
            }
            else
            {
                ToggleDBStatus(true);
                System.Windows.Forms.MessageBox.Show("Successful connection to database.");
                DBDisconnectGUI();
            }

            this.Cursor = Cursors.Default;
        }
        #region Read Datafeed
        private void timerDatafeed_Tick(object sender, EventArgs e)
        {
            // The read fires once the countdown reaches 0. It may be below 0 when a read ended with
            // the feed disabled or the database unreachable, and the timer has been restarted since.
            clockSeconds--;
            if (clockSeconds <= 0)
            {
                // The timer and both buttons stay off until the worker's completion handler turns
                // them back on, so only one read runs at a time.
                timerDatafeed.Stop();
                radButtonPlayPause.Enabled = radButtonReadNow.Enabled = false;
                errMsg = "Reading Feed";
                textBoxStatus.Text = string.Format("{0}  {1}", DateTime.Now.ToLongTimeString(), errMsg);
                // Cleared here so the completion handler can treat any text left in errMsg as an
                // error from this run. This includes clearing the success text the previous run
                // left.
                errMsg = string.Empty;

                // The grid is snapshotted on the UI thread because the worker reads only sheetIDs
                // and never touches the grid.
                sheetIDs.Clear();
                for (int j = 0; j < radGridSheets.Rows.Count; j++)
                {
                    sheetIDs.Add(radGridSheets.Rows[j].Cells[0].Value as string);
                }

                // Get Content Group ID
                contentGroups.TryGetValue(contentGroup, out hubID);
                // hubID is set here on the UI thread. A content group name absent from
                // contentGroups leaves hubID null, which is treated the same as Global.
                bgWorkerDatafeed.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Result channel from the worker to its completion handler. It is empty on success;
        /// otherwise it holds the text of the last error stored during the run.
        /// </summary>
        private string errMsg = string.Empty;
        private void backgroundWorkerDatafeed_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // DoWork and ReadFeed store their errors in errMsg, so an empty errMsg means success.
            if (errMsg.Length == 0)
            {
                errMsg = "Feed read successfully.";
                agentStatus.HeartBeat(true, errMsg, this.clockInterval);
            }
            else
            {
                agentStatus.HeartBeat(false, errMsg, this.clockInterval);
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, string.Format("{0}: {1}", instanceName, errMsg));
            }
            textBoxStatus.Text = string.Format("{0}  {1}", DateTime.Now.ToLongTimeString(), errMsg);

            // The countdown restarts only if the feed is still enabled and the database good.
            // Otherwise the timer stays stopped, and Play/Pause is re-enabled regardless.
            if (dbOK && enabled)
            {
                clockSeconds = clockInterval * 60;
                timerDatafeed.Start();
                radButtonReadNow.Enabled = true;
            }
            radButtonPlayPause.Enabled = true;
        }
        
        /// <summary>
        /// Hub of the selected content group, or null for Global. With null, queries match hubID IS
        /// NULL and new leagues are inserted without a hub.
        /// </summary>
        private int? hubID = null;
        /// <summary>
        /// One sheet row kept as raw text, columns A to H in field order. Scores, state and status
        /// are compared with the database and stored as these strings.
        /// </summary>
        class Score
        {
            public string vteam;
            public string vscore;
            public string hteam;
            public string hscore;
            public string gamestate;
            public string status;
            public string date;
            public string time;
        }
        /// <summary>
        /// Runs on the worker thread. ReadFeed catches its own errors for each sheet ID, so the
        /// transaction commits even when some sheets failed. Only an exception escaping ReadFeed or
        /// Commit skips the commit, and disposing the uncommitted transaction rolls it back.
        /// </summary>
        private void backgroundWorkerDatafeed_DoWork(object sender, DoWorkEventArgs e)
        {
            DBInit();
            if (!DBConnect())
            {
                // A connection failure skips the read entirely. The text in errMsg makes the
                // completion handler report and log it.
                errMsg = "Could not connect to database.";
                return;
            }

            try
            {
                using (MySqlTransaction dbTran = dbConn.BeginTransaction())
                {
                    ReadFeed();
                    dbTran.Commit();
                }
            }
            catch (Exception ex)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, string.Format("{0}: {1}", instanceName, ex.Message));
                errMsg = ex.Message;
            }

            DBDisconnect();
        }

        /// <summary>
        /// For each sheet ID, reads every tab whose title is a league code and keeps rows dated
        /// today or yesterday. It then either updates the matching score or creates it, together
        /// with any league and teams not yet in the database. All statements share dbCommand, so
        /// each step resets the command text and parameters before running.
        /// </summary>
        private void ReadFeed()
        {
            foreach (string sheetID in sheetIDs)
            {
                // A failure anywhere in one sheet ID is logged and stored in errMsg, and the loop
                // goes on to the next ID. Writes already made for that ID remain in the
                // transaction.
                try
                {
                    if (sheetID == null || sheetID.Length == 0)
                        continue;

                    Google.Apis.Sheets.v4.Data.Spreadsheet spreadsheet = null;
                    try
                    {
                        // A spreadsheet that cannot be fetched leaves spreadsheet null and is
                        // skipped, but its error still marks the run as failed.
                        spreadsheet = Globals.service.Spreadsheets.Get(sheetID).Execute();
                    }
                    catch(Exception ex)
                    {
                        BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, string.Format("{0}: {1}", instanceName, ex.Message));
                        errMsg = ex.Message;
                    }

                    if (spreadsheet == null)
                        continue;

                    foreach (Google.Apis.Sheets.v4.Data.Sheet sheet in spreadsheet.Sheets)
                    {
                        List<Score> scores = new List<Score>();

                        // Get what we need from spreadsheet
                        string league = sheet.Properties.Title;

                        // ignore if begins with ! (score sheet protection)
                        if (league.StartsWith("!"))
                            continue;
                        
                        // Reads columns A to H from the third row down; e.g. a tab titled Hockey
                        // gives the range Hockey!A3:H.
                        string range = league + "!A3:H";
                        IList<IList<Object>> data = Globals.service.Spreadsheets.Values.Get(sheetID, range).Execute().Values;
                        if (data != null && data.Count > 0)
                        {
                            foreach (var r in data)
                            {
                                // Each row must have exactly eight cells. The Sheets API leaves
                                // trailing empty cells out, so a row with an empty time column
                                // comes back shorter and is dropped here.
                                if (r.Count != 8)
                                    continue;

                                Score score = new Score();
                                score.vteam = r[0] as string;
                                // An empty visiting team, home team, game state, date or time
                                // drops the row. Scores and status may be empty.
                                if (score.vteam.Length == 0)
                                    continue;
                                score.vscore = r[1] as string;
                                score.hteam = r[2] as string;
                                if (score.hteam.Length == 0)
                                    continue;
                                score.hscore = r[3] as string;
                                score.gamestate = r[4] as string;
                                if (score.gamestate.Length == 0)
                                    continue;
                                score.status = r[5] as string;
                                score.date = r[6] as string;
                                if (score.date.Length == 0)
                                    continue;
                                score.time = r[7] as string;
                                if (score.time.Length == 0)
                                    continue;
                                
                                scores.Add(score);
                            }
                        }

                        // Parse date/time
                        foreach (Score score in scores)
                        {
                            // Get Date
                            DateTime gameDateTime = DateTime.Now;
                            // Time is hours:minutes, e.g. 19:30 gives h 19 and m 30. The date is
                            // three slash-separated numbers read as day, month, year. If either
                            // part fails to parse, gameDateTime stays at the current moment and so
                            // passes the today filter.
                            string[] strArray = score.time.Split(':');
                            int h = 0;
                            int m = 0;
                            if (strArray.Length == 2 && Int32.TryParse(strArray[0], out h) && Int32.TryParse(strArray[1], out m))
                            {
                                strArray = score.date.Split('/');
                                int d = 0;
                                int mo = 0;
                                int y = 0;
                                if (strArray.Length == 3 && Int32.TryParse(strArray[0], out d) && Int32.TryParse(strArray[1], out mo) && Int32.TryParse(strArray[2], out y))
                                {
                                    // A day or month out of range makes this constructor throw.
                                    // The outer catch then ends the rest of this sheet ID.
                                    gameDateTime = new DateTime(y, mo, d, h, m, 0);
                                }
                            }

                            // Ignore if not today or yesterday
                            if (gameDateTime.Date != DateTime.Now.Date && gameDateTime.Date != DateTime.Now.AddDays(-1).Date)
                                continue;

                            // Get rest of score object, try and find league/teams
                            Score scoreCurrent = new Score();
                            // A game is matched by league code, start time, both team codes and
                            // the hub. The hub condition is appended below, because Global needs
                            // IS NULL rather than a parameter.
                            dbCommand.CommandText = "SELECT S.id, S.gamestate, S.status, S.vscore, S.hscore FROM score S JOIN league L ON S.leagueID = L.ID JOIN team V ON S.vteamID = V.id JOIN team H ON S.hteamID = H.ID WHERE L.datafeedChar=@league AND S.gamestart=@gamestart AND V.datafeedChar=@vteam AND H.datafeedChar=@hteam";
                            dbCommand.Parameters.Clear();
                            dbCommand.Parameters.AddWithValue("@league", league);
                            // Start times are compared as text in yyyy-MM-dd HH:mm:ss form. The
                            // seconds are always 00, because sheet times carry none.
                            dbCommand.Parameters.AddWithValue("@gamestart", gameDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                            dbCommand.Parameters.AddWithValue("@vteam", score.vteam);
                            dbCommand.Parameters.AddWithValue("@hteam", score.hteam);
                            if (hubID.HasValue)
                            {
                                dbCommand.CommandText += string.Format(" AND L.hubID={0}", hubID);
                            }
                            else
                            {
                                dbCommand.CommandText += " AND L.hubID IS NULL";
                            }

                            MySqlDataReader myReader = dbCommand.ExecuteReader();
                            if (myReader.HasRows)
                            {
                                // Only the first matching row is used.
                                myReader.Read();
                                int ID = myReader.GetInt32(0);

                                // Update the score if needed
                                scoreCurrent.gamestate = myReader.GetString(1);
                                scoreCurrent.status = myReader.GetString(2);
                                scoreCurrent.vscore = myReader.GetString(3);
                                scoreCurrent.hscore = myReader.GetString(4);

                                myReader.Close();

                                // Writes only when one of the four fields differs, so a sheet that
                                // has not changed causes no updates.
                                if (score.gamestate != scoreCurrent.gamestate || score.status != scoreCurrent.status || score.vscore != scoreCurrent.vscore || score.hscore != scoreCurrent.hscore)
                                {
                                    dbCommand.CommandText = "UPDATE score SET hscore=@hscore, vscore=@vscore, gameState=@gamestate, status=@status WHERE ID=@ID";
                                    dbCommand.Parameters.Clear();
                                    dbCommand.Parameters.AddWithValue("@hscore", score.hscore);
                                    dbCommand.Parameters.AddWithValue("@vscore", score.vscore);
                                    dbCommand.Parameters.AddWithValue("@gamestate", score.gamestate);
                                    dbCommand.Parameters.AddWithValue("@status", score.status);
                                    dbCommand.Parameters.AddWithValue("@ID", ID);
                                    dbCommand.ExecuteNonQuery();
                                }
                            }
                            else // Create the score
                            {
                                myReader.Close();
                                
                                // onAir is the game's day at the airsAt time of day. exp is the
                                // day after the game at the expiry time of day; e.g. a game at
                                // 19:30 with an expiry of 12:00 expires at 12:00 the next day.
                                DateTime onAir = new DateTime(gameDateTime.Year, gameDateTime.Month, gameDateTime.Day, airsAt.Hour, airsAt.Minute, airsAt.Second);
                                DateTime exp = new DateTime(gameDateTime.Year, gameDateTime.Month, gameDateTime.Day, expiry.Hour, expiry.Minute, expiry.Second).AddDays(1);
                                /* Note: Assumes all games will end today.  Expiration is day after last game. */

                                // Get League
                                dbCommand.CommandText = "SELECT ID FROM league WHERE datafeedChar=@league";
                                dbCommand.Parameters.Clear();
                                dbCommand.Parameters.AddWithValue("@league", league);
                                // Leagues are looked up within the hub, so the same code under two
                                // hubs gives two league rows.
                                if (hubID.HasValue)
                                {
                                    dbCommand.CommandText += string.Format(" AND hubID={0}", hubID);
                                }
                                else
                                {
                                    dbCommand.CommandText += " AND hubID IS NULL";
                                }

                                myReader = dbCommand.ExecuteReader();
                                int leagueID;
                                if (myReader.HasRows)
                                {
                                    myReader.Read();
                                    leagueID = myReader.GetInt32(0);
                                    myReader.Close();
                                }
                                else
                                {
                                    myReader.Close();

                                    if (!hubID.HasValue)
                                    {
                                        // A new league takes the tab title as its code, name and
                                        // datafeedChar. LastInsertedId then gives the new row's
                                        // ID.
                                        dbCommand.CommandText = string.Format("INSERT INTO league (code, name, datafeedChar, sourceID) VALUES (@league, @league, @league, {0})", dataSourceID);
                                    }
                                    else
                                    {
                                        dbCommand.CommandText = string.Format("INSERT INTO league (code, name, datafeedChar, sourceID, hubID) VALUES (@league, @league, @league, {0}, {1})", dataSourceID, hubID);
                                    }

                                    dbCommand.ExecuteNonQuery();
                                    leagueID = (int)dbCommand.LastInsertedId;
                                }

                                // Get/Create VTeam ID
                                dbCommand.CommandText = string.Format("SELECT ID FROM team WHERE datafeedChar=@team AND leagueID={0}", leagueID);
                                // Teams are looked up within the league, so the same code in two
                                // leagues gives two team rows. A new team uses its code as code,
                                // location and datafeedChar, with an empty name.
                                dbCommand.Parameters.Clear();
                                dbCommand.Parameters.AddWithValue("@team", score.vteam);
                                myReader = dbCommand.ExecuteReader();
                                int vTeamID;
                                if (myReader.HasRows)
                                {
                                    myReader.Read();
                                    vTeamID = myReader.GetInt32(0);
                                    myReader.Close();
                                }
                                else
                                {
                                    myReader.Close();

                                    dbCommand.CommandText = string.Format("INSERT INTO team (code, name, location, datafeedChar, leagueID, sourceID) VALUES (@team, '', @team, @team, {0}, {1})", leagueID, dataSourceID);
                                    dbCommand.ExecuteNonQuery();
                                    vTeamID = (int)dbCommand.LastInsertedId;
                                }
                                
                                // Get/Create HTeam ID
                                dbCommand.CommandText = string.Format("SELECT ID FROM team WHERE datafeedChar=@team AND leagueID={0}", leagueID);
                                dbCommand.Parameters.Clear();
                                dbCommand.Parameters.AddWithValue("@team", score.hteam);
                                myReader = dbCommand.ExecuteReader();
                                int hTeamID;
                                if (myReader.HasRows)
                                {
                                    myReader.Read();
                                    hTeamID = myReader.GetInt32(0);
                                    myReader.Close();
                                }
                                else
                                {
                                    myReader.Close();

                                    dbCommand.CommandText = string.Format("INSERT INTO team (code, name, location, datafeedChar, leagueID, sourceID) VALUES (@team, '', @team, @team, {0}, {1})", leagueID, dataSourceID);
                                    dbCommand.ExecuteNonQuery();
                                    hTeamID = (int)dbCommand.LastInsertedId;
                                }

                                // Finally, create the score
                                dbCommand.CommandText = "INSERT INTO score (leagueID, hteamID, vteamID, hscore, vscore, gamestate, status, gamestart, expires, onairstart, sourceID, output, datafeedChar) VALUES (@leagueID, @hteamID, @vteamID, @hscore, @vscore, @gamestate, @status, @gamestart, @expires, @onairstart, @sourceID, 1, 'google sheet')";
                                // New scores are stored with output 1 and the fixed datafeedChar
                                // 'google sheet'. onairstart is null unless the on-air option is
                                // on.
                                dbCommand.Parameters.Clear();
                                dbCommand.Parameters.AddWithValue("@leagueID", leagueID);
                                dbCommand.Parameters.AddWithValue("@hteamID", hTeamID);
                                dbCommand.Parameters.AddWithValue("@vteamID", vTeamID);
                                dbCommand.Parameters.AddWithValue("@hscore", score.hscore);
                                dbCommand.Parameters.AddWithValue("@vscore", score.vscore);
                                dbCommand.Parameters.AddWithValue("@gamestate", score.gamestate);
                                dbCommand.Parameters.AddWithValue("@status", score.status);
                                dbCommand.Parameters.AddWithValue("@gamestart", gameDateTime);
                                dbCommand.Parameters.AddWithValue("@expires", exp);
                                if (airsAtEnabled)
                                {
                                    dbCommand.Parameters.AddWithValue("@onairstart", onAir);
                                }
                                else
                                {
                                    dbCommand.Parameters.AddWithValue("@onairstart", null);
                                }
                                dbCommand.Parameters.AddWithValue("@sourceID", dataSourceID);
                                dbCommand.ExecuteNonQuery();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, string.Format("{0}: {1}", instanceName, ex.Message));
                    errMsg = ex.Message;
                }
            }
        }

        #endregion

        #region GUI Events
        private void buttonReadNow_Click(object sender, EventArgs e)
        {
            // Setting the countdown to 1 lets the tick's decrement reach 0, so the read starts at
            // once through the same path as a timed read.
            clockSeconds = 1;
            timerDatafeed_Tick(null, null);
        }

        /// <summary>
        /// Runs on a worker thread. A failed open is only logged here; the completion handler sees
        /// it as a connection that is not open.
        /// </summary>
        private void bgWorkerLoading_DoWork(object sender, DoWorkEventArgs e)
        {
            DBInitGUI();
            DBConnectGUI();
        }
        /// <summary>
        /// ToggleDBStatus needs the connection open, so it runs before the disconnect.
        /// ToggleEnabledStatus then reapplies the saved enabled state, which also sends the
        /// matching heartbeat and sets the timer.
        /// </summary>
        private void bgWorkerLoading_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (dbConnGUI.State == ConnectionState.Open)
            {
                ToggleDBStatus(true);
                DBDisconnectGUI();
            }
            else
            {
                ToggleDBStatus(false);
            }

            ToggleEnabledStatus(enabled);
        }
        /// <summary>
        /// Changes the interval and restarts the countdown from it; e.g. 5 minutes gives 300
        /// seconds. Skipped while Load sets the control.
        /// </summary>
        private void numericUpDownDatafeedInterval_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            this.clockInterval = (int)this.numericUpDownDatafeedInterval.Value;
            clockSeconds = clockInterval * 60;
        }
        private void pictureBoxEnabled_Click(object sender, EventArgs e)
        {
            ToggleEnabledStatus(!enabled);
        }
        private void readTodaysLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BLSoft.ErrorLog.ShowCurrentLog();
        }

        private void reportABugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://support.vendor.example");
        }
        private void contactSelveTraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/Company/Contact-Us");
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BLSoft.FormAbout frm = new BLSoft.FormAbout();
            frm.ShowDialog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void dateTimePickerOnAir_ValueChanged(object sender, EventArgs e)
        {
            // Only the time of day is used later, as each new score's on-air start.
            if (!ignoreEvents)
                airsAt = dateTimePickerOnAir.Value;
        }

        private void dateTimePickerExpiry_ValueChanged(object sender, EventArgs e)
        {
            // Only the time of day is used later, on the day after each newly created game.
            if (!ignoreEvents)
                expiry = dateTimePickerExpiry.Value;
        }

        private void checkBoxOnAir_CheckedChanged(object sender, EventArgs e)
        {
            if (!ignoreEvents)
            {
                // The on-air picker is usable only while the option is on.
                airsAtEnabled = checkBoxOnAir.Checked;
                dateTimePickerOnAir.Enabled = airsAtEnabled;
            }
        }
        
        private void textBoxInstance_TextChanged(object sender, EventArgs e)
        {
            // The window title, the name in log lines and the name saved with the instance all
            // follow this box.
            this.Text = instanceName = textBoxInstance.Text;
        }

        /// <summary>
        /// Reads DBLocation and DBName from the preferences FlowConnect returns for the URL and
        /// fills the server and database boxes. It then clicks the test button, so the new values
        /// are copied into the fields and tried at once.
        /// </summary>
        private void radButtonGetDBInfo_Click(object sender, EventArgs e)
        {
            if (textBoxFlowURL.Text.Length== 0)
            {
                MessageBox.Show("Please enter a Flow URL");
                return;
            }

            flowURL = textBoxFlowURL.Text;
            ReaderUtils.FlowConnect fc = new ReaderUtils.FlowConnect(flowURL);
            if (fc != null)
            {
                var prefs = fc.GetPreferences();
                string dbServer = ReaderUtils.FlowPreferenceItemExtensions.GetValue(prefs, "DBLocation");
                string dbName = ReaderUtils.FlowPreferenceItemExtensions.GetValue(prefs, "DBName");

                // Both values must be non-empty. Otherwise the boxes are left unchanged and the
                // test does not run.
                if (dbServer.Length > 0 && dbName.Length > 0)
                {
                    textBoxMysqlServer.Text = dbServer;
                    textBoxMysqlDatabase.Text = dbName;
                    radButtonTestDBConnect.PerformClick();
                }
                else
                {
                    MessageBox.Show("Couldn't get attributes from that url");
                }
            }
            else
            {
                MessageBox.Show("Couldn't get attributes from that url");
            }
        }

        private void comboBoxContentGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also raised when ToggleDBStatus sets the combo box text, which writes the selected
            // group back into contentGroup.
            contentGroup = comboBoxContentGroup.Text;
        }
        #endregion

        /// <summary>
        /// Content group names mapped to hub IDs, with Global mapped to null. ToggleDBStatus
        /// rebuilds it, and the timer tick reads it.
        /// </summary>
        private Dictionary<string, int?> contentGroups = new Dictionary<string, int?>();
        /// <summary>
        /// Defaults that remain in place until Settings overwrites them with a saved instance.
        /// </summary>
        private string MySQLServer = "localhost";
        private string MySQLUserid = "Updater";
        private string MySQLPassword = "YOUR_DB_PASSWORD";
        private string MySQLPort = "3306";
        private string DatabaseName = "superticker";
        private string flowURL = "localhost/chameleon";
        private string contentGroup = "Global";

        /// <summary>
        /// When the application is not exiting, closing this window deletes the instance. Answering
        /// No cancels the close; otherwise FormClosed does not save the instance.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Globals.exit)
                return;

            if (MessageBox.Show("Are you sure you want to delete this instance?", "Delete Instance", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        private void radButtonPlayPause_Click(object sender, EventArgs e)
        {
            ToggleEnabledStatus(!enabled);
        }

        #region Designer
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls created by InitializeComponent.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBoxMysqlDatabase;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.TextBox textBoxMysqlPassword;
        public System.Windows.Forms.TextBox textBoxMysqlUserid;
        private System.Windows.Forms.TextBox textBoxMysqlServer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.PictureBox pictureBoxDBStatus;
        private System.Windows.Forms.Timer timerDatafeed;
        private System.Windows.Forms.NumericUpDown numericUpDownDatafeedInterval;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBoxStatus;
        private System.Windows.Forms.TextBox textBoxClock;
        private System.ComponentModel.BackgroundWorker bgWorkerDatafeed;
        private System.ComponentModel.BackgroundWorker bgWorkerLoading;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox textBoxInstance;
        private System.Windows.Forms.Label label1;
        private Telerik.WinControls.UI.RadPageView radPageViewMain;
        private Telerik.WinControls.UI.RadPageViewPage radPageRun;
        private Telerik.WinControls.UI.RadPageViewPage radPageSetup;
        private Telerik.WinControls.UI.RadButton radButtonTestDBConnect;
        private Telerik.WinControls.UI.RadButton radButtonReadNow;
        private Telerik.WinControls.UI.RadButton radButtonPlayPause;
        private System.Windows.Forms.ImageList imageListControls;
        private System.Windows.Forms.ImageList imageListStatus;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox2;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private Telerik.WinControls.UI.RadPageViewPage radPageSheets;
        private Telerik.WinControls.UI.RadGridView radGridSheets;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePickerExpiry;
        private System.Windows.Forms.DateTimePicker dateTimePickerOnAir;
        private System.Windows.Forms.CheckBox checkBoxOnAir;
        private Telerik.WinControls.UI.RadButton radButtonGetDBInfo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxContentGroup;
        private System.Windows.Forms.TextBox textBoxFlowURL;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox1;
        #endregion
    }
}
