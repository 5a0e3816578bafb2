/*
 * Holds one SQLite connection per instance that derived classes use. Open must come before any
 * command, because the helpers use _connection. Close drops the connection so that a later Open
 * starts afresh.
 */
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ZALLAFEN.WebApp.ClientManager.Data
{
    abstract class SQLiteBase
    {
        protected SQLiteConnection _connection;

        /// <summary>
        /// Opens the database file, creating it and its folder when they are missing.
        /// </summary>
        public virtual void Open(string filename)
        {
            // GetFullPath makes a bare file name resolve against the current folder.
            // CreateDirectory creates any missing parent folders and does nothing when the folder
            // is already there.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
            _connection = new SQLiteConnection("Data Source=" + filename);
            _connection.Open();
        }

        public void Close()
        {
            // With the null check, calling Close before Open, or calling it twice, does nothing.
            _connection?.Close();
            _connection = null;
        }

        /// <summary>
        /// Load reads every row of the result before the reader is disposed, so the table stays
        /// usable after the command is gone.
        /// </summary>
        protected DataTable GetDataTable(SQLiteCommand command)
        {
            var table = new DataTable();
            using (var reader = command.ExecuteReader())
            {
                table.Load(reader);
            }
            return table;
        }

        protected int ExecuteNonQuery(SQLiteCommand command)
        {
            return command.ExecuteNonQuery();
        }
    }
}
