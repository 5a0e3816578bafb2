/*
 * Copies a local events database to the web service and empties it as the service confirms. First
 * each SID that has no name yet gets one where it can be resolved. Then the events of named SIDs
 * are paged through in batches of up to 100. Each batch is uploaded, and the IDs that the service
 * returns are deleted. Every stage is written to computer.fdb through ZALLAFENEventLog. Any
 * exception ends the run with a ReplicationFailed entry instead of reaching the caller, and the
 * database is closed in every case.
 */
using System;
using System.Linq;
using FileEventMgr.CloudPulaskiServices;
using FileEventMgr.Data;
using FileEventMgr.EventLog;
using ZALLAFEN.WebApp.ClientManager.Data;

namespace FileEventMgr
{
    /// <summary>
    /// Names the events database's user SIDs, uploads the events of named SIDs to the web app in
    /// batches and deletes those that the service took.
    /// </summary>
    class Replicator
    {
        /// <summary>
        /// This is the largest number of events sent in one upload call. The 150 named events in
        /// the tests go as 100, then 50.
        /// </summary>
        const int BatchSize = 100;

        private ISQLiteEventsDatabase _database;
        private PulaskiServiceSoap _service;
        private ZALLAFENEventLog _eventLog = new ZALLAFENEventLog();

        public Replicator(ISQLiteEventsDatabase database, PulaskiServiceSoap service)
        {
            _database = database;
            _service = service;
        }

        public void Replicate(string filename)
        {
            _eventLog.LogEvent(LogLevels.Information, EventIds.ReplicationStarted, filename);
            try
            {
                _database.Open(filename);
                // This yields the SIDs whose Name is still NULL. Once SetUserSidName has run, a
                // SID drops out of later lists, and its events become eligible for upload.
                foreach (string sid in _database.GetUnresolvedSids())
                {
                    // ResolveSid hands back the SID itself, or null, where it could not name it:
                    // the name then stays null and the SID's events wait.
                    string name = SidUtil.ResolveSid(sid);
                    if (name != null && name != sid)
                    {
                        _database.SetUserSidName(sid, name);
                    }
                }

                int lastId = 0;
                ComputerFileEventModel model;
                // The loop stops at the first empty batch. In the tests, events 1 to 150 go in two
                // batches. The next query after ID 150 finds only the two events of the unnamed
                // SID, which are excluded, so it comes back empty.
                while ((model = _database.GetEventsToUpload(lastId, BatchSize)).FileEvents.Count > 0)
                {
                    ComputerEventResultsModel results;
                    try
                    {
                        results = _service.UploadEvents(model);
                    }
                    catch (Exception ex)
                    {
                        // The exception is rethrown so that the outer catch also logs
                        // ReplicationFailed and the loop stops. Batches uploaded before the
                        // failure stay deleted.
                        _eventLog.LogEvent(LogLevels.Error, EventIds.FileEventsUploadFailed, ex.Message);
                        throw;
                    }
                    // Only IDs that the service lists are deleted; any other event of the batch
                    // stays in the file.
                    _database.DeleteUploadedEvents(results.UploadedFileEventIds);
                    _eventLog.LogEvent(LogLevels.Information, EventIds.FileEventsUploaded,
                                       String.Format("Uploaded {0} file events", results.UploadedFileEventIds.Count));
                    // The start ID is exclusive. Taking the batch's highest ID therefore makes the
                    // next query begin after it: after IDs 1 to 100, the next call asks for IDs
                    // above 100.
                    lastId = model.FileEvents.Max(e => e.Id);
                }
                _eventLog.LogEvent(LogLevels.Information, EventIds.ReplicationFinished, filename);
            }
            catch (Exception ex)
            {
                _eventLog.LogEvent(LogLevels.Error, EventIds.ReplicationFailed, ex.Message);
            }
            finally
            {
                _database.Close();
            }
        }
    }
}
