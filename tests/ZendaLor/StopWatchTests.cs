/*
 * Drives the main form's time measurement through its private handlers, reached by reflection. It
 * opens the stopwatch window from the menu, feeds drive status lines to the data handler, and
 * checks that the mode label goes to "Closing" and then "Closed". It also checks that the timer
 * stops within the expected range and that a later trigger is ignored. F11 closes the window, and
 * the main form's F11 opens it again; the logger's watchdog is Disabled while the window shows and
 * Alarm after it closes.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZendaLor.DataEntities;
using ZendaLor.Forms;
using ZendaLor.Managers;

namespace Tests.ZendaLor
{
    public class StopWatchTests
    {
        [Fact]
        public void The_stopwatch_times_a_run_between_the_drive_triggers_and_F11_opens_and_closes_it()
        {
            using (var w = new MainWindow(mode: ComMode.DirectD2XX))
            {
                var received = w.Form.GetType().GetMethod("_dataLogger_DataReceived", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                var watch = w.Get<StopWatchForm>("_stopwatchForm");
                var mode = MainWindow.Get<Label>(watch, "lblMeasurementMode");
                var menu = w.Form.GetType().GetMethod("menuStartTimeMeasurement_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                // The handler is queued on the UI thread, so the test thread stays free to poll
                // for the window while the dialog runs.
                w.Form.BeginInvoke(new Action(() => menu.Invoke(w.Form, new object[] { null, EventArgs.Empty })));
                MainWindow.Wait(() => watch.Visible);
                Assert.Equal(WatchDogMode.Disabled, w.Get<IDataLogger>("_dataLogger").WDMode);

                received.Invoke(w.Form, new object[] { null, "M1:R_AUF0" });
                MainWindow.Wait(() => mode.Text == "Closing");
                // This pause sets the lower bound of the 300 to 2000 ms range checked below.
                Thread.Sleep(300);
                received.Invoke(w.Form, new object[] { null, "M1:R_ZU1" });
                MainWindow.Wait(() => mode.Text == "Closed");
                var elapsed = w.Get<Stopwatch>("_swTimeMeasurement");
                Assert.False(elapsed.IsRunning);
                Assert.InRange(elapsed.ElapsedMilliseconds, 300, 2000);

                // A further trigger after the run has closed must leave the label at "Closed"; the
                // 100 ms pause gives the form time to react before the check.
                received.Invoke(w.Form, new object[] { null, "M1:R_AUF1" });
                Thread.Sleep(100);
                Assert.Equal("Closed", mode.Text);

                w.Call(watch, "OnKeyDown", new KeyEventArgs(Keys.F11));
                MainWindow.Wait(() => !watch.Visible);
                // Closing the window hands the watchdog back to Alarm; waiting for both keeps the
                // next asserts from racing the UI thread.
                MainWindow.Wait(() => w.Get<IDataLogger>("_dataLogger").WDMode == WatchDogMode.Alarm);
                Assert.True((bool)w.Call("get_Enabled")); // the stopwatch's dialog has ended

                w.Ui(() => w.Get<ToolStripMenuItem>("tsmiStartTimeMeasurement").Enabled = true); // as a started logger does
                var f11 = w.Form.GetType().GetMethod("MainForm_KeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                w.Form.BeginInvoke(new Action(() => f11.Invoke(w.Form, new object[] { null, new KeyEventArgs(Keys.F11) })));
                MainWindow.Wait(() => watch.Visible);
                Assert.Equal(WatchDogMode.Disabled, w.Get<IDataLogger>("_dataLogger").WDMode);
                w.Call(watch, "OnKeyDown", new KeyEventArgs(Keys.F11));
                MainWindow.Wait(() => !watch.Visible && w.Get<IDataLogger>("_dataLogger").WDMode == WatchDogMode.Alarm);
                // Disposed on the UI thread, which owns the window.
                w.Ui(watch.Dispose);
            }
        }
    }
}
