/*
 * Shared settings for the updater: FTDI pin masks, the STM32 flash size, update source addresses,
 * firmware file name prefixes and the USB stick label and size limit (the flasher's baud rates,
 * flash window, chunk size, modes and local firmware folder stand in 002's STM32_Flasher.Constants).
 * The fields are static and most are mutable, so changing one changes it for every reader.
 */
namespace DalraVel_FirmwareUpdater
{
    internal static class Constants
    {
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

        public static string FTDI_PROGRAMMER_USBDESCRIPTION = "DalraVel";
        public static uint STM32_FlashSize = 0x00100000;    // 1MByte(STM32F429) 512KByte(STM32I051)

        internal static string URLFrimwareInfo = @"https://remote.firmware-server.example/updates/firm";
        internal static string URLFrimwareInfo1 = @"http://www.firmware-server.example/documents/firmware.txt";

        internal static int NuberOfRetries = 5;

        public static string uCMain_FWName = "Main_";
        public static string uCIO_FWName = "IO_";
        public static string VinculumHexxFileExt = ".mdx";

        public static string USBStickVolLabel = "DalraVel_FW";
        /// <summary>
        /// 0x0008_0000_0000 is 2^35, that is 34,359,738,368 bytes.
        /// </summary>
        public static long USBStickVolMaxCapacity = 0x0008_0000_0000; // 32 GB here
    }
}
