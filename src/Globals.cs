using System.Collections.Generic;
using Google.Apis.Sheets.v4;

namespace dummyReader
{
    public static class Globals
    {
        /// <summary>True while the whole application exits: closing a form then saves its instance.</summary>
        public static bool exit = false;
        /// <summary>Filled by each FormMain's FormClosed on exit, then saved to the settings.</summary>
        public static List<Instance> instances = new List<Instance>();
        public static SheetsService service;
    }
}
