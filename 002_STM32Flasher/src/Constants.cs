/*
 * The flasher's settings: a baud rate list per microcontroller, the STM32 flash window and chunk
 * size, the read and write modes and the local firmware folder. The fields are static and most
 * are mutable, so changing one changes it for every reader (007's updater keeps its own settings
 * in its own Constants).
 */
using System;
using System.IO;
using STM32_Flasher.DataEntities;

namespace STM32_Flasher
{
    public static class Constants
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

        public static bool STM32_GlobalErase = true;
        
        public static uint STM32_StartAddress = 0x08000000; // 0x08000000
        /// <summary>
        /// At 0x100 bytes per chunk, the full 0x100000 flash size spans 4096 chunks, ending just
        /// below 0x08100000.
        /// </summary>
        public static uint STM32_ChunkSize = 0x00000100;    // 256 Bytes

        internal static string SyririxDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Syririx");
        internal static string DalraVeldir = Path.Combine(SyririxDir, "DalraVel");
        /// <summary>
        /// Built under CommonApplicationData, two folders below SyririxDir, and computed once when
        /// the class is first used.
        /// </summary>
        internal static string FWlocaldir = Path.Combine(DalraVeldir, "FirmwareUpdater");

        public static BAUDRATE[] UCMAIN_UART_BAUD = new BAUDRATE[] {
            BAUDRATE.Baud460800,
            BAUDRATE.Baud230400,
            BAUDRATE.Baud115200
        };

        public static BAUDRATE[] UCIO_UART_BAUD = new BAUDRATE[] {
            BAUDRATE.Baud230400,
            BAUDRATE.Baud115200
        };

        public static FWWriteMode WriteMode = FWWriteMode.BURST;
        public static FWReadMode Readmode = FWReadMode.BURST;
    }
}
