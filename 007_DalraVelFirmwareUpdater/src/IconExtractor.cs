/*
 * Loads one icon from a resource file through the Windows ExtractIconEx call and copies either the
 * large or the small handle into an Icon, then destroys both handles. Null is returned when the icon
 * cannot be had (no Shell32.dll, as under Mono, or FromHandle throws).
 */
using System;
using System.Runtime.InteropServices;

namespace DalraVel_FirmwareUpdater
{
    public class IconExtractor
    {
        [DllImport("Shell32.dll", EntryPoint = "ExtractIconExW", CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern int ExtractIconEx(string sFile, int iIndex, out IntPtr piLargeVersion, out IntPtr piSmallVersion, int amountIcons);

        [DllImport("User32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public static System.Drawing.Icon Extract(string file, int number, bool largeIcon)
        {
            IntPtr large;
            IntPtr small;
            try
            {
                // Requests exactly one icon, the one at the given index.
                ExtractIconEx(file, number, out large, out small, 1);
                // the Icon gets its own copy, so that both extracted handles can be given back
                System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(largeIcon ? large : small).Clone();
                DestroyIcon(large);
                DestroyIcon(small);
                return icon;
            }
            catch
            {
                return null;
            }
        }
    }
}
