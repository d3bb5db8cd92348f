/*
 * Checks the data logger's watchdog after shortening its data timeout to 500 ms. With logging on,
 * the mode is Alarm, and a timeout saves the received buffer to a log and reports it in the status
 * box. The user then stops the logger and declines the unsaved-data question. With logging off,
 * the mode is StopLogger, and a timeout stops the logger, shows a message, sends 0xF6 to the drive
 * and leaves the button's control in Stopped.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Tests.Helpers;
using Xunit;
using ZendaLor.DataEntities;
using ZendaLor.Managers;

namespace Tests.ZendaLor
{
    public class WatchdogTests
    {
        /// <summary>Shortens the logger's data timeout to ms, as its timer would take it from _dataTimeout.</summary>
        static void ShortTimeout(MainWindow w, int ms)
        {
            // Both the field and the running timer's Interval are set, so the shorter wait holds
            // now and whenever the interval is taken from the field again.
            var logger = w.Get<IDataLogger>("_dataLogger");
            logger.GetType().GetField("_dataTimeout", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(logger, (double)ms);
            MainWindow.Get<System.Timers.Timer>(logger, "_tmrDataTimeout").Interval = ms;
        }

        [Fact]
        public void A_data_timeout_with_logging_on_alarms_and_saves_what_was_received()
        {
            var drive = new Drive("");
            using (var peer = new LoopbackPeer(drive.Serve))
            using (var w = D2xxLoggingTests.Connected(peer))
            {
                Assert.Equal(WatchDogMode.Alarm, w.Get<IDataLogger>("_dataLogger").WDMode);
                ShortTimeout(w, 500);
                D2xxLoggingTests.StartStop(w);
                MainWindow.Wait(() => w.Get<TextBox>("tbStatus").Text.Contains("Watchdog-Timeout: Der Pufferinhalt wurde gespeichert"));
                // The earliest saved log must begin with the drive's cycle, showing that the alarm
                // saved what had been received.
                Assert.StartsWith(Drive.Cycle, File.ReadAllText(w.Logs("DalraVel_UNKNOWN_LOG_*.txt").OrderBy(f => f).First()));

                // The answer is set up before the stop so the dialog asking about unsaved data is
                // closed with No; the wait below ends once it has been answered.
                var unsaved = MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.No);
                // the alarm has just saved the buffer: the user stops once the drive's next cycle is in it, seen and
                // stopped in one go on the UI thread, where the next alarm would save it again
                var logger = w.Get<IDataLogger>("_dataLogger");
                w.Ui(() =>
                {
                    MainWindow.Wait(() => w.Get<StringBuilder>("_sbread").Length > 0);
                    logger.GetType().GetMethod("btnLoggerStartStop_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(logger, new object[] { MainWindow.Get<Button>(logger, "btnLoggerStartStop"), EventArgs.Empty });
                });
                unsaved.Wait();
            }
        }

        [Fact]
        public void A_data_timeout_with_logging_off_stops_the_logger()
        {
            var drive = new Drive("");
            using (var peer = new LoopbackPeer(drive.Serve))
            using (var w = D2xxLoggingTests.Connected(peer))
            {
                w.Ui(() => w.Get<CheckBox>("chkEnableLogging").Checked = false);
                Assert.Equal(WatchDogMode.StopLogger, w.Get<IDataLogger>("_dataLogger").WDMode);
                ShortTimeout(w, 500);
                // Registered before the run because the stop message appears during it; its Result
                // holds the message text.
                var stopped = MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.OK);
                D2xxLoggingTests.StartStop(w);
                Assert.Contains("Datenlogger ist gestoppt.", stopped.Result);
                MainWindow.Wait(() => drive.Got(0xF6));
                // The start/stop button's Tag carries the control whose State tells whether the
                // logger has stopped.
                Assert.Equal(DataLoggerState.Stopped, ((DataLoggerCtrl)MainWindow.Get<Button>(w.Get<IDataLogger>("_dataLogger"), "btnLoggerStartStop").Tag).State);
            }
        }
    }
}
