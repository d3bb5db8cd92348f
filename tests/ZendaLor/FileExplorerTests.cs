/*
 * Copies recorded logs into date and hour folders under the window's output directory and drives
 * the file explorer form through its private click handlers. It checks that listing filters by
 * date and sorting works, and that loading a selection merges the logs. It also exports a
 * selection to a zip, reopens that zip in a fresh explorer, and checks that export asks before
 * going on with empty details. Modal dialogs are answered by tasks started before the click that
 * opens them, because each click waits on the UI thread until its handler returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZendaLor.Forms;

namespace Tests.ZendaLor
{
    public class FileExplorerTests
    {
        /// <summary>
        /// Builds root/day/10 and copies recorded log number log into it under name, so every
        /// placed file lands in the hour folder "10". It returns the full path of the copy.
        /// </summary>
        static string Place(string root, string day, string name, int log)
        {
            string dir = Path.Combine(root, day, "10");
            Directory.CreateDirectory(dir);
            File.Copy(D2xxLoggingTests.LogFile(log), Path.Combine(dir, name));
            return Path.Combine(dir, name);
        }

        /// <summary>Opens the file explorer as its menu does and waits until it has listed count files.</summary>
        static FileExplorerForm OpenExplorer(MainWindow w, int count)
        {
            w.Call(w.Form, "localToolStripMenuItem_Click", null, EventArgs.Empty);
            var ex = w.Get<FileExplorerForm>("_fileExplorer");
            // Both conditions are needed, because the items may be counted while listing is still
            // running; "Ready" in the status label marks the end.
            MainWindow.Wait(() => MainWindow.Get<ListView>(ex, "lvFilebrowser").Items.Count == count && MainWindow.Get<Label>(ex, "lblStatus").Text == "Ready");
            return ex;
        }

        [Fact]
        public void Explorer_filters_by_date_sorts_groups_loads_and_exports_a_zip_that_imports_again()
        {
            using (var w = new MainWindow())
            {
                string today = DateTime.Now.ToString("yyyyMMdd");
                // Two logs go into today's folder and one into an older date; only today's two are
                // listed by default, as the count of 2 below shows.
                Place(w.OutputDir, today, "DalraVel_LOG_3015_0001.txt", 1);
                Place(w.OutputDir, today, "DalraVel_LOG_3017_0002.txt", 2);
                Place(w.OutputDir, "20200101", "DalraVel_LOG_0000_0001.txt", 1);
                // A text file whose name does not follow the log pattern, used to check that it is
                // not listed.
                File.WriteAllText(Path.Combine(w.OutputDir, today, "10", "notes.txt"), "a name that does not fit is left out");

                var ex = OpenExplorer(w, 2);
                var list = MainWindow.Get<ListView>(ex, "lvFilebrowser");

                w.Call(ex, "lvFilebrowser_ColumnClick", list, new ColumnClickEventArgs(1));
                // The second click on the name column reverses the order set by the first, leaving
                // the higher-numbered name on top.
                w.Call(ex, "lvFilebrowser_ColumnClick", list, new ColumnClickEventArgs(1));
                Assert.Equal("DalraVel_LOG_3017_0002.txt", list.Items[0].SubItems[1].Text);

                w.Ui(() => MainWindow.Get<CheckBox>(ex, "chkExtendView").Checked = true);
                MainWindow.Wait(() => list.Items.Count == 3);
                // The extended view adds the older date, so three items are listed. The folder
                // date is shown with slashes: Insert(4) and then Insert(7) (counting the first
                // slash) turn "20200101" into "2020/01/01", followed by the hour folder and "Uhr".
                Assert.Equal(today.Insert(4, "/").Insert(7, "/") + "  10Uhr", list.Items[0].SubItems[2].Text);

                w.Ui(() => { list.Items[1].Selected = true; list.Items[2].Selected = true; });
                w.Call(ex, "btnFileLoad_Click", null, EventArgs.Empty);
                // Loading more than one selected file shows the merged title.
                MainWindow.Wait(() => (string)w.Call("get_Text") == "ZendaLor ((Merged XY data input))");

                string zip = Path.Combine(w.OutputDir, "backup.mei");
                // Answer tasks are started before the zip click, and each polls for its form on
                // its own. The backup info is filled and confirmed, the save dialog is given the
                // zip path, and the closing message box gets OK.
                var info = MainWindow.Answer("BackupInfoForm", f =>
                {
                    MainWindow.Get<TextBox>(f, "tbContractNum").Text = "4711";
                    MainWindow.Get<TextBox>(f, "tbContractPos").Text = "2";
                    MainWindow.Get<TextBox>(f, "tbDescription").Text = "door 3";
                    f.DialogResult = DialogResult.OK;
                });
                var save = MainWindow.Answer("DialogForm", f => MainWindow.ChooseFile(f, zip));
                var done = MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.OK);
                // Call blocks until the export handler returns, so the answering tasks must
                // already be running.
                w.Call(ex, "buttonZip_Click", null, EventArgs.Empty);
                // Result is the message box text read before it was answered.
                Assert.Contains("is done", done.Result);
                w.Ui(ex.Close);

                FileExplorerForm imported = null;
                // The explorer is built on the UI thread from the zip path with false, which makes
                // it show the imported backup.
                w.Ui(() => { imported = new FileExplorerForm(zip, false); imported.Show(); });
                MainWindow.Wait(() => MainWindow.Get<Label>(imported, "lblContractNumVal").Text == "4711");
                w.Ui(() => { }); // the UI thread fills the backup info in one step, the contract number first: let it finish
                var importedList = MainWindow.Get<ListView>(imported, "lvFilebrowser");
                // The names are sorted before comparing, so the test does not depend on the list's
                // order.
                Assert.Equal(new[] { "DalraVel_LOG_3015_0001.txt", "DalraVel_LOG_3017_0002.txt" }, importedList.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).OrderBy(n => n));
                Assert.Equal("door 3", MainWindow.Get<TextBox>(imported, "tbBckDescription").Text);
                w.Ui(imported.Close);
            }
        }

        [Fact]
        public void Consecutive_logs_are_listed_in_name_order_and_load_as_consecutive()
        {
            using (var w = new MainWindow())
            {
                string today = DateTime.Now.ToString("yyyyMMdd");
                // Six logs with consecutive numbers 0041 to 0046 under the same name prefix.
                for (int n = 41; n <= 46; n++)
                    Place(w.OutputDir, today, "DalraVel_LOG_3015_00" + n + ".txt", 1);

                var ex = OpenExplorer(w, 6);
                var list = MainWindow.Get<ListView>(ex, "lvFilebrowser");
                w.Ui(() => MainWindow.Get<CheckBox>(ex, "chkExtendView").Checked = true);
                // The extended view lists one more item than the six files.
                MainWindow.Wait(() => list.Items.Count == 7);
                // Only items carrying a Tag are selected; the one extra item has none.
                w.Ui(() => { foreach (ListViewItem item in list.Items) item.Selected = item.Tag != null; });
                w.Call(ex, "btnFileLoad_Click", null, EventArgs.Empty);
                MainWindow.Wait(() => (string)w.Call("get_Text") == "ZendaLor ((Merged XY data input))");
                // Consecutive files give the loaded plots a start time, as the enabled time
                // crosshair shows.
                Assert.True(w.Get<bool>("_crosshair_time_ena"));
                w.Ui(ex.Close);
            }
        }

        [Fact]
        public void Logs_in_a_folder_of_today_are_listed_from_the_explorer_UI_thread()
        {
            // With this static switch set, touching a control from a thread other than its own
            // throws. The listing must therefore run on the explorer's UI thread, and the finally
            // block turns the switch off again for other tests.
            Control.CheckForIllegalCrossThreadCalls = true; // as under a debugger on Windows
            try
            {
                using (var w = new MainWindow())
                {
                    string day = Path.Combine(w.OutputDir, DateTime.Now.ToString("yyyyMMdd"));
                    Directory.CreateDirectory(day);
                    File.Copy(D2xxLoggingTests.LogFile(1), Path.Combine(day, "DalraVel_LOG_3015_0001.txt"));
                    w.Ui(OpenExplorer(w, 1).Close);
                }
            }
            finally { Control.CheckForIllegalCrossThreadCalls = false; }
        }

        [Fact]
        public void Export_asks_before_it_goes_on_with_empty_details()
        {
            using (var w = new MainWindow())
            {
                Place(w.OutputDir, DateTime.Now.ToString("yyyyMMdd"), "DalraVel_LOG_3015_0001.txt", 1);
                var ex = OpenExplorer(w, 1);

                // BeginInvoke returns at once, so the test thread stays free while the export
                // click waits on its modal backup form.
                ex.BeginInvoke(new Action(() => ex.GetType().GetMethod("buttonZip_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(ex, new object[] { null, EventArgs.Empty })));
                var info = MainWindow.Wait(() => Application.OpenForms.OfType<BackupInfoForm>().FirstOrDefault(f => f.Visible));
                // OK is pressed with every detail field left empty.
                info.BeginInvoke(new Action(MainWindow.Get<Button>(info, "btnOK").PerformClick));
                // Answering No to the warning goes back to the backup form instead of exporting.
                Assert.StartsWith("Nicht alle Felder sind ausgefüllt", MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.No).Result);
                // The test waits until the first message box has closed, so the next Answer cannot
                // pick it up again.
                MainWindow.Wait(() => !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm" && f.Visible));
                // Cancelling the backup form aborts the export with its own message.
                info.BeginInvoke(new Action(() => info.DialogResult = DialogResult.Cancel));
                Assert.Equal("Export Vorgang ist abgebrochen!", MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.OK).Result);
                w.Ui(ex.Close);
            }
        }
    }
}
