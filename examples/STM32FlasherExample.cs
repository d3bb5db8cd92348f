/*
 * Checks and flashes one firmware image. It reads the image and the optional MD5 record, returning
 * 1 on any read error, and prints the hardware name and version parsed from the file name. It
 * verifies the record when one is given. It then opens the first FTDI device and blocks on an
 * event until UploadStatus reports completion or failure, returning 0 only on UploadCompleted.
 */
using System;
using System.IO;
using System.Threading;
using FTD2XX_NET;
using STM32_Flasher;
using STM32_Flasher.DataEntities;
using STM32_Flasher.Parsers;

namespace Examples
{
    /// <summary>STM32FXXX_Flasher: prints a firmware file name's hardware name and version, verifies an MD5 record
    /// against the file, and flashes the file to the first device in FTD2XX_DEVICES, printing the UploadStatus messages.</summary>
    static class STM32FlasherExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: Examples.exe stm32flasher <Main_|IO_ firmware .bin> [.SYSTART MD5 record file]");
                return 1;
            }
            byte[] image, record = null;
            try
            {
                image = File.ReadAllBytes(args[0]);
                if (args.Length > 1)
                    record = File.ReadAllBytes(args[1]);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
                return 1;
            }
            var name = new FirmwareFileName(Path.GetFileName(args[0]));
            Console.WriteLine($"hardware name: {name.Name}, hardware version: {name.HWver}");
            if (record != null)
            {
                var md5 = new MD5Systart(image, record);
                Console.WriteLine("MD5 record: " + (md5.Verify() ? "OK" : "status " + md5.Status));
            }

            var ftdi = new FTDI();
            uint count = 0;
            ftdi.GetNumberOfDevices(ref count);
            var devices = new FTDI.FT_DEVICE_INFO_NODE[count];
            ftdi.GetDeviceList(devices);
            // count == 0 is tested first, so devices[0] is never read from an empty array.
            if (count == 0 || ftdi.OpenBySerialNumber(devices[0].SerialNumber) != FTDI.FT_STATUS.FT_OK)
            {
                Console.WriteLine("error: no FTDI device to open (FTD2XX_DEVICES)");
                return 1;
            }
            var flasher = new STM32FXXX_Flasher(image, ftdi);
            var done = new ManualResetEvent(false);
            // The handler writes completed before done.Set, and Run reads it only after WaitOne
            // returns.
            bool completed = false;
            flasher.UploadStatus += (s, e) =>
            {
                if (e.Message != null)
                    Console.WriteLine($"{e.UploadStatus}: {e.Message}");
                if (e.UploadStatus == STM32FXXX_Flasher.UploadStatusType.UploadCompleted || e.UploadStatus == STM32FXXX_Flasher.UploadStatusType.UploadFailed)
                {
                    completed = e.UploadStatus == STM32FXXX_Flasher.UploadStatusType.UploadCompleted;
                    done.Set();
                }
            };
            // The handler is attached before Init and the upload start, so every status the upload
            // raises reaches it; a parsed name of IO picks uC051, any other name uC429.
            flasher.Init(name.Name == "IO" ? FWTargetMCU.uC051 : FWTargetMCU.uC429);
            flasher.UploadFirmwareAsync();
            // No timeout: if neither UploadCompleted nor UploadFailed is raised, Run does not
            // return.
            done.WaitOne();
            ftdi.Close();
            return completed ? 0 : 1;
        }
    }
}
