/*
 * Stores computer.fdb's two tables: EventLog, which gets one row per LogEvent call, and Account,
 * which holds the name of the attached account. Open must run before the other methods, because
 * each of them builds its command on the connection that Open leaves in _connection.
 */
using System;

namespace ZALLAFEN.WebApp.ClientManager.Data
{
    class SQLiteComputerDatabase : SQLiteBase, IComputerDatabase
    {
        public override void Open(string filename)
        {
            // The base call opens the file, creating it if needed. Both tables are then created
            // only when they are absent, so reopening an existing file keeps its log and account.
            base.Open(filename);
            var comd = _connection.CreateCommand();
            comd.CommandText = @"CREATE TABLE IF NOT EXISTS EventLog (Id INTEGER PRIMARY KEY AUTOINCREMENT,
                                                                     Time DATETIME NOT NULL,
                                                                     Level INTEGER NOT NULL,
                                                                     Source TEXT,
                                                                     EventId INTEGER NOT NULL,
                                                                     Info TEXT);
                                 CREATE TABLE IF NOT EXISTS Account (Name TEXT NOT NULL);";
            ExecuteNonQuery(comd);
        }

        public void LogEvent(LogLevels level, string source, int eventId, string info)
        {
            var comd = _connection.CreateCommand();
            comd.CommandText = @"INSERT INTO EventLog (Time, Level, Source, EventId, Info)
                                 VALUES (@time, @level, @source, @eventId, @info)";
            // The time is local, taken when the row is written. The level goes in as its integer,
            // so Warning is stored as 1.
            comd.Parameters.AddWithValue("@time", DateTime.Now);
            comd.Parameters.AddWithValue("@level", (int)level);
            comd.Parameters.AddWithValue("@source", source);
            comd.Parameters.AddWithValue("@eventId", eventId);
            comd.Parameters.AddWithValue("@info", info);
            ExecuteNonQuery(comd);
        }

        public string GetAccountName()
        {
            var comd = _connection.CreateCommand();
            comd.CommandText = "SELECT Name FROM Account";
            // ExecuteScalar reads the first column of the first row and gives null when the table
            // has no row. With "as string", that null is passed on and read as "not attached".
            return comd.ExecuteScalar() as string;
        }

        public void SetAccountName(string name)
        {
            var comd = _connection.CreateCommand();
            // Deleting first keeps at most one row, so setting a second name replaces the first,
            // and GetAccountName reads back the last name set.
            comd.CommandText = "DELETE FROM Account; INSERT INTO Account (Name) VALUES (@name)";
            comd.Parameters.AddWithValue("@name", name);
            ExecuteNonQuery(comd);
        }
    }
}
