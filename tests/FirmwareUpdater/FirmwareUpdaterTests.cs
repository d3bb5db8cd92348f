/*
 * Tests Program.Flash, which writes a firmware file to the one attached DalraVel through an STM32
 * bootloader peer, and tests the USB stick path of Main. Firmware files go into one shared
 * temporary folder. Each Flash test sets FTD2XX_DEVICES itself to choose which devices appear.
 * Results are checked against the texts of a Translation instance, so the tests follow its
 * wording.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DalraVel_FirmwareUpdater;
using Tests.Helpers;
using Xunit;

namespace Tests.FirmwareUpdater
{
    public class FirmwareUpdaterTests
    {
        static readonly Translation translation = new Translation();
        /// <summary>
        /// The "none" folder is never created, so this path can never be read.
        /// </summary>
        static readonly string missingFile = Path.Combine(Path.GetTempPath(), "FirmwareUpdaterTests", "none", "Main_9.bin");

        /// <summary>
        /// Creates the shared folder if needed and overwrites any earlier file with the same name.
        /// </summary>
        static string FirmwareFile(string name, byte[] image)
        {
            string dir = Path.Combine(Path.GetTempPath(), "FirmwareUpdaterTests");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, name);
            File.WriteAllBytes(file, image);
            return file;
        }

        [Fact]
        public void StartFlashesTheFileToTheAttachedDalraVel()
        {
            using (var peer = new STM32BootloaderPeer())
            {
                // A second, non-DalraVel device at a port where nothing listens is also in the
                // list; Flash must pick the DalraVel USB device.
                Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "FT77,FT232R USB UART,127.0.0.1:1;" + peer.Device("FT01", "DalraVel USB"));
                // (byte)i wraps, so bytes 256 to 299 hold the values 0 to 43 again.
                byte[] image = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();

                Assert.True(Program.Flash(FirmwareFile("Main_3.bin", image), translation, out string message));
                Assert.Equal(translation.mErrFlashSuccess, message);
                // Only the first image.Length bytes of the peer's flash are compared.
                Assert.Equal(image, peer.Flash.Take(image.Length));
            }
        }

        [Fact]
        public void StartRefusesWithoutOneDalraVelOrAKnownTarget()
        {
            using (var peer = new STM32BootloaderPeer())
            {
                string file = FirmwareFile("Main_3.bin", new byte[16]);
                string message;

                Environment.SetEnvironmentVariable("FTD2XX_DEVICES", peer.Device("FT77", "FT232R USB UART"));
                // No device is described as DalraVel USB, so the flash is refused.
                Assert.False(Program.Flash(file, translation, out message));
                Assert.Equal(translation.mErrDalraVelnotAttached, message);

                Environment.SetEnvironmentVariable("FTD2XX_DEVICES", peer.Device("FT01", "DalraVel USB") + ";" + peer.Device("FT02", "DalraVel USB"));
                // Two DalraVel USB devices are refused as too many.
                Assert.False(Program.Flash(file, translation, out message));
                Assert.Equal(translation.mErrDalraVeltoManyAttached, message);

                Environment.SetEnvironmentVariable("FTD2XX_DEVICES", peer.Device("FT01", "DalraVel USB"));
                // With exactly one DalraVel attached, the file name Firmware_3.bin is expected to
                // be refused as an unknown target.
                Assert.False(Program.Flash(FirmwareFile("Firmware_3.bin", new byte[16]), translation, out message));
                Assert.Equal(translation.mUnknownTargetUC, message);
            }
        }

        [Fact]
        public void AFileThatCannotBeReadFailsBeforeTheDeviceIsOpened()
        {
            // nothing listens at the device's endpoint: opening it would fail with another message
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "FT01,DalraVel USB,127.0.0.1:1");

            Assert.False(Program.Flash(missingFile, translation, out string message));
            // The message begins with mErrFlashFailed and a line break, followed by the detail.
            Assert.StartsWith(translation.mErrFlashFailed + Environment.NewLine, message);
        }

        [Fact]
        public void UsbStartRefusesAMissingFileBeforePrepareUSBStickFormOpens()
        {
            // Answers the next MessageBoxForm by closing it with OK; box.Result is then expected
            // to hold the invalid-file text.
            var box = Tests.ZendaLor.MainWindow.Answer("MessageBoxForm", f => f.DialogResult = DialogResult.OK);
            // Main is non-public and static, so it is fetched by reflection and called with /usb
            // and the file path; it is expected to return 1.
            var main = typeof(Program).GetMethod("Main", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);

            Assert.Equal(1, main.Invoke(null, new object[] { new[] { "/usb", missingFile } }));
            Assert.Equal(translation.mPrepUSBStickInvalidFile, box.Result);
        }

        [Fact]
        public void PrepareUSBStickFormOpensListingTheRemovableDrives()
        {
            string file = FirmwareFile("Main_3.bin", new byte[16]);
            using (var form = new PrepareUSBStickForm(Path.GetFileName(file), Path.GetDirectoryName(file), "Main_3", Language.English))
            {
                form.Show();
                var list = (ListView)form.Controls["lvUSBDrives"];
                // The expected names are this machine's removable drives in DriveInfo order; on a
                // machine with none, both lists are empty.
                var removable = DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Removable).Select(d => d.Name);
                Assert.Equal(removable, list.Items.Cast<ListViewItem>().Select(i => i.Name));
                Assert.Equal(translation.sPrepareUSBstick, form.Text);
            }
        }
    }
}
