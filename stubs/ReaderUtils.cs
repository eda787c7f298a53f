// Stand-in for the maker's ReaderUtils library, which can't be had here: heartbeats (AgentStatus),
// data source IDs (SourceTracking) and a Flow server's preferences (FlowConnect). Its tables are in
// readerutils.sql.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using MySql.Data.MySqlClient;

namespace ReaderUtils
{
    /// <summary>Records a module's latest state, one agent_status row per module.</summary>
    public class AgentStatus
    {
        private readonly string connectionString;

        /// <summary>No database: HeartBeat does nothing.</summary>
        public AgentStatus()
        {
        }

        public AgentStatus(string server, int port, string database, string user, string password)
        {
            connectionString = new MySqlConnectionStringBuilder { Server = server, Port = (uint)port, Database = database, UserID = user, Password = password }.ConnectionString;
        }

        public string ModuleName { get; set; }

        public void HeartBeat(bool ok, string message, int interval)
        {
            if (connectionString == null)
                return;
            try
            {
                using (var conn = new MySqlConnection(connectionString))
                using (var cmd = new MySqlCommand("INSERT INTO agent_status (module, ok, message, intervalMinutes, updated) VALUES (@module, @ok, @message, @interval, NOW()) " +
                    "ON DUPLICATE KEY UPDATE ok=@ok, message=@message, intervalMinutes=@interval, updated=NOW()", conn))
                {
                    cmd.Parameters.AddWithValue("@module", ModuleName ?? string.Empty);
                    cmd.Parameters.AddWithValue("@ok", ok);
                    cmd.Parameters.AddWithValue("@message", message);
                    cmd.Parameters.AddWithValue("@interval", interval);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, "Heartbeat: " + ex.Message);
            }
        }
    }

    /// <summary>Finds or creates data_source rows on an open connection.</summary>
    public class SourceTracking
    {
        public enum SourceType
        {
            OTHER
        }

        private readonly MySqlConnection connection;
        private readonly string table;

        /// <param name="database">The database holding data_source; empty for the connection's own.</param>
        public SourceTracking(MySqlConnection connection, string database)
        {
            this.connection = connection;
            table = string.IsNullOrEmpty(database) ? "data_source" : database + ".data_source";
        }

        public int GetSourceId(string name, string provider, SourceType type, string url, string description)
        {
            using (var cmd = new MySqlCommand("SELECT ID FROM " + table + " WHERE name=@name AND provider=@provider AND type=@type AND url=@url", connection))
            {
                cmd.Parameters.AddWithValue("@name", name);
                cmd.Parameters.AddWithValue("@provider", provider);
                cmd.Parameters.AddWithValue("@type", type.ToString());
                cmd.Parameters.AddWithValue("@url", url);
                object id = cmd.ExecuteScalar();
                if (id != null)
                    return Convert.ToInt32(id);

                cmd.CommandText = "INSERT INTO " + table + " (name, provider, type, url, description) VALUES (@name, @provider, @type, @url, @description)";
                cmd.Parameters.AddWithValue("@description", description);
                cmd.ExecuteNonQuery();
                return (int)cmd.LastInsertedId;
            }
        }
    }

    public class FlowPreferenceItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public static class FlowPreferenceItemExtensions
    {
        public static string GetValue(this IEnumerable<FlowPreferenceItem> items, string name)
        {
            return items.Where(i => i.Name == name).Select(i => i.Value).FirstOrDefault() ?? string.Empty;
        }
    }

    /// <summary>Reads the preferences of the Flow server at a URL typed without http://.</summary>
    public class FlowConnect
    {
        private readonly string url;

        public FlowConnect(string url)
        {
            this.url = url;
        }

        /// <summary>The server's name/value items from its preferences.xml; empty when it can't be reached.</summary>
        public List<FlowPreferenceItem> GetPreferences()
        {
            try
            {
                using (var client = new WebClient())
                {
                    return XDocument.Parse(client.DownloadString("http://" + url.TrimEnd('/') + "/preferences.xml")).Descendants("preference")
                        .Select(p => new FlowPreferenceItem { Name = (string)p.Attribute("name"), Value = (string)p.Attribute("value") }).ToList();
                }
            }
            catch (Exception ex)
            {
                BLSoft.ErrorLog.Log(BLSoft.ErrorLogType.GENERAL, "Flow preferences: " + ex.Message);
                return new List<FlowPreferenceItem>();
            }
        }
    }
}
