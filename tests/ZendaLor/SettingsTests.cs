/*
 * Saves, exports, resets and imports the settings through the settings form's button handlers
 * across two windows. It checks that the settings file holds the saved values, the export copy
 * matches the file and a new window reads the file at start. It also checks that reset brings back
 * the defaults and that import restores the exported values. Both files are deleted afterwards so
 * other tests start from defaults.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using ZendaLor.Forms;

namespace Tests.ZendaLor
{
    public class SettingsTests
    {
        /// <summary>
        /// Presses a settings button and answers what it opens: a file dialog given dialogFile, if
        /// not null, then one message box per entry of boxes, in order. Each box is answered and
        /// awaited before the next is looked for, so two boxes in a row get separate answers.
        /// answers.Wait makes the call fail if an expected box never came.
        /// </summary>
        static void Click(MainWindow w, SettingsForm s, string button, string dialogFile, params DialogResult[] boxes)
        {
            var file = dialogFile == null ? null : MainWindow.Answer("DialogForm", f => MainWindow.ChooseFile(f, dialogFile));
            var answers = System.Threading.Tasks.Task.Run(() =>
            {
                foreach (var result in boxes)
                    MainWindow.Answer("MessageBoxForm", f => f.DialogResult = result).Wait();
            });
            w.Call(s, button, null, EventArgs.Empty);
            answers.Wait();
        }

        [Fact]
        public void Settings_are_saved_read_at_start_exported_reset_and_imported()
        {
            // Running MainWindow's static constructor first points the program's settings paths at
            // the temporary folder before the path is read here.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MainWindow).TypeHandle);
            string file = (string)typeof(SettingsForm).Assembly.GetType("ZendaLor.Constants").GetField("DataloggerSettingsFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            string exported = Path.Combine(Path.GetTempPath(), "zendalor-exported-settings.xml");
            try
            {
                using (var w = new MainWindow())
                {
                    var s = w.Get<SettingsForm>("_settingsForm");
                    w.Ui(() =>
                    {
                        MainWindow.Get<PictureBox>(s, "pbM1CurrentSerieColor").BackColor = Color.Purple;
                        MainWindow.Get<TextBox>(s, "tbDatalogsOutputDir").Text = "/tmp/zendalor-logs";
                    });
                    // Saving shows one message box.
                    Click(w, s, "btnSave_Click", null, DialogResult.OK);
                    // The settings file must contain the output folder typed in above.
                    Assert.Contains("<DatalogsOutputDir>/tmp/zendalor-logs</DatalogsOutputDir>", File.ReadAllText(file));
                    Click(w, s, "btnExport_Click", exported, DialogResult.OK);
                    // The export is compared against the saved file byte for byte as text.
                    Assert.Equal(File.ReadAllText(file), File.ReadAllText(exported));
                }
                using (var w = new MainWindow())
                {
                    var s = w.Get<SettingsForm>("_settingsForm");
                    // A second window reads the saved file at start, so the purple color set in
                    // the first window is back.
                    Assert.Equal(Color.Purple.ToArgb(), s.Settings.M1SerieCurrentColor.ToArgb());

                    // Reset asks twice, and both boxes are answered OK.
                    Click(w, s, "btnReset_Click", null, DialogResult.OK, DialogResult.OK);
                    Assert.Equal(Color.Red.ToArgb(), s.Settings.M1SerieCurrentColor.ToArgb());
                    // Reset also rewrites the settings file without the saved folder.
                    Assert.DoesNotContain("/tmp/zendalor-logs", File.ReadAllText(file));

                    // Import of the exported file shows no message box here.
                    Click(w, s, "btnImport_Click", exported);
                    Assert.Equal(Color.Purple.ToArgb(), s.Settings.M1SerieCurrentColor.ToArgb());
                    Assert.Equal("/tmp/zendalor-logs", MainWindow.Get<TextBox>(s, "tbDatalogsOutputDir").Text);
                }
            }
            finally
            {
                // The settings file is shared by every window, so it is removed to avoid carrying
                // values into other tests.
                File.Delete(file);
                File.Delete(exported);
            }
        }
    }
}
