// Stands in for the web app, which can't be had here: hosts its two services that FileEventMgr
// calls, PulaskiServiceSoap and the account service, at the addresses that src/App.config names.
// Run with mono: WebAppStandIn.exe NAME:PASSWORD ...
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FileEventMgr.CloudPulaskiServices;
using ZALLAFEN.WebApp.ClientManager;

namespace WebAppStandIn
{
    class PulaskiService : PulaskiServiceSoap
    {
        public PulaskiSyncModel GetSyncPackage()
        {
            return new PulaskiSyncModel();
        }

        public ComputerEventResultsModel UploadEvents(ComputerFileEventModel model)
        {
            foreach (var e in model.FileEvents)
            {
                Console.WriteLine("Event {0} {1:s} {2} {3} {4}", e.Id, e.Time, e.UserName, e.Operation, e.FileName);
            }
            return new ComputerEventResultsModel { UploadedFileEventIds = model.FileEvents.Select(e => e.Id).ToList() };
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    class AccountService : IComputerAccountService
    {
        private readonly HashSet<string> _accounts;

        public AccountService(IEnumerable<string> accounts)
        {
            _accounts = new HashSet<string>(accounts);
        }

        public void AttachComputer(string username, string password, string computerName)
        {
            if (!_accounts.Contains(username + ":" + password))
            {
                throw new FaultException("Unknown user name or password");
            }
            Console.WriteLine("Attached computer {0} to {1}", computerName, username);
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            var pulaski = new ServiceHost(typeof(PulaskiService));
            pulaski.AddServiceEndpoint(typeof(PulaskiServiceSoap), new BasicHttpBinding(), "http://localhost:8733/PulaskiService");
            var account = new ServiceHost(new AccountService(args));
            account.AddServiceEndpoint(typeof(IComputerAccountService), new BasicHttpBinding(), "http://localhost:8733/ComputerAccountService");
            pulaski.Open();
            account.Open();
            Console.WriteLine("Web app stand-in listening on http://localhost:8733/; Ctrl+C stops it.");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
