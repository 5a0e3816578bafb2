/*
 * Checks that ComputerAccount writes the account name to computer.fdb only after the account
 * service accepts the credentials. A service double that refuses every pair but one is hosted over
 * HTTP. The test then attaches with a wrong password and afterwards with the accepted one.
 */
using System.ServiceModel;
using System.Threading;
using ZALLAFEN.WebApp.ClientManager;
using Xunit;

namespace FileEventMgr.Tests
{
    public class ComputerAccountTests
    {
        /// <summary>
        /// A ServiceHost built around an existing object requires single-instance mode.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        class AccountServiceDouble : IComputerAccountService
        {
            public void AttachComputer(string username, string password, string computerName)
            {
                if (username != "alice" || password != "secret")
                {
                    throw new FaultException("refused");
                }
            }
        }

        // ServiceHost.Open leaves a TransactionScope on its thread, which SQLite then fails on.
        static void OnThreadOfItsOwn(ThreadStart action)
        {
            var thread = new Thread(action);
            thread.Start();
            // Join blocks until the action has finished, so the host is open or closed before the
            // test goes on.
            thread.Join();
        }

        [Fact]
        public void AttachComputerStoresTheAccountOnlyWhenTheServiceAccepts()
        {
            // Deleting the file first means no account stored by an earlier run can make
            // IsAttached true.
            TestFiles.ResetComputerDatabase();
            var host = new ServiceHost(new AccountServiceDouble());
            host.AddServiceEndpoint(typeof(IComputerAccountService), new BasicHttpBinding(),
                                    "http://localhost:8735/ComputerAccountService");
            OnThreadOfItsOwn(host.Open);
            try
            {
                var account = new ComputerAccount();
                // The refusal surfaces as a FaultException. Because the service call comes before
                // the database write, no name is stored.
                Assert.ThrowsAny<FaultException>(() => account.AttachComputer("alice", "wrong"));
                Assert.False(account.IsAttached);

                account.AttachComputer("alice", "secret");
                // A fresh instance shows that the name was persisted in the file, not held in the
                // object.
                Assert.True(new ComputerAccount().IsAttached);
            }
            finally
            {
                OnThreadOfItsOwn(host.Close);
            }
        }
    }
}
