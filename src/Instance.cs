/*
 * Plain settings record with public fields; TrayContext hands each saved one to a FormMain at
 * startup and, on exit, saves the list collected in Globals.instances.
 */
using System;
using System.Collections.Generic;

namespace dummyReader
{
    /// <summary>One datafeed's saved settings.</summary>
    public class Instance
    {
        public string name;
        public string MySQLServer;
        public string MySQLUserid;
        public string MySQLPassword;
        public string MysQLPort;
        public string DatabaseName;
        public string flowURL;
        public string contentGroup;
        public int clockInterval;
        public bool enabled;
        public bool airsAtEnabled;
        public DateTime airsAt;
        public DateTime expiry;
        /// <summary>
        /// Starts empty rather than null, so sheet IDs can be added directly.
        /// </summary>
        public List<string> sheetIDs = new List<string>();
    }
}
