/*
 * Tests SQLiteEventsDatabase directly on a temporary file built from the schema plus fixed rows.
 * They cover which SIDs count as unresolved, which events are offered for upload and in what
 * order, and that deleting events also removes their alerts.
 */
using System.Linq;
using FileEventMgr.Data;
using Xunit;

namespace FileEventMgr.Tests
{
    public class SQLiteEventsDatabaseTests
    {
        /// <summary>
        /// SIDs 1 and 3 start without a name, and SID 2 is named. Events 1, 3 and 5 belong to SID 2
        /// and each has an alert.
        /// </summary>
        const string Rows = @"
            INSERT INTO UserSids (Id, SID, Name) VALUES (1, 'S-1-5-21-1-2-3-1001', NULL),
                                                       (2, 'S-1-5-21-1-2-3-1002', 'HOST\bob'),
                                                       (3, 'S-1-5-21-1-2-3-1003', NULL);
            INSERT INTO FileEvents (Id, UserSidId, FileName, Operation, DeniedByFileSystem, Time)
                VALUES (1, 2, 'a.txt', 'Write', 1, '2026-01-01 10:03:00'),
                       (2, 1, 'b.txt', 'Read', 0, '2026-01-01 10:00:00'),
                       (3, 2, 'c.txt', 'Delete', 0, '2026-01-01 10:01:00'),
                       (4, 3, 'd.txt', 'Read', 2, '2026-01-01 10:02:00'),
                       (5, 2, 'e.txt', 'Write', 0, '2026-01-01 10:04:00');
            INSERT INTO Alerts (FileEventId) VALUES (1), (3), (5);";

        [Fact]
        public void UnresolvedSidsAndEventsToUpload()
        {
            var database = new SQLiteEventsDatabase();
            database.Open(TestFiles.CreateEventsDatabase(Rows));

            // Only the SIDs whose Name is NULL are returned, here in ID order.
            Assert.Equal(new[] { "S-1-5-21-1-2-3-1001", "S-1-5-21-1-2-3-1003" }, database.GetUnresolvedSids());
            database.SetUserSidName("S-1-5-21-1-2-3-1003", "HOST\\carol");
            Assert.Equal(new[] { "S-1-5-21-1-2-3-1001" }, database.GetUnresolvedSids());

            // Only named SIDs' events, in Time order; 2 is held back while its SID has no name.
            var events = database.GetEventsToUpload(0, 10).FileEvents;
            // Events 1, 3, 4 and 5 belong to named SIDs. Their times, 10:03, 10:01, 10:02 and
            // 10:04, put them in the order 3, 4, 1, 5.
            Assert.Equal(new[] { 3, 4, 1, 5 }, events.Select(e => e.Id));
            // Only the stored value 1 reads as true: event 4, stored with 2, reads as false.
            Assert.Equal(new[] { false, false, true, false }, events.Select(e => e.DeniedByFileSystem));
            Assert.Equal(new[] { "HOST\\bob", "HOST\\carol" }, events.Select(e => e.UserName).Distinct());
            // The stored hour comes back unchanged.
            Assert.Equal(10, events[0].Time.Hour);

            // startingId is exclusive, and at most maxEvents come back.
            Assert.Equal(new[] { 4, 5 }, database.GetEventsToUpload(3, 2).FileEvents.Select(e => e.Id));
            database.Close();
        }

        [Fact]
        public void DeleteUploadedEventsRemovesTheEventsAndTheirAlerts()
        {
            var filename = TestFiles.CreateEventsDatabase(Rows);
            var database = new SQLiteEventsDatabase();
            database.Open(filename);
            // Events 1 and 3 are deleted together with their alert rows, so only the alert for
            // event 5 remains.
            database.DeleteUploadedEvents(new System.Collections.Generic.List<int> { 1, 3 });
            database.Close();

            Assert.Equal(new long[] { 2, 4, 5 }, TestFiles.Query(filename, "SELECT Id FROM FileEvents ORDER BY Id").Select(r => (long)r[0]));
            Assert.Equal(new long[] { 5 }, TestFiles.Query(filename, "SELECT FileEventId FROM Alerts").Select(r => (long)r[0]));
        }
    }
}
