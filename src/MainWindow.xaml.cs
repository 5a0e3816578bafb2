using System.Threading.Tasks;
using System.Windows;
using FileEventMgr.CloudPulaskiServices;
using FileEventMgr.Data;
using FileEventMgr.EventLog;

namespace FileEventMgr
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replicates this computer's file events once, off the UI thread; computer.fdb holds the
        /// events database.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Task.Run(() => new Replicator(new SQLiteEventsDatabase(), new PulaskiServiceSoapClient())
                               .Replicate(ZALLAFENEventLog.EventLogPath));
        }
    }
}
