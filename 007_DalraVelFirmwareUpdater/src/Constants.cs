/*
 * Shared settings for the updater: a baud rate list per microcontroller, FTDI pin masks, the STM32
 * flash window and chunk size, update source addresses, local data folders, firmware file name
 * prefixes and the USB stick label and size limit. The fields are static and most are mutable, so
 * changing one changes it for every reader.
 */
using System;
using System.IO;
using STM32_Flasher.DataEntities;

namespace DalraVel_FirmwareUpdater
{
    internal static class Constants
    {
        public enum BAUDRATE : uint
        {
            Baud460800 = 460800,
            Baud230400 = 230400,
            Baud115200 = 115200,
            Baud57600 = 57600,
            Baud38400 = 38400,
            Baud19200 = 19200,
            Baud9600 = 9600,
            Baud4800 = 4800,
            Baud_None = 0,
        }

        /// <summary>
        /// Each member is a distinct single bit (1, 2, 4, 8), so several can be ORed into one mask.
        /// </summary>
        public enum FTD2XX_IO : int
        {
            uc429_NRST = 0x00000001,
            uc_Boot0 = 0x00000002,
            uc051_NRST = 0x00000004,
            ft_switch_update = 0x00000008,
        }

        public static string FTDI_PROGRAMMER_USBDESCTIPTION = "DalraVel";
        public static bool STM32_GlobalErase = true;
        
        public static uint STM32_StartAddress = 0x08000000; // 0x08000000
        public static uint STM32_FlashSize = 0x00100000;    // 1MByte(STM32F429) 512KByte(STM32I051)
        /// <summary>
        /// At 0x100 bytes per chunk, the full 0x100000 flash size spans 4096 chunks, ending just
        /// below 0x08100000.
        /// </summary>
        public static uint STM32_ChunkSize = 0x00000100;    // 256 Bytes

        internal static string URLFrimwareInfo = @"https://remote.firmware-server.example/updates/firm";
        internal static string URLFrimwareInfo1 = @"http://www.firmware-server.example/documents/firmware.txt";

        internal static string SyririxDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Syririx");
        internal static string DalraVeldir = Path.Combine(SyririxDir, "DalraVel");
        /// <summary>
        /// Built under CommonApplicationData, two folders below SyririxDir, and computed once when
        /// the class is first used.
        /// </summary>
        internal static string FWlocaldir = Path.Combine(DalraVeldir, "FirmwareUpdater");

        internal static int NuberOfRetries = 5;

        public static BAUDRATE[] UCMAIN_UART_BAUD = new BAUDRATE[] {
            BAUDRATE.Baud460800,
            BAUDRATE.Baud230400,
            BAUDRATE.Baud115200
        };

        public static BAUDRATE[] UCIO_UART_BAUD = new BAUDRATE[] {
            BAUDRATE.Baud230400,
            BAUDRATE.Baud115200
        };

        public static string uCMain_FWName = "Main_";
        public static string uCIO_FWName = "IO_";
        public static string VinculumHexxFileExt = ".mdx";



        public static FWWriteMode WriteMode = FWWriteMode.maximumBlockSize;
        public static FWReadMode Readmode = FWReadMode.maximumBlockSize;

        public static string USBStickVolLabel = "DalraVel_FW";
        /// <summary>
        /// 0x0008_0000_0000 is 2^35, that is 34,359,738,368 bytes.
        /// </summary>
        public static long USBStickVolMaxCapacity = 0x0008_0000_0000; // 32 GB here
    }
}
