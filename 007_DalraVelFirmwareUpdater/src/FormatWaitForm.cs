/*
 * Formats one drive to FAT32 on a background thread while shown as a modal wait dialog, then
 * closes itself with a result the caller reads from ShowDialog. The worker starts in the
 * constructor, so formatting begins before ShowDialog is called.
 */
using FTDIHandler.Classes;
using STM32_Flasher;
using System.ComponentModel;
using System.Windows.Forms;

namespace DalraVel_FirmwareUpdater
{
    public partial class FormatWaitForm : Form
    {


        public FormatWaitForm(string drive)
        {
            InitializeComponent();

            BackgroundWorker backgroundWorker1 = new BackgroundWorker();
            backgroundWorker1.RunWorkerCompleted += FormatCompleted;
            backgroundWorker1.DoWork += (sende, args) => { args.Result = FormatDrive(drive[0]); };
            backgroundWorker1.RunWorkerAsync();
        }

        private void FormatCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        { 
            // An exception gives Abort, true gives OK, and false gives Cancel; PrepareUSBStickForm treats all
            // but OK as failure.
            if (e.Error != null)
            {
                DialogResult = DialogResult.Abort;
            }
            else if ((bool)e.Result == true)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private bool FormatDrive(char driveletter)
        {
            return DriveManager.FormatDrive(driveletter, Constants.USBStickVolLabel, "FAT32", true, false, null);
        }

    }
}
