/*
 * Checks that one LogEvent call on ZALLAFENEventLog leaves exactly one row in computer.fdb, with
 * the level, source, event ID and text it was given.
 */
using FileEventMgr.EventLog;
using ZALLAFEN.WebApp.ClientManager.Data;
using Xunit;

namespace FileEventMgr.Tests
{
    public class ZALLAFENEventLogTests
    {
        [Fact]
        public void LogEventWritesItsRowToComputerFdb()
        {
            TestFiles.ResetComputerDatabase();

            new ZALLAFENEventLog().LogEvent(LogLevels.Warning, EventIds.ReplicationFailed, "no network");

            var row = Assert.Single(TestFiles.Query(ZALLAFENEventLog.EventLogPath,
                                                    "SELECT Level, Source, EventId, Info, Time FROM EventLog"));
            // Warning is stored as 1 and ReplicationFailed as 102. The time, which varies, is left
            // out by Take(4).
            Assert.Equal(new object[] { 1L, "CleanSlate65", 102L, "no network" }, System.Linq.Enumerable.Take(row, 4));
        }
    }
}
