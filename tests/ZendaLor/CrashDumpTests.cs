/*
 * Starts the program in simulation mode, makes a paint handler throw once, and checks that the
 * exception reaches both a message box and the crash dump file. The dump path is read from a
 * private constant by reflection, and the old file is deleted first, so the text checked
 * afterwards can only come from this run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests.ZendaLor
{
    public class CrashDumpTests
    {
        [Fact]
        public void An_unhandled_exception_is_written_to_the_crash_dump_and_shown()
        {
            using (var w = MainWindow.StartProgram("/com:sim"))
            {
                string dump = (string)typeof(global::ZendaLor.Forms.MainForm).Assembly.GetType("ZendaLor.Constants")
                    .GetField("DataloggerCrashDumpFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
                File.Delete(dump);
                w.Ui(() =>
                {
                    bool thrown = false;
                    // The flag lets only the first paint throw; later repaints pass.
                    w.Form.Paint += (s, e) => { if (!thrown) { thrown = true; throw new InvalidDataException("broken log line"); } };
                    w.Form.Invalidate();
                });
                var shown = new List<string>();
                // Every box that appears is answered with OK and its text is collected until none
                // shows within three seconds; Result then throws AggregateException, which ends
                // the loop.
                while (true)
                {
                    var box = MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.OK, 3000);
                    try { shown.Add(box.Result); } catch (AggregateException) { break; }
                }
                Assert.NotEmpty(shown);
                Assert.Contains("\"broken log line\"", shown[0]);
                Assert.Contains(dump, shown[0]);
                string text = File.ReadAllText(dump);
                Assert.Contains("Exception message: broken log line", text);
                Assert.Contains("; Product version: 1.4.0", text);
            }
        }
    }
}
