/*
 * Drops recorded logs on the main window by calling its private drag-drop handler. It checks that
 * two consecutive files are merged onto the plots with a start time, that the same files in
 * reverse order load without one, and that a temperature log is refused with a message.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace Tests.ZendaLor
{
    public class LoadLogTests
    {
        /// <summary>
        /// Builds a FileDrop data object from the given paths and calls the form's drag-drop
        /// handler on the UI thread, with the form itself as sender.
        /// </summary>
        internal static void Drop(MainWindow w, params string[] files) =>
            w.Call("MainForm_DragDrop", w.Form, new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

        [Fact]
        public void Dropped_consecutive_files_are_merged_onto_the_plots_with_their_start_time()
        {
            using (var w = new MainWindow())
            {
                // File 1 followed by file 2 counts as consecutive.
                Drop(w, Path.GetFullPath(D2xxLoggingTests.LogFile(1)), Path.GetFullPath(D2xxLoggingTests.LogFile(2)));
                MainWindow.Wait(() => w.Get<Chart>("chartZu").Series.Count == 2);
                Assert.Equal("ZendaLor ((Merged XY data input))", (string)w.Call("get_Text"));
                Assert.Equal(8, w.Get<Chart>("chartAuf").Series[0].Points.Count);
                Assert.True(w.Get<bool>("_crosshair_time_ena"));
                // The start time lies 16 × 25 = 400 ms before the second stamp shown, so a stamp
                // of 10:30:15.000 gives 10:30:14.600.
                Assert.Equal(new DateTime(2026, 12, 18, 10, 30, 15).AddMilliseconds(-16 * 25), w.Get<DateTime>("_startLogTimestamp"));
            }
        }

        [Fact]
        public void Files_that_are_not_consecutive_load_without_a_start_time()
        {
            using (var w = new MainWindow())
            {
                // The same two files in reverse order are not consecutive, so no time crosshair is
                // enabled.
                Drop(w, Path.GetFullPath(D2xxLoggingTests.LogFile(2)), Path.GetFullPath(D2xxLoggingTests.LogFile(1)));
                MainWindow.Wait(() => w.Get<Chart>("chartZu").Series.Count == 2);
                Assert.False(w.Get<bool>("_crosshair_time_ena"));
            }
        }

        [Fact]
        public void A_temperature_log_needs_the_temperature_switch()
        {
            using (var w = new MainWindow())
            {
                string file = Path.Combine(w.OutputDir, "DalraVel_TEMPERATURELOG_101500.txt");
                File.WriteAllText(file, "T1:21.5:2026-12-18T10:15:00.000Z\n");
                // The answering task starts before the drop, because the drop handler shows its
                // box modally and the drop call blocks until it is answered.
                var message = MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.OK);
                Drop(w, file);
                Assert.Contains("temperature", message.Result);
            }
        }
    }
}
