/*
 * Checks what SidUtil.ResolveSid returns for a resolvable SID, an empty one and a malformed one,
 * and the log rows each call writes to computer.fdb.
 */
using System;
using FileEventMgr.EventLog;
using Xunit;

namespace FileEventMgr.Tests
{
    public class SidUtilTests
    {
        [Fact]
        public void ResolveSidNamesTheAccountOrHandsBackWhatItCannotResolve()
        {
            TestFiles.ResetComputerDatabase();

            // User id 0 is root on every machine.
            Assert.Equal(Environment.MachineName + "\\root", SidUtil.ResolveSid("S-1-5-21-1004336348-1177238915-682003330-0"));
            // An empty SID yields null, while a malformed one comes back unchanged.
            Assert.Null(SidUtil.ResolveSid(""));
            Assert.Equal("S-1-5-21-x", SidUtil.ResolveSid("S-1-5-21-x"));

            Assert.Equal(new long[] { (long)EventIds.ResolvedUserSid, (long)EventIds.ResolveUserSidFailed, (long)EventIds.ResolveUserSidFailed },
                         TestFiles.LoggedEventIds());
            // The failure for the empty SID is logged at level 1 (Warning), and the other two
            // calls are logged at 0 (Information).
            Assert.Equal(new object[] { 0L, 1L, 0L }, TestFiles.Query(ZALLAFENEventLog.EventLogPath, "SELECT Level FROM EventLog ORDER BY Id").ConvertAll(row => row[0]));
        }
    }
}
