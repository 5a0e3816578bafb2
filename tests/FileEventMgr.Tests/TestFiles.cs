/*
 * Helpers shared by the tests. They reset computer.fdb, build throwaway events databases and read
 * any SQLite file back as rows of values.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using FileEventMgr.EventLog;

namespace FileEventMgr.Tests
{
    static class TestFiles
    {
        /// <summary>
        /// Starts computer.fdb anew: nothing logged and no account attached.
        /// </summary>
        public static void ResetComputerDatabase()
        {
            // Deleting a file that is absent does nothing, so a reset also works on a first run.
            // The next Open creates the file again.
            File.Delete(ZALLAFENEventLog.EventLogPath);
        }

        /// <summary>
        /// An events database made from src/Data/Schema.sql, holding the rows that sql inserts.
        /// </summary>
        public static string CreateEventsDatabase(string sql)
        {
            // Each call gets a new GUID-named file in the temp folder, so no two tests share rows.
            var filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            // Schema.sql is read relative to the current folder. The schema and the inserts then
            // run as one multi-statement command.
            Query(filename, File.ReadAllText("Schema.sql") + sql);
            return filename;
        }

        /// <summary>
        /// Opening a missing file creates it. Every row is copied into an object array before the
        /// connection is disposed. Integer columns come back as long.
        /// </summary>
        public static List<object[]> Query(string filename, string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + filename))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                var rows = new List<object[]>();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
                return rows;
            }
        }

        public static List<long> LoggedEventIds()
        {
            // Ordering by Id gives the entries in the order they were written.
            return Query(ZALLAFENEventLog.EventLogPath, "SELECT EventId FROM EventLog ORDER BY Id")
                .Select(row => (long)row[0]).ToList();
        }
    }
}
