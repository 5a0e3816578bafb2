/*
 * Reads and edits the FileEvents, UserSids and Alerts tables through the connection and query
 * helpers inherited from SQLiteBase. SIDs listed by GetUnresolvedSids become usable once
 * SetUserSidName stores a name, because the upload query joins on UserSids and skips rows whose
 * Name is null. Upload batches are read by id and time, and DeleteUploadedEvents then removes the
 * given events together with their alerts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALLAFEN.WebApp.ClientManager;
using System.Data.SQLite;
using System.Data;
using FileEventMgr.CloudPulaskiServices;
using ZALLAFEN.WebApp.ClientManager.Data;

namespace FileEventMgr.Data
{
    class SQLiteEventsDatabase : SQLiteBase, ISQLiteEventsDatabase
    {
        /// <summary>
        /// Returns every SID whose Name is still null, as stored; the list is empty when all SIDs
        /// are named.
        /// </summary>
        public List<string> GetUnresolvedSids()
        {
            var sids = new List<string>();
            var command = _connection.CreateCommand();
            command.CommandText = "SELECT SID from UserSids WHERE Name is null";
            var table = GetDataTable(command);
            foreach(DataRow row in table.Rows)
            {
                sids.Add(row.Field<string>("SID"));
            }
            return sids;
        }

        /// <summary>
        /// Updates every UserSids row with that SID; an unknown SID changes no row.
        /// </summary>
        public void SetUserSidName(string sid, string name)
        {
            var comd = _connection.CreateCommand();
            comd.CommandText = "UPDATE UserSids SET Name = @name WHERE SID = @sid";
            comd.Parameters.AddWithValue("@name", name);
            comd.Parameters.AddWithValue("@sid", sid);
            ExecuteNonQuery(comd);
        }

        /// <summary>
        /// Wraps the batch in the model type that the SOAP UploadEvents call takes.
        /// </summary>
        public ComputerFileEventModel GetEventsToUpload(int lastEventId, int maxEvents)
        {
            var result = new ComputerFileEventModel();
            result.FileEvents = GetFileEventsToUpload(lastEventId, maxEvents);
            return result;
        }

        private List<ComputerFileEventDTO> GetFileEventsToUpload(int lastEventId, int maxEvents)
        {
            var results = new List<ComputerFileEventDTO>();
            var comd = _connection.CreateCommand();
            // Picks only events whose user SID has a name and whose Id is above lastEventId,
            // earliest Time first, at most maxEvents rows. For example, lastEventId 40 and
            // maxEvents 3 give up to three events with Id 41 or higher, in Time order.
            comd.CommandText = @"SELECT FileEvents.Id,
                                       FileEvents.FileName,
                                       FileEvents.RenamedFileName,
                                       FileEvents.ProcessName,
                                       FileEvents.Operation,
                                       FileEvents.DeniedByFileSystem,
                                       FileEvents.EventSourceComputer,
                                       FileEvents.Time,
                                       UserSids.Name
                                FROM   FileEvents
                                INNER JOIN
                                       UserSids ON (FileEvents.UserSidId = UserSids.Id)
                                WHERE
                                       UserSids.Name IS NOT NULL
                                AND    FileEvents.Id > @lastEventId
                                ORDER BY
                                       FileEvents.Time
                                LIMIT  @maxEvents";
            comd.Parameters.AddWithValue("@maxEvents", maxEvents);
            comd.Parameters.AddWithValue("@lastEventId", lastEventId);
            var dt = this.GetDataTable(comd);
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                var fileEvent = new ComputerFileEventDTO();
                // SQLite returns integers as 64-bit values, so the id and the flag are read as
                // Int64; the id is then narrowed to the int the model carries.
                fileEvent.Id = (int)dr.Field<Int64>("Id");
                fileEvent.FileName = dr.Field<string>("FileName");
                fileEvent.RenamedFileName = dr.Field<string>("RenamedFileName");
                fileEvent.ProcessName = dr.Field<string>("ProcessName");
                fileEvent.Operation = dr.Field<string>("Operation");
                // Only a stored 1 counts as denied; 0 or any other number reads as false.
                fileEvent.DeniedByFileSystem = dr.Field<Int64>("DeniedByFileSystem") == 1;
                fileEvent.EventSourceComputer = dr.Field<string>("EventSourceComputer");
                fileEvent.Time = dr.Field<DateTime>("Time");
                fileEvent.UserName = dr.Field<string>("Name");
                results.Add(fileEvent);
            }
            return results;
        }

        /// <summary>
        /// Runs one pair of deletes per id; an empty list deletes nothing, and an id with no row
        /// affects none.
        /// </summary>
        public void DeleteUploadedEvents(List<int> eventIds)
        {
            var deleteEventsCommand = _connection.CreateCommand();
            deleteEventsCommand.CommandText = "DELETE FROM FileEvents WHERE Id = @fileId";

            var deleteAlertsCommand = _connection.CreateCommand();
            deleteAlertsCommand.CommandText = "DELETE FROM Alerts WHERE FileEventId = @fileId";

            foreach (int eventId in eventIds)
            {
                // Alerts for the event go first, so no Alerts row is left pointing at a removed
                // FileEvents row.
                deleteAlertsCommand.Parameters.AddWithValue("@fileId", eventId);
                ExecuteNonQuery(deleteAlertsCommand);

                deleteEventsCommand.Parameters.AddWithValue("@fileId", eventId);
                ExecuteNonQuery(deleteEventsCommand);

                // Both commands are reused across ids, so their parameters are cleared each round;
                // otherwise AddWithValue would add a second @fileId to the same command.
                deleteAlertsCommand.Parameters.Clear();
                deleteEventsCommand.Parameters.Clear();
            }
        }
    }
}
