/*
 * Starts the logger by setting the UI language to US English and installing handlers that write a
 * crash dump and show an error box for unhandled exceptions. It then reads the command-line
 * switches and runs the main form with them. Both handlers share writeCrashDump, which appends a
 * timestamped entry to a daily file in the shared log folder. With no arguments, the main form
 * gets the defaults: no expert mode, direct D2XX access, no temperature display and no log folder.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using ZendaLor.DataEntities;

namespace ZendaLor
{
    static class Program
    {
        /// <summary>
        /// Application entry point
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Only the UI culture is set. CurrentCulture, which controls number and date
            // formatting, stays as the system setting.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault( false );

            // Add the event handler for handling UI thread exceptions to the event.
            Application.ThreadException             += new System.Threading.ThreadExceptionEventHandler(UIThreadExceptionHandler);
            // This must run before any window is created. CatchException sends UI-thread
            // exceptions to ThreadException instead of to the domain handler.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledExceptionHandler);



            // Switches must match exactly and are case-sensitive. Unknown switches are ignored and
            // give the same defaults as an empty command line.
            if ( args.Length != 0 )
            {
                bool        Expertmode  = args.Contains( "/expert" );
                var COM_Mode            = ComMode.DirectD2XX;
                // When several com switches are given, vcom wins over sim, and sim wins over d2xx.
                if( args.Contains( "/com:vcom" ) )
                    COM_Mode = ComMode.VirtualCOM;
                else if ( args.Contains( "/com:sim" ) )
                    COM_Mode = ComMode.Simulation;
                else if( args.Contains( "/com:d2xx" ) )
                    COM_Mode = ComMode.DirectD2XX;


                bool       temperatureMode = args.Contains( "/temperature" );
                // Only the first /log: argument counts. "/log:C:\Logs" yields C:\Logs, and a bare
                // "/log:" yields an empty string rather than null.
                string     LogDir      = args.FirstOrDefault( x => x.StartsWith( "/log:" ) );
                string     LogDir_path = null;
                if( LogDir != null )
                    LogDir_path = LogDir.Split( new string[]{"/log:"}, StringSplitOptions.None )[1];
   
                Application.Run( new Forms.MainForm( Expertmode, COM_Mode, temperatureMode, LogDir_path ) );
            }
            else
            {
                Application.Run( new Forms.MainForm( false, ComMode.DirectD2XX, false, null ) );
            }
        }

        private static void UIThreadExceptionHandler(object sender, System.Threading.ThreadExceptionEventArgs e)
        {

            // The dump is written before the message box, so it exists even if the box is never
            // closed. The handler returns after OK is clicked.
            writeCrashDump(e.Exception);
            MessageBox.Show("An unhandled exception occurs:" + Environment.NewLine + Environment.NewLine
                          + "\"" + e.Exception.Message + "\""+ Environment.NewLine + Environment.NewLine
                          + "An error info is written to " + Environment.NewLine + Constants.DataloggerCrashDumpFile + Environment.NewLine
                          + "Click ok to terminate application."
                          , Application.ProductName
                          , MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static void CurrentDomain_UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            writeCrashDump(e.ExceptionObject as Exception);
            MessageBox.Show("An unhandled exception occurs:" + Environment.NewLine + Environment.NewLine
                          + "\"" + (e.ExceptionObject as Exception).Message + "\""+ Environment.NewLine + Environment.NewLine
                          + "An error info is written to " + Environment.NewLine + Constants.DataloggerCrashDumpFile + Environment.NewLine
                          + "Click ok to terminate application."
                          , Application.ProductName
                          , MessageBoxButtons.OK, MessageBoxIcon.Error);  
        }

        /// <summary>
        /// Each entry starts with three blank lines to separate it from earlier entries in the same
        /// day's file.
        /// </summary>
        static void writeCrashDump(Exception ex) {
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine("### " + DateTime.Now.ToString() + "; Product version: " + Application.ProductVersion + " ###");
            sb.AppendLine();
            sb.AppendLine("Exception message: " + ex.Message);
            sb.AppendLine();
            sb.AppendLine("Exception stack trace: ");
            sb.AppendLine(ex.StackTrace);

            // CreateDirectory does nothing if the folder already exists. AppendAllText creates the
            // file on first use and appends to it after that.
            Directory.CreateDirectory(Constants.DataloggerLogsDir);
            File.AppendAllText(Constants.DataloggerCrashDumpFile, sb.ToString());

        }

    }
}
