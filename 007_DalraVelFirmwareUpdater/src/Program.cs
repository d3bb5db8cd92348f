/*
 * Starts the updater. "DalraVel_FirmwareUpdater.exe <firmware file>" flashes the file to the one
 * DalraVel attached over FTDI, writes the flasher's messages to the console and shows the end in a
 * message box. "DalraVel_FirmwareUpdater.exe /usb <firmware file>" opens PrepareUSBStickForm to prepare a USB
 * stick with the file. The texts are German when the system's UI language is German, else English.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FTDI_Handler;
using STM32_Flasher;
using STM32_Flasher.DataEntities;

namespace DalraVel_FirmwareUpdater
{
    /// <summary>
    /// Main chooses the USB-stick or flash mode from the arguments; Flash performs the whole flash
    /// and hands its result text back to Main, which alone shows it.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms dialogs and message boxes need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Only a German UI culture changes the language; any other culture keeps the
            // Translation default.
            Translation translation = new Translation();
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de")
            {
                translation.ActiveLanguage = Language.German;
            }

            // Exactly two arguments with "/usb" in any case select this mode; a single "/usb"
            // argument is taken as a firmware file.
            if (args.Length == 2 && args[0].Equals("/usb", StringComparison.OrdinalIgnoreCase))
            {
                string file = Path.GetFullPath(args[1]);
                if (!File.Exists(file))
                {
                    MessageBox.Show(translation.mPrepUSBStickInvalidFile, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 1;
                }
                // For "C:\fw\main.bin" the form gets "main.bin", "C:\fw" and "main"; it adds its
                // own extension to the last.
                using (PrepareUSBStickForm form = new PrepareUSBStickForm(Path.GetFileName(file), Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file), translation.ActiveLanguage))
                {
                    // The form sets OK only after the copy succeeded, so cancelling or a failed
                    // copy exits with 1.
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        return 1;
                    }
                }
                MessageBox.Show(translation.mPrepUSBSticksuccess, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }
            if (args.Length != 1)
            {
                Console.WriteLine("usage: DalraVel_FirmwareUpdater.exe [/usb] <firmware file>");
                return 1;
            }

            string message;
            // Flash blocks until the flasher reports completion or failure.
            bool success = Flash(args[0], translation, out message);
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, success ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            return success ? 0 : 1;
        }

        /// <summary>
        /// Flashes the firmware file to the one attached DalraVel; message is the text shown at the end.
        /// </summary>
        public static bool Flash(string file, Translation translation, out string message)
        {
            FTDI_Handler.FTDIHandler ftdiHandler = new FTDI_Handler.FTDIHandler();
            List<TargetInfo> targets;
            ftdiHandler.GetTargets(out targets);
            // Only devices whose description contains the constant count; the match is
            // case-sensitive.
            List<TargetInfo> dalraVels = targets.Where(t => t.Description.Contains(Constants.FTDI_PROGRAMMER_USBDESCRIPTION)).ToList();
            if (dalraVels.Count == 0)
            {
                message = translation.mErrDalraVelnotAttached;
                return false;
            }
            // More than one match is refused, since there is no way to pick the target.
            if (dalraVels.Count > 1)
            {
                message = translation.mErrDalraVeltoManyAttached;
                return false;
            }

            FirmwareFileName fwName = new FirmwareFileName(Path.GetFileName(file));
            FWTargetMCU target = FWTargetMCU.Unknown;
            // An underscore is appended to the parsed Name before comparing; a name matching
            // neither constant leaves Unknown.
            if (fwName.Name + "_" == Constants.uCMain_FWName)
            {
                target = FWTargetMCU.uC429;
            }
            else if (fwName.Name + "_" == Constants.uCIO_FWName)
            {
                target = FWTargetMCU.uC051;
            }
            // The target check runs before the extension check, so a wrongly named file reports an
            // unknown target whatever its extension.
            if (target == FWTargetMCU.Unknown)
            {
                message = translation.mUnknownTargetUC;
                return false;
            }
            // The flasher takes a binary image: the file's bytes.
            if (!Path.GetExtension(file).Equals(".bin", StringComparison.OrdinalIgnoreCase))
            {
                message = translation.mUnsupportedFileFormat;
                return false;
            }

            byte[] image;
            try
            {
                image = File.ReadAllBytes(file);
            }
            catch (Exception ex)
            {
                // The exception text is appended, e.g., a missing file or denied access.
                message = translation.mErrFlashFailed + Environment.NewLine + ex.Message;
                return false;
            }

            // The device is opened by the serial number found above.
            if (!ftdiHandler.Connect(dalraVels[0].SN))
            {
                message = translation.mErrDalraVelnotAttachedOrBusy;
                return false;
            }
            // Stays null until a completed or failed status arrives.
            STM32FXXX_Flasher.UploadStatusEventArgs end = null;
            try
            {
                STM32FXXX_Flasher flasher = new STM32FXXX_Flasher(image, ftdiHandler.Ftdi);
                flasher.NumberOfTries = Constants.NuberOfRetries;
                ManualResetEvent done = new ManualResetEvent(false);
                // Each message is printed before the status check, so the final event's text
                // reaches the console too.
                flasher.UploadStatus += (sender, e) =>
                {
                    if (e.Message != null)
                    {
                        Console.WriteLine(e.Message);
                    }
                    if (e.UploadStatus == STM32FXXX_Flasher.UploadStatusType.UploadRetry)
                    {
                        Console.WriteLine(translation.sRetrying);
                    }
                    else if (e.UploadStatus == STM32FXXX_Flasher.UploadStatusType.UploadCompleted || e.UploadStatus == STM32FXXX_Flasher.UploadStatusType.UploadFailed)
                    {
                        end = e;
                        done.Set();
                    }
                };
                // Init must run before the upload starts.
                flasher.Init(target);
                flasher.UploadFirmwareAsync();
                // There is no timeout; Main waits until a completed or failed status arrives.
                done.WaitOne();
            }
            finally
            {
                // The device is disconnected even when the flasher throws; the exception then
                // leaves Flash.
                ftdiHandler.Disconnect();
            }

            // end is set whenever WaitOne returns, because the handler assigns it before
            // signalling.
            bool success = end.UploadStatus == STM32FXXX_Flasher.UploadStatusType.UploadCompleted;
            message = success ? translation.mErrFlashSuccess : translation.mErrFlashFailed + Environment.NewLine + end.Message;
            return success;
        }
    }
}
