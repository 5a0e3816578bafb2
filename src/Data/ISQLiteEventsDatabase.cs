/*
 * Local event-store contract: open and close a database file, name unresolved user SIDs, and read
 * or delete file-event batches for upload.
 */
using System.Collections.Generic;
using FileEventMgr.CloudPulaskiServices;

namespace FileEventMgr.Data
{
    interface ISQLiteEventsDatabase
    {
        void Open(string filename);

        void Close();

        List<string> GetUnresolvedSids();
        void SetUserSidName(string sid, string name);

        ComputerFileEventModel GetEventsToUpload(int startingId, int maxEvents);
        void DeleteUploadedEvents(List<int> eventIds);
    }
}
