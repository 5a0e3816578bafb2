/*
 * Severity, stored as its integer in the EventLog table's Level column.
 */
namespace ZALLAFEN.WebApp.ClientManager.Data
{
    public enum LogLevels
    {
        Information = 0,
        Warning = 1,
        Error = 2,
    }
}
