using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;

namespace Passenger2_Companion
{
    public class App : Application
    {
        /// <summary>
        /// Shared with other classes via internal; crash report is written here, so the folder must
        /// already exist or the write throws and the report is silently lost.
        /// </summary>
        internal static readonly string P2DocumentsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Passenger2");
        private static readonly string crashReportPath = Path.Combine(P2DocumentsPath, "crashreport.txt");

        [STAThread]
        static void Main()
        {
            var app = new App();

            // For any exceptions in which an app is not allowed to continue, which can not be
            // handled with try/catch statements.
            if (!Debugger.IsAttached)
            {
                // Only hooked outside a debugger so the debugger still breaks on the original
                // exception.
                AppDomain.CurrentDomain.UnhandledException += App_UnhandledException;
            }
            // StartupUri must be set before Run, which starts the dispatcher and blocks until the
            // app exits.
            app.StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
            app.Run();
        }

        static void App_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // If anything fails while processing an exception, we will eitehr have to rethrow
            // the original, or ignore secondary ones. Ignore secondary ones.
            try
            {
                // Report file is written before the clipboard and dialog, so it survives if either
                // of those throws.
                File.WriteAllText(crashReportPath, e.ExceptionObject.ToString());
                // The clipboard needs a single-threaded apartment, which a worker thread may not
                // have, so it is set from a thread of its own.
                var clipboardThread = new Thread(() =>
                {
                    try
                    {
                        Clipboard.SetText(e.ExceptionObject.ToString());
                    }
                    catch { }
                });
                clipboardThread.SetApartmentState(ApartmentState.STA);
                clipboardThread.Start();
                clipboardThread.Join();
                MessageBox.Show("A fatal error occurred, and the application must now terminate.\n" +
                    "The error message has been copied to your clipboard, and saved to \n" +
                    crashReportPath + "\nPlease contact the developer and attach this information.");
            }
            catch { }
        }
    }
}
