/*
 * Turns a textual Windows SID into a DOMAIN\name account string by calling advapi32, and writes
 * each outcome to the application event log. The SID string is first converted to its binary form
 * and copied into a managed array. LookupAccountSid then runs twice: once with empty buffers to
 * learn the sizes it needs, and again with buffers grown to those sizes. Empty input returns null,
 * a failed lookup returns the input SID unchanged, and an exception is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FileEventMgr.EventLog;
using ZALLAFEN.WebApp.ClientManager.Data;

namespace FileEventMgr
{
    class SidUtil
    {
        /// <summary>
        /// Win32 result codes compared against GetLastWin32Error.
        /// </summary>
        const int NO_ERROR = 0;
        const int ERROR_INSUFFICIENT_BUFFER = 122;
        /// <summary>
        /// Matches the Windows account-type values; the lookup fills it, but the result is not
        /// inspected.
        /// </summary>
        enum SID_NAME_USE : int
        {
            SidTypeUser = 1,
            SidTypeGroup = 2,
            SidTypeDomain = 3,
            SidTypeAlias = 4,
            SidTypeWellKnownGroup = 5,
            SidTypeDeletedAccount = 6,
            SidTypeInvalid = 7,
            SidTypeUnknown = 8,
            SidTypeComputer = 9
        }

        /// <summary>
        /// cchName and cchReferencedDomainName are in/out character counts: on input they give the
        /// buffer sizes, and on return the needed or written lengths.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        static extern bool LookupAccountSid(string lpSystemName,
                                            [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPArray)] byte[] Sid,
                                            System.Text.StringBuilder lpName, ref uint cchName,
                                            System.Text.StringBuilder ReferencedDomainName,
                                            ref uint cchReferencedDomainName, out SID_NAME_USE peUse);

        /// <summary>
        /// Allocates a binary SID from its string form and hands back a native pointer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("advapi32.dll", SetLastError = true)]
        static extern bool ConvertStringSidToSid(string StringSid, out System.IntPtr ptrSid);

        [System.Runtime.InteropServices.DllImport("advapi32.dll")]
        static extern uint GetLengthSid(System.IntPtr pSid);

        public static string ResolveSid(string sid)
        {
            var eventLog = new ZALLAFENEventLog();
            try
            {
                // Empty input is the one case that returns null; every other failure returns the
                // SID text.
                if (String.IsNullOrEmpty(sid))
                {
                    eventLog.LogEvent(LogLevels.Warning,
                                      EventIds.ResolveUserSidFailed,
                                      "Sid is null or empty");
                    return null;
                }
                var error = NO_ERROR;
                StringBuilder name = new StringBuilder();
                // Both buffers start with zero length, so the first lookup reports the sizes it
                // needs.
                uint cchName = 0;
                StringBuilder referencedDomainName = new StringBuilder();
                uint cchReferencedDomainName = 0;
                SID_NAME_USE use;
                IntPtr ptrSid;
                if (ConvertStringSidToSid(sid, out ptrSid))
                {
                    uint SidLength = GetLengthSid(ptrSid);
                    var buffer = new byte[SidLength];
                    // The SID is copied into a managed array so the native copy can be freed
                    // before the lookup.
                    System.Runtime.InteropServices.Marshal.Copy(ptrSid, buffer, 0, (int)SidLength);
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(ptrSid);
                    if (!LookupAccountSid(null, buffer, name, ref cchName, 
                                          referencedDomainName, ref cchReferencedDomainName, 
                                          out use))
                    {
                        error = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                        // Any other error code leaves error non-zero without a log entry, and the
                        // method falls through to return the SID.
                        if (error == ERROR_INSUFFICIENT_BUFFER)
                        {
                            // The buffers grow to the reported sizes and error is reset, so a
                            // successful second call reaches the resolved branch below.
                            name.EnsureCapacity((int)cchName);
                            referencedDomainName.EnsureCapacity((int)cchReferencedDomainName);
                            error = NO_ERROR;
                            if (!LookupAccountSid(null, buffer, name, ref cchName,
                                                  referencedDomainName, ref cchReferencedDomainName,
                                                  out use))
                            {
                                // A second failure keeps error set, so the SID itself is returned.
                                error = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                                var message = String.Format("Error looking up Account Sid with proper buffer sizes ({0})",
                                                            error);
                                eventLog.LogEvent(LogLevels.Information, EventIds.ResolveUserSidFailed, message);
                            }
                        }
                    }
                    else
                    {
                        error = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                        var message = String.Format("Error looking up Account Sid ({0})", error);
                        eventLog.LogEvent(LogLevels.Information, EventIds.ResolveUserSidFailed, message);
                    }
                }
                else
                {
                    // Conversion failures are logged with their Win32 code, and error stays set.
                    error = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    var message = String.Format("Error converting string Sid to Sid ({0})", error);
                    eventLog.LogEvent(LogLevels.Information, EventIds.ResolveUserSidFailed, message);
                }

                if (error == NO_ERROR)
                {
                    eventLog.LogEvent(LogLevels.Information,
                                      EventIds.ResolvedUserSid,
                                      String.Format("Resolved Sid: {0} -> {1}",
                                      sid, name));
                    return String.Format("{0}\\{1}", referencedDomainName.ToString(), name.ToString());
                }
                else
                {
                    return sid;
                }

            }
            catch (Exception ex)
            {
                // If writing this log entry itself throws, that exception replaces the original
                // one.
                var message = String.Format("Exception: {0}\r\n\r\nCall Stack:\r\n\r\n{1}",
                                            ex.Message, ex.StackTrace);
                eventLog.LogEvent(LogLevels.Information, EventIds.ResolveUserSidFailed, message);
                // The exception is logged and then rethrown with its own stack trace.
                throw;
            }
        }
    }
}
