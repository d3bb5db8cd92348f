/*
 * Lists text log files from a folder tree of yyyyMMdd directories, some with two-character hour
 * subfolders, filters them by a start and end date-time, and lets the user load, view, reveal or
 * export them. In local mode the folder is read directly, and the first load is queued from Load
 * through BeginInvoke. In extern mode a password-protected zip is extracted on a background task
 * into a temp folder, and Zip_ExtractProgress starts the load when extraction reaches 100 percent.
 * fileFilter chooses the files, and loadListViewItem or loadListViewItemEx adds the rows. Each
 * file row carries a LogfileInfo in Tag, while hour-group header rows have a null Tag, and
 * selection, context-menu and export logic all rely on that difference. Selected paths leave the
 * form through the DatafileInvoked event.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using Ionic.Zip;
using System.Collections.Generic;
using System.Diagnostics;
using ZendaLor.Helpers;
using System.Linq;
using static ZendaLor.Helpers.Common;
using static ZendaLor.Constants;
using ZendaLor.DataEntities;
using System.Text;
using System.Globalization;

namespace ZendaLor.Forms
{
    public partial class FileExplorerForm : Form
    {
        #region Private members
        /// <summary>
        /// Sort state for the list; btnLoadDB_Click resets it on every reload, and column clicks
        /// are ignored in extended view.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter;
        /// <summary>
        /// Root of the date-folder tree: the given folder in local mode, or the extraction folder
        /// in extern mode, where FormClosing also deletes it; export strips this prefix from file
        /// paths.
        /// </summary>
        private string _sourceFolder;

        /// <summary>
        /// Default filter start is midnight of the current day, read when the form is built.
        /// </summary>
        private readonly DateTime dtFltrStart = new DateTime(today.Year, today.Month, today.Day, 00, 00, 00);
        /// <summary>
        /// Default filter end is 23:59 of the current day; the constructor adds 59 seconds to it
        /// for the end-time picker.
        /// </summary>
        private readonly DateTime dtFltrEnd = new DateTime(today.Year, today.Month, today.Day, 23, 59, 00);
        /// <summary>
        /// Reads DateTime.Now on every access; nothing is cached.
        /// </summary>
        private static DateTime today => DateTime.Now;
        /// <summary>
        /// Set when the form is built with local = false; FormClosing uses it to decide whether to
        /// delete the extraction folder.
        /// </summary>
        private bool _externsrc = false;
        #endregion

        #region C'tor
        /// <summary>
        /// dataSource is the folder path when local is true and the zip file path otherwise.
        /// </summary>
        public FileExplorerForm(string dataSource, bool local = true)
        {
            InitializeComponent();

            // The action buttons stay disabled until lvFilebrowser_SelectedIndexChanged sees a
            // selection.
            btnFileLoad.Enabled = false;
            btnFileView.Enabled = false;
            btnFileExplore.Enabled = false;

            _externsrc = !local;
            lblStatus.Text = String.Empty;

            // UI
            if (local)
            {
                lblDatabasePath.Text = "(Local)";
            }
            else
            {
                lblDatabasePath.Text = "(Extern) " + dataSource;
                pnlDatabaseSrc.BackColor = Color.LightGray;
                // Extern mode moves the list and the control panel 70 pixels down, which uncovers
                // the area below the database bar where the contract number, contract position and
                // description controls sit.
                lvFilebrowser.Top = lvFilebrowser.Top + 70;
                lvFilebrowser.Height = lvFilebrowser.Height - 70;

                pnlControl.Top = pnlControl.Top + 70;
            }

            // Only hours and minutes are shown, but fileFilter still reads the Second part of
            // these values.
            dtpStartTime.Format = DateTimePickerFormat.Custom;
            dtpStartTime.CustomFormat = "HH:mm";
            dtpEndTime.Format = DateTimePickerFormat.Custom;
            dtpEndTime.CustomFormat = "HH:mm";

            dtpStartDate.Value = dtFltrStart.Date;
            // Midnight plus 0 hours plus 0 minutes gives 00:00 of the current day.
            dtpStartTime.Value = dtFltrStart.Date.Add(TimeSpan.FromHours(dtFltrStart.Hour).Add(TimeSpan.FromMinutes(dtFltrStart.Minute)));

            dtpEndDate.Value = dtFltrEnd.Date;
            // 23:59 plus 59 seconds gives 23:59:59, so the default range runs from 00:00:00 to
            // 23:59:59 of the current day.
            dtpEndTime.Value = dtFltrEnd.Date.Add(TimeSpan.FromHours(dtFltrEnd.Hour).Add(TimeSpan.FromMinutes(dtFltrEnd.Minute).Add(TimeSpan.FromSeconds(59))));

            // The "file" image key is what file rows pass to Items.Add; header rows pass "" and so
            // get no icon.
            var imgList = new ImageList();
            imgList.Images.Add("file", Properties.Resources.fileicon_16x16);
            lvFilebrowser.SmallImageList = imgList;

            // Create an instance of a ListView column sorter and assign it
            // to the ListView control.
            lvwColumnSorter = new ListViewColumnSorter();
            this.lvFilebrowser.ListViewItemSorter = lvwColumnSorter;

            // Load local database
            if (local)
            {
                _sourceFolder = dataSource;
                // BeginInvoke queues the range setup and the first load to run after the Load
                // event returns, on the UI thread. The null sender is fine because the handler
                // does not read it.
                Load += (sender, e) => BeginInvoke((MethodInvoker)delegate
                {
                    setDateTimePickerRange();
                    btnLoadDB_Click(null, EventArgs.Empty);
                });
            }
            else // Load extern zip database
            {
                string zipfile = dataSource;
                // A new folder named by the current time down to the second (yyyyMMddHHmmss) under
                // a fixed temp subfolder, so each import extracts into its own directory.
                string extract_dir = Path.Combine(Path.GetTempPath(), "SyririxDalraVelDatalogs_Import", DateTime.Now.ToString("yyyyMMddHHmmss"));

                _sourceFolder = extract_dir;
                // Extraction runs off the UI thread. The success path does not go through this
                // task: the progress handler starts the load. The continuation runs only when the
                // task faults.
                Load += (sender, e) => Task.Run(() =>
                {
                    using (ZipFile zip = new ZipFile(zipfile))
                    {
                        zip.Password = DataLogsZIPpassword;
                        zip.ExtractProgress += Zip_ExtractProgress;
                        // Entries whose resolved path would land outside extract_dir, such as a
                        // name starting with ..\, are removed before ExtractAll. ToList takes a
                        // copy first so that RemoveEntry does not change the collection while it
                        // is being enumerated.
                        var outside = zip.Entries.Where(x => !isInsideFolder(extract_dir, x.FileName)).ToList();
                        foreach (ZipEntry entry in outside)
                        {
                            zip.RemoveEntry(entry);
                        }
                        zip.ExtractAll(extract_dir);
                    }
                }).ContinueWith(t => BeginInvoke((MethodInvoker)delegate
                {
                    // t.Exception is an AggregateException; GetBaseException gives the innermost
                    // error for the message.
                    MessageBox.Show("Error reading " + zipfile + Environment.NewLine + t.Exception.GetBaseException().Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }), TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Adds exactly one trailing separator to the root so that a sibling folder with a longer
        /// name does not pass the prefix test: with base C:\t\a, the entry ..\ab\x resolves to
        /// C:\t\ab\x, which does not start with C:\t\a\. The comparison ignores case. A path that
        /// cannot be resolved returns false, so its entry is removed.
        /// </summary>
        private static bool isInsideFolder(string baseDir, string entryName)
        {
            try
            {
                string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string target = Path.GetFullPath(Path.Combine(baseDir, entryName));
                return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Limits both date pickers to the oldest and newest date folder. Every subfolder name must
        /// parse as yyyyMMdd. A name that does not, or an empty folder (Min on an empty list),
        /// throws, and the catch then skips the rest of the range setup without a message.
        /// </summary>
        private void setDateTimePickerRange()
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(_sourceFolder);
                var dates = dir.GetDirectories().Select(x => DateTime.ParseExact(x.Name, "yyyyMMdd", CultureInfo.InvariantCulture)).ToList();
                dtpStartDate.MinDate = dates.Min();
                dtpStartDate.MaxDate = dates.Max();
                dtpEndDate.MinDate = dates.Min();
                dtpEndDate.MaxDate = dates.Max();
            }
            catch
            { }
        }

        // Load database components based on the parameter filter
        private void btnLoadDB_Click(object sender, EventArgs e)
        {
            // Placeholders only; fileFilter replaces both lists through its out parameters.
            List<FileInfo> filesFltr = new List<FileInfo>();
            List<FileInfo> notloaded = new List<FileInfo>();

            lvFilebrowser.Items.Clear();
            // After this reset, the first click on any column sorts ascending, including column 0,
            // because Order None toggles to Ascending.
            lvwColumnSorter.SortColumn = 0;
            lvwColumnSorter.Order = SortOrder.None;

            // fileFilter returns false only when reading the pickers or listing the folder fails.
            // Files that cannot be parsed do not cause false; they come back in notloaded.
            if (!fileFilter(out filesFltr, out notloaded))
            {
                MessageBox.Show("Error loading the log files from database", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The error count starts with the files fileFilter could not date, and each row that
            // fails to load adds one.
            int load_errcnt = notloaded.Count;
            // Both branches do the same work; the first marshals it onto the UI thread with Invoke
            // when this is called from another thread.
            if (this.InvokeRequired)
            {
                Invoke((MethodInvoker)delegate
                {
                    lvFilebrowser.SuspendLayout();

                    for (int i = 0; i < filesFltr.Count(); i++)
                    {
                        if (chkExtendView.Checked)
                        {
                            if (!loadListViewItemEx(filesFltr[i]))
                            {
                                load_errcnt++;
                            }
                        }
                        else
                        {
                            if (!loadListViewItem(filesFltr[i]))
                            {
                                load_errcnt++;
                            }
                        }

                        // Uses the index before the current file is counted: with 4 files the bar
                        // shows 0, 25, 50 and 75 and the status ends at 3/4, then both are reset
                        // to 0 and "Ready" after the loop. An empty list skips the loop, so
                        // nothing is divided by zero.
                        progressBar1.Value = (i * 100) / filesFltr.Count();
                        lblStatus.Text = string.Format("Load {0}/{1} (Errors {2})", i, filesFltr.Count(), load_errcnt);
                        // Refresh forces a repaint because the loop holds the UI thread and queued
                        // paint messages would wait until it ends.
                        lblStatus.Refresh();                        
                    }

                    progressBar1.Value = 0;
                    lblStatus.Text = "Ready";

                    lvFilebrowser.ResumeLayout();
                });
            }
            else
            {
                // Same steps as the Invoke branch, run directly because this is already the UI
                // thread.
                lvFilebrowser.SuspendLayout();

                for (int i = 0; i < filesFltr.Count(); i++)
                {
                    if (chkExtendView.Checked)
                    {
                        if (!loadListViewItemEx(filesFltr[i]))
                        {
                            load_errcnt++;
                        }
                    }
                    else
                    {
                        if (!loadListViewItem(filesFltr[i]))
                        {
                            load_errcnt++;
                        }
                    }

                    progressBar1.Value = (i * 100) / filesFltr.Count();
                    lblStatus.Text = string.Format("Load {0}/{1} (Errors {2})", i, filesFltr.Count(), load_errcnt);
                    lblStatus.Refresh();
                }

                progressBar1.Value = 0;
                lblStatus.Text = "Ready";

                lvFilebrowser.ResumeLayout();
            }

        }

        // Condensed, one list
        private bool loadListViewItem(System.IO.FileInfo fi)
        {
            try
            {
                // The row key and the name column both hold the file name; the first column has no
                // text and shows only the file icon.
                var itm = lvFilebrowser.Items.Add(fi.Name, "", "file");
                itm.SubItems.Add(fi.Name);

                // A two-character folder is an hour folder whose parent is the date folder.
                // Insert(4) and then Insert(7) turn abcdefgh into abcd/ef/gh, with the second
                // offset allowing for the slash already added. A name shorter than six characters
                // makes Insert throw, and the row counts as an error.
                if (fi.Directory.Name.Length == 2)
                {
                    var datestr = fi.Directory.Parent.Name.Insert(4, "/").Insert(7, "/");// yyyy/mm/dd 
                    var timestr = fi.Directory.Name; // hh

                    itm.SubItems.Add(datestr + "  " + timestr + "Uhr");
                }
                else
                {
                    // Files placed directly in a date folder show only the date, with no hour.
                    var str = fi.Directory.Name.Insert(4, "/").Insert(7, "/");
                    itm.SubItems.Add(str);
                }

                string filesz;
                // The result is ignored; if the size cannot be read, the size column is empty.
                getFileSz(fi, out filesz);
                itm.SubItems.Add(filesz);

                // HourGroup stays null here; only lvFilebrowser_Click reads it, and only in
                // extended view, where loadListViewItemEx sets it.
                LogfileInfo lfd = new LogfileInfo() { FullName = fi.FullName, HourGroup = null };
                itm.Tag = lfd;//Create reference to the full directory path of the file
            }
            catch
            {
                return false;
            }
            return true;
        }

        // Extended, Groupped in hour per day
        private bool loadListViewItemEx(System.IO.FileInfo fi)
        {
            try
            {
                string hour_grp_strkey;

                // Builds the same "yyyy/MM/dd  HHUhr" text as the condensed view. Files directly
                // in a date folder get hour 00, so they share a group with files in that date's 00
                // folder.
                if (fi.Directory.Name.Length == 2)
                {
                    var datestr = fi.Directory.Parent.Name.Insert(4, "/").Insert(7, "/");// yyyy/mm/dd 
                    var timestr = fi.Directory.Name; // hh

                    hour_grp_strkey = datestr + "  " + timestr + "Uhr";
                }
                else
                {
                    var str = fi.Directory.Name.Insert(4, "/").Insert(7, "/");
                    hour_grp_strkey = str + "  " + "00Uhr";
                }

                // Rows are found by their key (Name). A group's header is created the first time a
                // file of that group is met, and lvFilebrowser_Click later reads the group text
                // from the header's third column.
                if (!lvFilebrowser.Items.ContainsKey(hour_grp_strkey))
                {
                    var item_hourHeader = lvFilebrowser.Items.Add(hour_grp_strkey, "", "");
                    item_hourHeader.SubItems.Add("");
                    item_hourHeader.SubItems.Add(hour_grp_strkey);
                    item_hourHeader.Font = new Font("Microsoft Sans Serif", 9.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                    item_hourHeader.BackColor = Color.LightBlue;
                }

                string filesz;
                getFileSz(fi, out filesz);

                // File rows are keyed by file name, which never equals a header key of the
                // "yyyy/MM/dd  HHUhr" form, so ContainsKey finds only headers.
                var item_data = lvFilebrowser.Items.Add(fi.Name, "", "file");

                LogfileInfo lfd = new LogfileInfo() { FullName = fi.FullName, HourGroup = hour_grp_strkey };
                item_data.Tag = lfd;//Create reference to the full directory path of the file

                item_data.SubItems.Add(fi.Name);
                // Extended view shows the file's last write time instead of the time taken from
                // its folder names.
                item_data.SubItems.Add(fi.LastWriteTime.ToString());
                item_data.SubItems.Add(filesz);

            }
            catch
            {
                // ingore file error
                return false;
            }
            return true;
        }

        /// <summary>
        /// Thresholds are strict: 1024 bytes prints "1024 B", 1536 bytes prints 1.5 KB, and 2.5 MiB
        /// prints 2.5 MB. The decimal separator follows the current culture. Returns false only
        /// when Length throws, for example because the file no longer exists.
        /// </summary>
        private bool getFileSz(System.IO.FileInfo fi, out string filesz)
        {
            filesz = String.Empty;
            try
            {
                filesz = String.Empty;
                if (fi.Length > (1024 * 1024))
                {
                    filesz = ((float)(fi.Length / 1024.0 / 1024.0)).ToString("#.0") + " MB";
                }
                else if (fi.Length > 1024)
                {
                    filesz = ((float)(fi.Length / 1024.0)).ToString("#.0") + " KB";
                }
                else
                {
                    filesz = fi.Length.ToString() + " B";
                }
            }
            catch
            {
                // ingore file error
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collects every *.txt file under _sourceFolder whose folder-derived time falls in the
        /// picker range. Files whose folder names cannot be turned into a date go to notloaded, and
        /// the loop moves on to the next file.
        /// </summary>
        private bool fileFilter(out List<FileInfo> output, out List<FileInfo> notloaded)
        {
            output = new List<FileInfo>();
            notloaded = new List<FileInfo>();

            List<DateTime> dateKeyList = new List<DateTime>();
            try
            {
                DateTime dtStart, dtEnd;
                // Adds the time picker's hours, minutes and seconds to the date picker's value;
                // with the defaults this gives today 00:00:00 to 23:59:59.
                dtStart = dtpStartDate.Value.Add(TimeSpan.FromHours(dtpStartTime.Value.Hour).Add(TimeSpan.FromMinutes(dtpStartTime.Value.Minute).Add(TimeSpan.FromSeconds(dtpStartTime.Value.Second))));
                dtEnd = dtpEndDate.Value.Add(TimeSpan.FromHours(dtpEndTime.Value.Hour).Add(TimeSpan.FromMinutes(dtpEndTime.Value.Minute).Add(TimeSpan.FromSeconds(dtpEndTime.Value.Second))));



                DirectoryInfo dir = new DirectoryInfo(_sourceFolder);

                var filesTotal = dir.GetFiles("*.txt", SearchOption.AllDirectories);
                // Processing in ordinal full-path order keeps files of the same date and hour next
                // to each other, which loadListViewItemEx relies on to keep each group under its
                // header.
                Array.Sort(filesTotal, (a, b) => string.CompareOrdinal(a.FullName, b.FullName)); // in name order, as Windows lists them
                foreach (FileInfo file in filesTotal)
                {
                    try
                    {
                        if (file.Directory.Name.Length == 2)
                        {
                            // YYYYMMDD\HH\MM.txt
                            DateTime dt = Common.SyririxDBPathtoDateTime(file, filterQcalc: false);

                            dateKeyList.Add(dt);

                            // The range is half-open: a file whose time equals dtEnd is left out.
                            if (dt >= dtStart && dt < dtEnd)
                            {
                                output.Add(file);
                            }
                        }
                        else
                        {
                            // YYYYMMDD\MM.txt
                            DateTime dt = DateTime.ParseExact(file.Directory.Name, "yyyyMMdd", CultureInfo.InvariantCulture);
                            // For files directly in a date folder only the day is compared,
                            // inclusive at both ends, so the time pickers have no effect on them.
                            if ((dt >= dtStart.Date) && (dt <= dtEnd.Date))
                            {
                                output.Add(file);
                            }
                        }
                    }
                    catch
                    {
                        // The file is counted as not loaded and left out of the list.
                        notloaded.Add(file);
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Events on DataFile

        private void lvFilebrowser_ContextExplore(object sender, EventArgs e)
        {
            // Context-menu entry that reuses the button handler; neither reads sender.
            btnFileExplore_Click(null, EventArgs.Empty);
        }

        private void lvFilebrowser_ContextView(object sender, EventArgs e)
        {
            btnFileView_Click(null, EventArgs.Empty);
        }


        /// <summary>
        /// Sorting in extended view would pull header rows away from their files, so clicks are
        /// ignored there, as they are on an empty list.
        /// </summary>
        private void lvFilebrowser_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (chkExtendView.Checked)
            {
                return;
            }

            if (lvFilebrowser.Items.Count == 0)
            {
                return;
            }

            // Determine if clicked column is already the column that is being sorted. http://www.codeproject.com/Articles/19561/Sorting-a-Net-ListView-Simplified
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == System.Windows.Forms.SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = System.Windows.Forms.SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.lvFilebrowser.Sort();
        }

        /// <summary>
        /// Also used by the Load button and the Load menu entry. Collects the paths of all selected
        /// file rows, skips headers, and raises DatafileInvoked only when at least one path was
        /// found.
        /// </summary>
        private void lvFilebrowser_DoubleClick(object sender, EventArgs e)
        {
            List<String> paths = new List<string>();

            foreach (ListViewItem item in lvFilebrowser.SelectedItems)
            {
                if (item.Tag != null)
                {
                    paths.Add((item.Tag as LogfileInfo).FullName);
                }
            }

            if (paths.Count() > 0)
            {
                OnDatafileInvoked(paths.ToArray());
            }
        }

        /// <summary>
        /// No selection disables all three buttons. One selected row, header or file, enables all
        /// three. With several rows, Load is enabled, and View and Show in folder are enabled only
        /// when exactly one of them is a file row; for example, a header with one file enables all
        /// three, and a header with three files enables Load only.
        /// </summary>
        private void lvFilebrowser_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvFilebrowser.SelectedItems.Count == 0)
            {
                btnFileLoad.Enabled = false;
                btnFileView.Enabled = false;
                btnFileExplore.Enabled = false;
                return;
            }

            if (lvFilebrowser.SelectedItems.Count == 1)
            {
                btnFileLoad.Enabled = true;
                btnFileView.Enabled = true;
                btnFileExplore.Enabled = true;
                return;
            }
            // More than one item selected
            btnFileLoad.Enabled = true;
            btnFileView.Enabled = false;
            btnFileExplore.Enabled = false;

            if (lvFilebrowser.SelectedItems.Cast<ListViewItem>()
                .Where(x => x.Tag != null).Count() == 1)
            {
                btnFileView.Enabled = true;
                btnFileExplore.Enabled = true;
                return;
            }
            btnFileView.Enabled = false;
            btnFileExplore.Enabled = false;
        }

        /// <summary>
        /// Copying the event to a local first means the null check and the call both see the same
        /// delegate, even if a handler unsubscribes in between.
        /// </summary>
        protected virtual void OnDatafileInvoked(String[] files)
        {
            EventHandler<string[]> handler = DatafileInvoked;
            if (handler != null)
            {
                handler(this, files);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Receives the full paths of the selected log files when they are loaded from this form.
        /// </summary>
        public event EventHandler<String[]> DatafileInvoked;

        #endregion

        /// <summary>
        /// Reloads in the new view only when the list already holds rows; an empty list waits for
        /// the Show button.
        /// </summary>
        private void cbExtendView_CheckedChanged(object sender, EventArgs e)
        {
            if (lvFilebrowser.Items.Count != 0)
            {
                btnLoadDB_Click(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// In extended view, clicking a header selects all files of its group. The loop walks the
        /// rows in order, remembers the text of each selected header, and selects the following
        /// file rows whose HourGroup matches it.
        /// </summary>
        private void lvFilebrowser_Click(object sender, EventArgs e)
        {
            if (!chkExtendView.Checked)
            {
                return;
            }

            int i = -1;
            string group_key = String.Empty;

            // The post-increment runs i from 0 to Count - 1: with 3 rows the tests are -1<2, 0<2
            // and 1<2, then 2<2 ends the loop.
            while (i++ < (lvFilebrowser.Items.Count - 1))
            {
                ListViewItem item = lvFilebrowser.Items[i];
                if (item.Tag == null)
                {
                    if (item.Selected)
                    {
                        group_key = item.SubItems[2].Text;
                    }
                }
                else
                {
                    // group_key starts empty and so matches no file row until a selected header
                    // has been seen.
                    if ((item.Tag as LogfileInfo).HourGroup.Equals(group_key))
                    {
                        lvFilebrowser.Items[i].Selected = true;
                    }
                }
            }
        }

        private void lvFilebrowser_MouseDown(object sender, MouseEventArgs e)
        {
            // Clears the menu from the previous click so that it does not appear over an unrelated
            // spot; MouseClick rebuilds it.
            lvFilebrowser.ContextMenu = null;// reset contextmenu anyway
        }

        /// <summary>
        /// Builds the right-click menu only when the pointer is on a selected row. Several selected
        /// rows give Load only, unless no more than one of them is a file. The full Load, View and
        /// Show in folder menu is built when the pointer is on the first selected row.
        /// </summary>
        private void lvFilebrowser_MouseClick(object sender, MouseEventArgs e)
        {
            if (lvFilebrowser.SelectedItems.Count == 0)
            {
                return;
            }

            MenuItem itm1 = new MenuItem("Load");
            // Load reuses the double-click handler, so it loads every selected file.
            itm1.Click += new EventHandler(this.lvFilebrowser_DoubleClick);

            if (lvFilebrowser.SelectedItems.Count > 1)
            {
                if (lvFilebrowser.SelectedItems.Cast<ListViewItem>()
                    .Any(x => x.Bounds.Contains(new Point(e.X, e.Y))))
                {
                    lvFilebrowser.ContextMenu = new ContextMenu(new MenuItem[] { itm1 });
                    // With more than one file selected, View and Show in folder would be
                    // ambiguous, so the Load-only menu stays.
                    if (lvFilebrowser.SelectedItems.Cast<ListViewItem>().Where(x => x.Tag != null).Count() > 1)
                    {
                        return;
                    }
                }
            }

            MenuItem itm2 = new MenuItem("View");
            itm2.Click += new EventHandler(this.lvFilebrowser_ContextView);

            MenuItem itm3 = new MenuItem("Show in folder");
            itm3.Click += new EventHandler(this.lvFilebrowser_ContextExplore);

            if (lvFilebrowser.SelectedItems[0].Bounds.Contains(new Point(e.X, e.Y)))
            {
                lvFilebrowser.ContextMenu = new ContextMenu(new MenuItem[] { itm1, itm2, itm3 });
            }

        }

        /// <summary>
        /// Exports every file row currently in the list, not just the selected ones, to a
        /// password-protected zip, together with the details entered in BackupInfoForm.
        /// </summary>
        private void buttonZip_Click(object sender, EventArgs e)
        {

            if (lvFilebrowser.Items.Count == 0)
            {
                MessageBox.Show("Keine Dateien im angegebenen Zeitraum.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            BackupInfoForm infoform = new BackupInfoForm();
            if (infoform.ShowDialog() == DialogResult.Cancel)
            {
                MessageBox.Show("Export Vorgang ist abgebrochen!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The list is checked again after the info dialog has closed.
            if (lvFilebrowser.Items.Count == 0)
            {
                MessageBox.Show("Keine Dateien im angegebenen Zeitraum.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            string backupfilename = string.Empty;

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "MEI files (*.mei)|*.mei|All files (*.*)|*.*";
            dialog.FilterIndex = 1;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                backupfilename = dialog.FileName;
            }
            else
            {
                MessageBox.Show("Export Vorgang ist abgebrochen!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (ZipFile zip = new ZipFile())
            {
                zip.Password = DataLogsZIPpassword;
                zip.SaveProgress += Zip_SaveProgress;
                zip.ZipError += Zip_ZipError;
                foreach (ListViewItem item in lvFilebrowser.Items)
                {
                    if (item.Tag != null)
                    {
                        string filename = (item.Tag as LogfileInfo).FullName;
                        string dirstr = Path.GetDirectoryName(filename).Replace(_sourceFolder, string.Empty);
                        zip.AddFile(filename, dirstr);
                    }
                }
                // Writes the contract number, the contract position and the description as UTF-16
                // text, in the same order and encoding that onZipExtractFinished reads them.
                zip.AddEntry("BackupInfo.nfo", Encoding.Unicode.GetBytes(infoform.ContractNr + Environment.NewLine + infoform.ContractPos + Environment.NewLine + infoform.Description));
                // The dialog returns a full path, and Path.Combine returns a rooted second
                // argument unchanged, so the archive is saved where the user chose.
                zip.Save(Path.Combine(_sourceFolder, backupfilename));
            }
        }

        private void Zip_ZipError(object sender, ZipErrorEventArgs e)
        {
            MessageBox.Show("Error creating " + e.FileName + Environment.NewLine + e.Exception?.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Runs during zip.Save on the UI thread, hence the Refresh calls. For example, 3 of 4
        /// entries gives 75 percent; the completion message appears when the bar reaches 100. A
        /// zero total is skipped to avoid dividing by zero.
        /// </summary>
        private void Zip_SaveProgress(object sender, SaveProgressEventArgs e)
        {
            if (e.EntriesTotal != 0)
            {
                progressBar1.Value = (int)(((float)e.EntriesSaved / e.EntriesTotal) * 100.0f);
                lblStatus.Text = string.Format("Zip {0}/{1}", e.EntriesSaved, e.EntriesTotal);
                lblStatus.Refresh();
                if (progressBar1.Value == 100)
                {
                    progressBar1.Value = 0;
                    lblStatus.Text = "Ready";
                    MessageBox.Show("Creating " + e.ArchiveName + " is done.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// Raised on the extraction task's thread, so UI updates are marshalled with Invoke.
        /// Reaching 100 percent is the only point where extern mode loads the data.
        /// </summary>
        private void Zip_ExtractProgress(object sender, ExtractProgressEventArgs e)
        {
            if (e.EntriesTotal != 0)
            {
                if (this.InvokeRequired)
                {
                    Invoke((MethodInvoker)delegate
                    {
                        progressBar1.Value = (int)(((float)e.EntriesExtracted / e.EntriesTotal) * 100.0f);
                        lblStatus.Text = string.Format("Unzip {0}/{1}", e.EntriesExtracted, e.EntriesTotal);
                        lblStatus.Refresh();
                        if (progressBar1.Value == 100)
                        {
                            progressBar1.Value = 0;
                            lblStatus.Text = "Ready";
                            onZipExtractFinished(e.ExtractLocation);// Load database after unzip is finished
                        }
                    });
                }
                else
                {
                    progressBar1.Value = (int)(((float)e.EntriesExtracted / e.EntriesTotal) * 100.0f);
                    lblStatus.Text = string.Format("Unzip {0}/{1}", e.EntriesExtracted, e.EntriesTotal);
                    lblStatus.Refresh();
                    if (progressBar1.Value == 100)
                    {
                        progressBar1.Value = 0;
                        lblStatus.Text = "Ready";
                        onZipExtractFinished(e.ExtractLocation);// Load database after unzip is finished
                    }
                }
            }
        }
        /// <summary>
        /// Sets the picker range and loads the list first, then fills the contract fields from
        /// BackupInfo.nfo. If that file is missing, the list is still shown and only an error box
        /// is added.
        /// </summary>
        private void onZipExtractFinished(string extractdir)
        {
            setDateTimePickerRange();
            btnLoadDB_Click(null, EventArgs.Empty);

            try
            {
                using (StreamReader sr = new StreamReader(Path.Combine(extractdir, "BackupInfo.nfo"), encoding: Encoding.Unicode))
                {
                    lblContractNumVal.Text = sr.ReadLine();
                    lblContractPosVal.Text = sr.ReadLine();
                    // Everything after the first two lines is the description, so it can span
                    // several lines.
                    tbBckDescription.Text = sr.ReadToEnd();

                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error reading backup info" + Environment.NewLine + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lblDatabasePath_Click(object sender, EventArgs e)
        {

        }

        private void FileExplorerForm_Load(object sender, EventArgs e)
        {

        }

        private void FileExplorerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Extern mode removes the extraction folder and everything in it; any error is ignored
            // so closing is never blocked.
            if (_externsrc)
            {
                try
                {
                    Directory.Delete(_sourceFolder, true);
                }
                catch { }
            }
        }

        private void btnFileLoad_Click(object sender, EventArgs e)
        {
            // Same as a double-click: loads every selected file row.
            lvFilebrowser_DoubleClick(null, EventArgs.Empty);
        }

        #region Explorer and View
        private void btnFileExplore_Click(object sender, EventArgs e)
        {
            // Uses the first selected file row and skips header rows.
            object filename = lvFilebrowser.SelectedItems.Cast<ListViewItem>()
                        .Where(x => x.Tag != null).FirstOrDefault()?.Tag;

            if (filename == null) { return; }

            ProcessStartInfo psi = new ProcessStartInfo("explorer.exe");
            // explorer.exe with /select opens the containing folder with the file highlighted; the
            // path is quoted so spaces survive.
            psi.Arguments = String.Format("/select, \"{0}\"", (filename as LogfileInfo).FullName);
            Process.Start(psi);
        }

        private void btnFileView_Click(object sender, EventArgs e)
        {
            LogfileInfo logfile = lvFilebrowser.SelectedItems.Cast<ListViewItem>()
                            .Where(x => x.Tag != null).FirstOrDefault()?
                            .Tag as LogfileInfo;

            if (logfile == null) { return; }

            // Passes the log file's path to Process.Start.
            Process.Start(logfile.FullName);
        }
        #endregion

    }
}
