/*
 * Lets the user pick a removable drive, then handles it in one of three ways. A volume whose size
 * could not be read is rejected. A volume above the capacity constant is rejected unless it is
 * already FAT32. Any other volume is formatted after a confirmation, through the FormatWaitForm
 * dialog. The firmware file is then copied into the drive's root. The refresh handler stores a
 * USBDriveInfo in each list item's Tag, and the prepare handler reads it back from the single
 * selected item; GUIEnabled locks the controls while formatting runs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace DalraVel_FirmwareUpdater
{
    /// <summary>
    /// Prepare USB-Stick
    /// </summary>
    public partial class PrepareUSBStickForm : Form
    {
        /// <summary>
        /// Full source path, and the destination name to which the copy step appends the firmware
        /// extension constant.
        /// </summary>
        private string _filesrc, _filenamedest;
        /// <summary>
        /// Switching the list off during formatting keeps the selection from changing, since the
        /// later steps read it again.
        /// </summary>
        public bool GUIEnabled { set { btnUSBPrepare.Enabled = value; lvUSBDrives.Enabled = value; btnUSBDriveRefresh.Enabled = value; } }

        private Translation _translation = new Translation();

        public PrepareUSBStickForm(string source_filename, string source_filedir, string dest_filename, Language lang)
        {
            InitializeComponent();

            _translation.ActiveLanguage = lang;
            updateLangLayout();

            // source file and destination on usb drive
            _filesrc = Path.Combine(source_filedir, source_filename);
            _filenamedest = dest_filename;
          

            // set button down 
            this.btnUSBPrepare.Enabled = false;
            // refresh drive list
            btnUSBDriveRefresh_Click(new Button(), EventArgs.Empty);
            // set icons to list
            lvUSBDrives.SmallImageList = new ImageList();
            // Items added by the refresh call above already use image index 0, which is this
            // single icon; without it the list shows no icon.
            System.Drawing.Icon driveIcon = IconExtractor.Extract("shell32.dll", 7, true);
            if (driveIcon != null)
            {
                lvUSBDrives.SmallImageList.Images.Add(driveIcon);
            }
        }

        private void updateLangLayout()
        {
            this.Text = _translation.sPrepareUSBstick;
           
            lblUSBDrives.Text = _translation.sRemovableDrives;
            
            btnUSBPrepare.Text = _translation.sFormatAndCopyFirmware;
        }

        private void btnPrepare_Click(object sender, EventArgs e)
        {
            // Index 0 exists because the button is enabled only while exactly one item is
            // selected.
            STM32_Flasher.DataEntities.USBDriveInfo drive = (STM32_Flasher.DataEntities.USBDriveInfo)lvUSBDrives.SelectedItems[0].Tag;

            // -1 is the refresh default left when TotalSize threw, so nothing is formatted or
            // copied.
            if (drive.VolumeSize == -1)
            {      // Volume is not accessible
                MessageBox.Show(
                    string.Format(_translation.mUsbVolumeCorrupted, drive.DisplayName, Environment.NewLine),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A larger volume is never formatted: if it is already FAT32, the confirmation and the
            // format are skipped and the copy runs directly.
            if (drive.VolumeSize > Constants.USBStickVolMaxCapacity)
            {      // Volume size exceeds 32GB
                if (drive.VolumeFS != "FAT32")
                {       // and the current FS is not  FAT32 
                    MessageBox.Show(
                        string.Format(_translation.mUsbformatImpossible, drive.DisplayName, Environment.NewLine),
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            else
            {       // Volume size is less then 32GB
                if (MessageBox.Show(
                    string.Format(_translation.mUsbformatConfirm, lvUSBDrives.SelectedItems[0].Text),
                    Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                    != DialogResult.Yes)
                {      // Skip formatting if a confirmation is missing 
                    return;
                }

                // set GUI to disabled and start background worker for formatting drive
                GUIEnabled = false;
                // FormatWaitForm starts formatting in its constructor; from a VolumeLetter such as "E:" it
                // uses only the first character.
                FormatWaitForm formatWaitForm = new FormatWaitForm(drive.VolumeLetter);

                // Any result but OK counts as failure, including Abort after an exception in the
                // format.
                if (formatWaitForm.ShowDialog(this) != DialogResult.OK)
                {
                    MessageBox.Show(
                        string.Format(_translation.mUsbformatFailed, lvUSBDrives.SelectedItems[0].Text, Environment.NewLine),
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    GUIEnabled = true;
                    return;
                }
            }


            // Name is the drive root from DriveInfo, e.g. "E:\", so the file lands in the stick's
            // root directory.
            string destFN = Path.Combine(lvUSBDrives.SelectedItems[0].Name + "\\", _filenamedest + Constants.VinculumHexxFileExt);
            try
            {
                // Overwriting matters when formatting was skipped and a file of that name is
                // already there.
                File.Copy(_filesrc, destFN, true);
            }
            catch (Exception)
            {
                MessageBox.Show(
                    string.Format(_translation.mUsbcopyFailed, lvUSBDrives.SelectedItems[0].Name, Environment.NewLine),
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                GUIEnabled = true;
                return;
            }

            GUIEnabled = true;
            DialogResult = DialogResult.OK;

            // set button up 
            GUIEnabled = true;
        }

        private void lvUSBDrives_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ties the button to exactly one selection, the precondition of the prepare handler.
            btnUSBPrepare.Enabled = ((ListView)sender).SelectedIndices.Count == 1;
        }

        private void btnUSBDriveRefresh_Click(object sender, EventArgs e)
        {

            lvUSBDrives.Items.Clear();
            // Clearing drops the selection, so the button stays off until a drive is selected
            // again.
            this.btnUSBPrepare.Enabled = false;

            var drives = DriveInfo.GetDrives().Where(x => x.DriveType == DriveType.Removable);
            foreach (var item in drives)
            {
                // Defaults kept when a read fails, e.g. for a drive without media: empty label,
                // "UNKNOWN" file system and size -1, which the prepare handler rejects.
                string vlabel = string.Empty;
                string fs = "UNKNOWN";
                long size = -1;

                // Separate try blocks, so one failing property does not lose the values of the
                // others.
                try
                {
                    vlabel = item.VolumeLabel;
                }
                catch (Exception)
                {
                }

                try
                {
                    fs = item.DriveFormat;
                }
                catch
                {
                }

                try
                {
                    size = item.TotalSize;
                }
                catch
                {
                }

                // Example: drive "E:\" labelled "STICK" gives Text and DisplayName "E: (STICK)"
                // and VolumeLetter "E:".
                ListViewItem device = new ListViewItem
                {
                    Name = item.Name,
                    Text = $"{item.Name.Replace("\\", "")} ({vlabel})",
                    ImageIndex = 0,
                    Tag = new STM32_Flasher.DataEntities.USBDriveInfo
                    {
                        DisplayName = $"{item.Name.Replace("\\", "")} ({vlabel})",
                        VolumeLetter = item.Name.Replace("\\", ""),
                        VolumeSize = size,
                        VolumeFS = fs
                    }
                };
                lvUSBDrives.Items.Add(device);
            }

        }
    }
}
