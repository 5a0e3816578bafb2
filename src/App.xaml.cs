namespace FileEventMgr {
    using System;
    using System.Windows;
    
    
    /// <summary>
    /// App
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class App : System.Windows.Application {
        
        /// <summary>
        /// Registered before command-line handling so an exception thrown while attaching is caught
        /// by the handler rather than ending the process.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e) {
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(this.App_DispatcherUnhandledException);

            // Shutdown only queues the exit, and WPF still loads StartupUri after OnStartup returns,
            // so StartupUri is cleared first: no main window opens before the application closes.
            if (this.ProcessCommandLine(e.Args))
            {
                // Started with parameters and attaching the computer failed, shutdown
                this.StartupUri = null;
                this.Shutdown();
            }

            base.OnStartup(e);
        }

        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marks every dispatcher exception as handled, so the application keeps running after
            // showing only the message text.
            MessageBox.Show(e.Exception.Message, "Unhandled Exception");
            e.Handled = true;
        }

        /// <summary>
        /// Returns true only when both credentials were given, the computer was not yet attached,
        /// and attaching threw. Missing credentials or an already attached computer give false.
        /// </summary>
        private bool ProcessCommandLine(string[] args)
        {
            string username = null;
            string password = null;

            foreach (string arg in args)
            {
                if (arg.StartsWith("/u:", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Leading and trailing underscores are stripped, so "/u:__name__" yields
                    // "name". A later "/u:" argument overrides an earlier one.
                    username = arg.Substring(3).Trim(new char[] { '_' });
                }
                if (arg.StartsWith("/p:", StringComparison.CurrentCultureIgnoreCase))
                {
                    password = arg.Substring(3).Trim(new char[] { '_' });
                }
            }

            if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
            {
                var account = new ZALLAFEN.WebApp.ClientManager.ComputerAccount();
                if (!account.IsAttached)
                {
                    try
                    {
                        account.AttachComputer(username, password);
                        return false; // Attach to computer complete continue running normally
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Attaching the computer failed");
                    }

                    return true; // Attaching the computer failed, return true so shutdown is called.
                }
            }

            return false; // Started without parameters
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.STAThreadAttribute()]
        public static void Main() {
            FileEventMgr.App app = new FileEventMgr.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
