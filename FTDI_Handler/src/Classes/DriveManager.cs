using System;
using System.Management;

namespace FTDIHandler.Classes
{
    public static class DriveManager
    {
        /// <summary>
        /// Formats the volume of the given drive letter through WMI (Win32_Volume.Format).
        /// </summary>
        /// <returns>true when the volume was found and Format returned 0</returns>
        public static bool FormatDrive(char driveLetter, string label, string fileSystem, bool quickFormat, bool enableCompression, int? clusterSize)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                "SELECT * FROM Win32_Volume WHERE DriveLetter = '" + driveLetter + ":'"))
            {
                foreach (ManagementObject volume in searcher.Get())
                {
                    object result = volume.InvokeMethod("Format", new object[] { fileSystem, quickFormat, clusterSize, label, enableCompression });
                    return Convert.ToUInt32(result) == 0;
                }
            }
            return false;
        }
    }
}
