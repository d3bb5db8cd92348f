/*
 * Drives the expert-mode main window by calling its private data-received and stopped handlers
 * directly with recorded text, then waits for the charts, the variables box and the log files each
 * run produces. The first test feeds one learn run, then a second, then a recorded log split by
 * its AufA lines, and finally stops the logger as the user would. The free view and its log appear
 * only after that stop. The second test repeats the open/close processing under a culture with a
 * decimal comma and an empty averaging box, then drops the same file to check the free view
 * values.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using ZendaLor.DataEntities;
using ZendaLor.Managers;

namespace Tests.ZendaLor
{
    public class ExpertProcessingTests
    {
        /// <summary>
        /// Reaches the form's private DataReceived handler through reflection and calls it once per
        /// line with a null sender, as the logger would. The trailing newlines are trimmed first so
        /// no empty last line is fed: "a\nb\n" gives the two calls "a" and "b".
        /// </summary>
        static void Feed(MainWindow w, string text)
        {
            var received = w.Form.GetType().GetMethod("_dataLogger_DataReceived", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            foreach (var line in text.TrimEnd('\n').Split('\n'))
                received.Invoke(w.Form, new object[] { null, line });
        }

        [Fact]
        public void Expert_mode_plots_learn_runs_open_close_runs_and_the_free_view_and_logs_them()
        {
            using (var w = new MainWindow(expert: true, mode: ComMode.DirectD2XX))
            {
                // Split removes the marker it splits on, so lf[0] is the first run without its end
                // line and lf[1] is everything after that marker.
                string[] lf = File.ReadAllText(Path.Combine("Data", "ZendaLor", "expert_LF.txt")).Split(new[] { "LF_EP:E\n" }, StringSplitOptions.None);

                // The marker is added back because the end line is what ends the first run and
                // makes it plot.
                Feed(w, lf[0] + "LF_EP:E\n");
                MainWindow.Wait(() => w.Get<Chart>("chartLF_EP").Series.Count == 2);
                Assert.Equal(5, w.Get<Chart>("chartLF_EP").Series[0].Points.Count);
                Assert.Contains("Lernfahrt=EP", w.Get<TextBox>("tbVarsLF_EP").Text);
                // One log file of this run is expected in the window's date and hour folder, found
                // through the MainWindow.Logs pattern.
                MainWindow.Wait(() => w.Logs("DalraVel_LOG_LF_EP_*.txt").Length == 1);

                Feed(w, lf[1]);
                MainWindow.Wait(() => w.Get<Chart>("chartLF_DM").Series.Count == 2);
                Assert.Equal(5, w.Get<Chart>("chartLF_DM").Series[1].Points.Count);
                MainWindow.Wait(() => w.Logs("DalraVel_LOG_LF_DM_*.txt").Length == 1);

                // A recorded log from another test class is fed through the same handler, one line
                // at a time.
                Feed(w, File.ReadAllText(D2xxLoggingTests.LogFile(1)));
                // AufA,1 handed the (empty) run before it to a thread of its own: it has drawn before the next run comes
                MainWindow.Wait(() => !w.Get<System.Threading.Thread>("_blockThread").IsAlive);
                // A second AufA line ends the run opened by the fed log, so the open/close chart
                // can draw it.
                Feed(w, "AufA,2");
                MainWindow.Wait(() => w.Get<Chart>("chartAufZu").Series.Count == 2 && w.Get<Chart>("chartAufZu").Series[0].Points.Count > 0);

                // Calls the private stopped handler with the window's own logger and Caller set to
                // User, as a user-pressed stop would arrive.
                w.Form.GetType().GetMethod("_dataLogger_Stopped", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(w.Form, new object[] { w.Get<IDataLogger>("_dataLogger"), new StoppedEventArgs() { Caller = CallerMethod.User } });
                MainWindow.Wait(() => w.Get<Chart>("chartFreeMode").Series.Count == 2);
                Assert.True(w.Get<Chart>("chartFreeMode").Series[0].Points.Count > 0);
                // The name filter drops the two learn-run logs from the earlier steps.
                // SingleOrDefault gives null while no file exists and throws if several match;
                // Wait swallows both and keeps polling until it times out.
                var free = MainWindow.Wait(() => w.Logs("DalraVel_LOG_*.txt").Where(f => !f.Contains("_LF_")).SingleOrDefault());
                Assert.StartsWith("LF_EP:O", File.ReadAllText(free));
            }
        }

        [Fact]
        public void Under_a_comma_culture_and_with_an_empty_averaging_box_runs_are_plotted_with_their_point_decimals()
        {
            // The default thread culture applies to threads started after this, including the
            // window's UI thread, so number text there is read with a decimal comma. The finally
            // block resets it to null so later tests run under the default culture.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (var w = new MainWindow(expert: true, mode: ComMode.DirectD2XX))
                {
                    // The averaging box is emptied on the UI thread before any data arrives.
                    w.Ui(() => w.Get<TextBox>("tbCurrAvg").Text = "");
                    Feed(w, File.ReadAllText(D2xxLoggingTests.LogFile(1)));
                    MainWindow.Wait(() => !w.Get<System.Threading.Thread>("_blockThread").IsAlive);
                    Feed(w, "AufA,2");
                    var aufzu = w.Get<Chart>("chartAufZu");
                    MainWindow.Wait(() => aufzu.Series.Count == 2);
                    Assert.Equal(50, aufzu.Series[0].Points[1].YValues[0]); // Pos-ist 150.0 less EndZu 100.0

                    // Dropping the same log loads it into the free view through the drag-drop
                    // handler.
                    LoadLogTests.Drop(w, Path.GetFullPath(D2xxLoggingTests.LogFile(1)));
                    var free = w.Get<Chart>("chartFreeMode");
                    MainWindow.Wait(() => free.Series.Count == 2);
                    // The first two Y values of the log must read as 100.0 and 150.0, with their
                    // point decimals, not the values a comma culture would make of them.
                    Assert.Equal(new[] { 100.0, 150.0 }, free.Series[0].Points.Take(2).Select(p => p.YValues[0]));
                }
            }
            finally { CultureInfo.DefaultThreadCurrentCulture = null; }
        }
    }
}
