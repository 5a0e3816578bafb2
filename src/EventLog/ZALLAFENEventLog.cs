/*
 * Writes application events to a shared computer database, opening the file for each entry and
 * closing it afterwards.
 */
namespace FileEventMgr.EventLog
{
    using System;
    using ZALLAFEN.WebApp.ClientManager.Data;

    class ZALLAFENEventLog
    {
        private IComputerDatabase _database;

        public ZALLAFENEventLog()
        {
            _database = new SQLiteComputerDatabase();
        }

        /// <summary>
        /// A fixed subfolder of the all-users application-data folder, so every account on the
        /// machine uses the same file.
        /// </summary>
        static public string EventLogPath
        {
            get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
                                                "Pelnevia Grand",
                                                "computer.fdb");  }
        }

        /// <summary>
        /// Close runs in finally, so the file is closed even when Open or the write throws; the
        /// exception still reaches the caller.
        /// </summary>
        public void LogEvent(LogLevels level, EventIds eventId, string info)
        {
            try
            {
                _database.Open(EventLogPath);
                _database.LogEvent(level, "CleanSlate65", (int)eventId, info);
            }
            finally
            {
                _database.Close();
            }
        }
    }

    /// <summary>
    /// Ids are grouped by hundreds: 1xx for replication and SID lookup, 2xx for event upload, 3xx
    /// for server, drive and share information.
    /// </summary>
    public enum EventIds
    {
        Unknown = 0,
        ReplicationStarted = 100,
        ReplicationFinished = 101,
        ReplicationFailed = 102,
        ResolvedUserSid = 103,
        ResolveUserSidFailed = 104,
        FileEventsUploaded = 200,
        FileEventsUploadFailed = 201,
        ServerInfoUploadFailed = 300,
        HardDriveEnumerationFailed = 301,
        FileShareEnumerationFailed = 302,
    }
}
