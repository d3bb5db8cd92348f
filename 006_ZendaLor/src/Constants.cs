/*
 * Holds shared settings for the logger: serial baud rates, the data timeout, buffer limits, and
 * the folder and file paths for user data, settings, logs and crash dumps. The paths are built
 * once, when the class is first used, from the current user's Documents folder and the
 * machine-wide application data folder.
 */
using System;
using System.Linq;

namespace ZendaLor
{
    static class Constants
    {
        /// <summary>
        /// Values are the rates in bits per second, stored as uint. Baud_None is zero.
        /// </summary>
        public enum BAUDRATE : uint
        {
            BaudHyper       = 1152000U,
            Baud460800      = 460800,
            Baud230400      = 230400,
            Baud115200      = 115200,
            Baud57600       = 57600,

            Baud38400       = 38400,
            Baud19200       = 19200,
            Baud9600        = 9600,
            Baud4800        = 4800,
            Baud_None       = 0,
        }


        internal const int      Datatimeout         = 600;      // timeout in sec. 600(10min) tested twice without problems
        internal const int      MaxBufferSz         = 22176038; // Max buffer in bytes spotted - ~22MB for 600s log time
        internal static string  Version             = "V014";   // 2015/11/16: V014 -  - Add data logger; Modidy Manual

        /// <summary>
        /// 4 * 1024 = 4096 bytes. It is static rather than const, so it can be changed at run time.
        /// </summary>
        internal static int     SerialPortBufSz     =  1024 * 4;      // 2017/11/01 - v.012 - changed back from 40 to 4k using Logpaser to read log files 

        /// <summary>
        /// Personal resolves to the current user's Documents folder, so this folder is per user.
        /// The settings and log folders below sit under CommonApplicationData and are shared by all
        /// users.
        /// </summary>
        internal static string DalraVelDefDataDir = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            "Syririx", "DalraVel", "Datalogger" );
        
        internal static string SyririxDir = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Syririx" );
        
        internal static string DataloggerSettingDir = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Syririx", "DalraVel", "Datalogger" );

        internal static string DataloggerLogsDir = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Syririx", "DalraVel", "Datalogger", "Logs" );

        internal static string DataloggerSettingsFile = System.IO.Path.Combine(
            DataloggerSettingDir,
            "settings.xml" );

        /// <summary>
        /// This is evaluated once, at type initialization, so a run that passes midnight keeps
        /// writing to the file named for its start day. The name is crashdump_ followed by a
        /// two-digit year, month and day.
        /// </summary>
        internal static string CrashDumpFilename = string.Format("crashdump_{0}.txt", DateTime.Now.ToString("yyMMdd"));

        internal static string DataloggerCrashDumpFile = System.IO.Path.Combine(
            DataloggerLogsDir,
            CrashDumpFilename);

        public static string    FTDI_PROGRAMMER_USBDESCRIPTION_FLTR    = "DalraVel";
        public static int       USBReceiveTimeout       = 250;

        internal static string DataLogsZIPpassword = "<ZIP_PASSWORD>";

    }
}
