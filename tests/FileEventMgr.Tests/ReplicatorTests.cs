/*
 * Runs Replicator against a real temporary events database and a service double, then checks what
 * was uploaded, what remains and what was logged. One test lets every upload succeed. In the
 * other, every upload throws, so the whole run must leave the file untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FileEventMgr.CloudPulaskiServices;
using FileEventMgr.Data;
using FileEventMgr.EventLog;
using Xunit;

namespace FileEventMgr.Tests
{
    public class ReplicatorTests
    {
        // 150 events of root's SID, which resolves, and 2 of a SID that no account here has.
        const string Rows = @"
            INSERT INTO UserSids (Id, SID) VALUES (1, 'S-1-5-21-1-2-3-0'), (2, 'S-1-5-21-1-2-3-4000000000');
            WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 152)
            INSERT INTO FileEvents (UserSidId, FileName, Operation, Time)
                SELECT CASE WHEN i > 150 THEN 2 ELSE 1 END, 'file' || i, 'Write', datetime('2026-01-01', '+' || i || ' seconds') FROM n;";

        class PulaskiServiceDouble : PulaskiServiceSoap
        {
            /// <summary>
            /// When set, every UploadEvents call throws a TimeoutException before recording
            /// anything.
            /// </summary>
            public bool Fails;
            public List<int> BatchSizes = new List<int>();

            public PulaskiSyncModel GetSyncPackage()
            {
                throw new NotSupportedException();
            }

            public ComputerEventResultsModel UploadEvents(ComputerFileEventModel model)
            {
                if (Fails)
                {
                    throw new TimeoutException("the web app did not answer");
                }
                // The size of each batch received is recorded in call order, and every ID sent is
                // reported back as uploaded.
                BatchSizes.Add(model.FileEvents.Count);
                return new ComputerEventResultsModel { UploadedFileEventIds = model.FileEvents.Select(e => e.Id).ToList() };
            }
        }

        static List<long> EventsLeft(string filename)
        {
            // Each remaining event's UserSidId is returned. SQLite integers come back as long,
            // hence the cast.
            return TestFiles.Query(filename, "SELECT UserSidId FROM FileEvents").Select(row => (long)row[0]).ToList();
        }

        [Fact]
        public void ReplicateUploadsAndDeletesTheEventsOfResolvedSidsInBatches()
        {
            // Log assertions read computer.fdb, so it starts empty.
            TestFiles.ResetComputerDatabase();
            var filename = TestFiles.CreateEventsDatabase(Rows);
            var service = new PulaskiServiceDouble();

            new Replicator(new SQLiteEventsDatabase(), service).Replicate(filename);

            // The 150 events of the resolved SID go as one full batch and then the remainder.
            Assert.Equal(new[] { 100, 50 }, service.BatchSizes);
            // Only the two events of the SID that resolves to no account are left.
            Assert.Equal(new long[] { 2, 2 }, EventsLeft(filename));
            // One ResolvedUserSid entry appears for the one SID that was named. The SID that stays
            // unnamed adds no entry here.
            Assert.Equal(new long[] { (long)EventIds.ReplicationStarted, (long)EventIds.ResolvedUserSid,
                                      (long)EventIds.FileEventsUploaded, (long)EventIds.FileEventsUploaded,
                                      (long)EventIds.ReplicationFinished },
                         TestFiles.LoggedEventIds());
        }

        [Fact]
        public void ReplicateLeavesTheEventsWhenTheUploadFails()
        {
            TestFiles.ResetComputerDatabase();
            var filename = TestFiles.CreateEventsDatabase(Rows);

            new Replicator(new SQLiteEventsDatabase(), new PulaskiServiceDouble { Fails = true }).Replicate(filename);

            // The first upload throws, so nothing is deleted: all 152 rows remain.
            Assert.Equal(152, EventsLeft(filename).Count);
            // Skip(2) passes over the ReplicationStarted and ResolvedUserSid entries that precede
            // the upload.
            Assert.Equal(new long[] { (long)EventIds.FileEventsUploadFailed, (long)EventIds.ReplicationFailed },
                         TestFiles.LoggedEventIds().Skip(2));
        }
    }
}
