/*
 * Covers data logging over the direct D2XX link against a Drive peer. Connected opens the window
 * and connects through the menu, StartStop clicks the logger button, and each test then watches
 * text boxes, charts, log files and the requests the drive received. Start sends 0xF5 and stop
 * sends 0xF6, and the tests count these on the Drive side. Results are awaited with
 * MainWindow.Wait because the received lines are handled off the test thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Tests.Helpers;
using Xunit;
using ZendaLor.DataEntities;
using ZendaLor.Managers;

namespace Tests.ZendaLor
{
    public class D2xxLoggingTests
    {
        /// <summary>
        /// The recorded log files lie in one dated folder; n counts from 1 in name order.
        /// </summary>
        public static string LogFile(int n) => Directory.GetFiles(Path.Combine("Data", "ZendaLor", "logs", "20261218", "10"))
            .OrderBy(f => f).ElementAt(n - 1);

        /// <summary>Opens a window in d2xx mode and connects the drive played by drive, as DalraVel > Connect does.</summary>
        internal static MainWindow Connected(LoopbackPeer peer, bool expert = false)
        {
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "DV0001,DalraVel USB," + peer.Endpoint);
            var w = new MainWindow(expert, ComMode.DirectD2XX);
            var connect = w.Get<ToolStripMenuItem>("tsmiConnect");
            w.Call("tsmiConnect_DropDownOpening", connect, EventArgs.Empty);
            ToolStripItem item = null;
            // The drop-down item is read on the UI thread that owns the menu.
            w.Ui(() => item = connect.DropDownItems[0]);
            Assert.Equal("0 - DalraVel USB (DV0001)", item.Text);
            w.Call("tsmiConnect_DropDownItemClicked", connect, new ToolStripItemClickedEventArgs(item));
            return w;
        }

        internal static void StartStop(MainWindow w)
        {
            var logger = w.Get<IDataLogger>("_dataLogger");
            w.Call(logger, "btnLoggerStartStop_Click", MainWindow.Get<Button>(logger, "btnLoggerStartStop"), EventArgs.Empty);
        }

        [Fact]
        public void Logging_over_usb_fills_actual_values_charts_and_log_files()
        {
            // a garbled line (a line end lost) first: the live values go on after it
            var drive = new Drive("M1:Pos-ist,300.0M1:IEnd-mA,250\nM1:T-ist,25\n" + File.ReadAllText(LogFile(1)) + "AufA,2\n");
            using (var peer = new LoopbackPeer(drive.Serve))
            using (var w = Connected(peer))
            {
                StartStop(w);
                Assert.True(drive.Got(0xF5));
                Assert.Contains("Datenlogger starten.. fertig", w.Get<TextBox>("tbStatus").Text);

                // The garbled line and the live cycle both send 300.0, so a shown 200.00 can only
                // come from the recorded lines of the file.
                MainWindow.Wait(() => w.Get<TextBox>("tbActualPos").Text == "200.00");
                Assert.Equal("250", w.Get<TextBox>("tbActualCurrent").Text);
                var auf = w.Get<Chart>("chartAuf");
                MainWindow.Wait(() => auf.Series.Count == 2);
                Assert.Equal(8, auf.Series[0].Points.Count);
                var zu = w.Get<Chart>("chartZu"); // drawn after the Auf chart, in a step of its own
                MainWindow.Wait(() => zu.Series.Count == 2);
                Assert.Equal(8, zu.Series[0].Points.Count);

                var log = MainWindow.Wait(() => w.Logs("DalraVel_LOG_*.txt").FirstOrDefault(f => File.ReadAllText(f).StartsWith("AufA,1")));
                Assert.Equal(File.ReadAllText(LogFile(1)), File.ReadAllText(log));

                // The question about unsaved data is answered Yes before the stop click that
                // raises it, and its text is checked afterwards.
                var unsaved = MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
                StartStop(w);
                Assert.Contains("Daten", unsaved.Result);
                Assert.True(drive.Got(0xF6));
                // After Yes, the unfinished data is saved as exactly one UNKNOWN log.
                Assert.Single(w.Logs("DalraVel_UNKNOWN_LOG_*.txt"));
                Assert.Contains("Datenlogger stoppen.. fertig", w.Get<TextBox>("tbStatus").Text);
            }
        }

        [Fact]
        public void Runs_that_come_in_one_write_go_each_to_a_log_file_of_its_own()
        {
            // Four complete runs, each opened by AufA,n and closed by AufE,n, with temperatures 31
            // to 34 so that every run's text differs; the trailing AufA,5 opens a fifth run that
            // never ends and is not expected among the four logs.
            var runs = Enumerable.Range(1, 4).Select(n => string.Format("AufA,{0}\nM1:EndAuf,700.0\nM1:EndZu,100.0\nM1:T-ist,{1}\nM1:Pos-ist,150.0\nM1:IEnd-mA,12\nAufE,{0}\n", n, 30 + n)).ToArray();
            // OneWrite sends all runs in a single write, so the reader has to split them at their
            // markers rather than by arrival.
            var drive = new Drive(string.Concat(runs) + "AufA,5\n") { OneWrite = true };
            using (var peer = new LoopbackPeer(drive.Serve))
            using (var w = Connected(peer))
            {
                StartStop(w);
                string[] logs = null;
                MainWindow.Wait(() => (logs = w.Logs("DalraVel_LOG_*.txt").Select(File.ReadAllText).Where(t => t.StartsWith("AufA,")).ToArray()).Length == 4);
                // Sorting by text makes the comparison independent of file names and creation
                // order.
                Assert.Equal(runs, logs.OrderBy(t => t));
            }
        }

        [Fact]
        public void Stop_and_disconnect_come_back_while_the_reader_waits_for_the_busy_ui_thread()
        {
            var drive = new Drive(File.ReadAllText(LogFile(1)) + "AufA,2\n");
            using (var peer = new LoopbackPeer(drive.Serve))
            using (var w = Connected(peer))
            {
                w.Ui(() => w.Get<CheckBox>("chkEnableLogging").Checked = false); // no question about unsaved data
                var button = MainWindow.Get<Button>(w.Get<IDataLogger>("_dataLogger"), "btnLoggerStartStop");
                // the drive's first lines come while the UI thread is busy: the reader hands them on through it and waits
                StartStop(w);
                // The UI thread sleeps and then clicks stop itself, so the stop arrives while the
                // reader is still waiting on that thread; exactly one 0xF6 shows the stop went
                // through.
                w.Ui(() => { Thread.Sleep(1000); button.PerformClick(); });
                Assert.Equal(1, drive.Count(0xF6));
                StartStop(w);
                // Disconnect during the same wait also has to stop the logger: a second 0xF6
                // reaches the drive.
                w.Ui(() => { Thread.Sleep(1000); w.Get<ToolStripMenuItem>("tsmiDisconnect").PerformClick(); });
                Assert.Equal(2, drive.Count(0xF6));
            }
        }

        [Fact]
        public void A_drive_that_refuses_the_logger_is_asked_twice_and_the_logger_stays_stopped()
        {
            // This acknowledge frame differs from Drive's default in two bytes, so the logger is
            // refused; it sends the start request twice and then reports that it cannot switch on.
            var drive = new Drive("") { Ack = new byte[] { 0xF1, (byte)'K', (byte)'E', (byte)'F', (byte)'*', (byte)'F', (byte)'B', 0x0A } };
            using (var peer = new LoopbackPeer(drive.Serve))
            using (var w = Connected(peer))
            {
                StartStop(w);
                Assert.Equal(2, drive.Count(0xF5));
                Assert.Contains("DalraVel Logger-Ausgabe kann nicht eingeschaltet werden", w.Get<TextBox>("tbStatus").Text);
                // The button's Tag holds the logger's control object, whose State must remain
                // Stopped.
                Assert.Equal(DataLoggerState.Stopped, ((DataLoggerCtrl)MainWindow.Get<Button>(w.Get<IDataLogger>("_dataLogger"), "btnLoggerStartStop").Tag).State);
            }
        }
    }
}
