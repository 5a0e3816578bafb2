namespace ZALLAFEN.WebApp.ClientManager.Data
{
    interface IComputerDatabase
    {
        void Open(string filename);

        void Close();

        void LogEvent(LogLevels level, string source, int eventId, string info);

        /// <summary>
        /// The web app account that this computer is attached to, or null when it is not attached.
        /// </summary>
        string GetAccountName();
        void SetAccountName(string name);
    }
}
