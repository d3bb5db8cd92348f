/*
 * Helpers shared by the main window and the file explorer.
 */
using System;
using System.Globalization;
using System.IO;

namespace ZendaLor.Helpers
{
    public static class Common
    {
        /// <summary>
        /// Reads the time of a log file from its place in the log folder, &lt;output dir&gt;/yyyyMMdd/HH/DalraVel_LOG..._mmss_nnnn.txt.
        /// Throws FormatException or IndexOutOfRangeException on a name that does not fit; filterQcalc gives both callers the same result.
        /// </summary>
        public static DateTime SyririxDBPathtoDateTime(FileInfo fi, bool filterQcalc)
        {
            string[] parts = Path.GetFileNameWithoutExtension(fi.Name).Split('_');
            string stamp = fi.Directory.Parent.Name + fi.Directory.Name + parts[parts.Length - 2];
            return DateTime.ParseExact(stamp, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        }
    }
}
