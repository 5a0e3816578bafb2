using System;
using System.ServiceModel;
using FileEventMgr.EventLog;
using ZALLAFEN.WebApp.ClientManager.Data;

namespace ZALLAFEN.WebApp.ClientManager
{
    /// <summary>
    /// The web app's account service: attaches a computer to the account whose credentials are
    /// given, and answers a fault when it refuses them.
    /// </summary>
    [ServiceContract]
    public interface IComputerAccountService
    {
        [OperationContract]
        void AttachComputer(string username, string password, string computerName);
    }

    class ComputerAccount
    {
        private IComputerDatabase _database = new SQLiteComputerDatabase();

        /// <summary>
        /// True once an account name is stored in computer.fdb.
        /// </summary>
        public bool IsAttached
        {
            get
            {
                try
                {
                    _database.Open(ZALLAFENEventLog.EventLogPath);
                    return _database.GetAccountName() != null;
                }
                finally
                {
                    _database.Close();
                }
            }
        }

        /// <summary>
        /// Throws when the account service refuses the credentials or can't be reached.
        /// </summary>
        public void AttachComputer(string username, string password)
        {
            var factory = new ChannelFactory<IComputerAccountService>("ComputerAccountService");
            try
            {
                factory.CreateChannel().AttachComputer(username, password, Environment.MachineName);
            }
            finally
            {
                factory.Abort();
            }

            try
            {
                _database.Open(ZALLAFENEventLog.EventLogPath);
                _database.SetAccountName(username);
            }
            finally
            {
                _database.Close();
            }
        }
    }
}
