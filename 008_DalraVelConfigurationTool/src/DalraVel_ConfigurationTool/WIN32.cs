using System;
using System.Runtime.InteropServices;

namespace DalraVel_ConfigurationTool
{
    /// <summary>
    /// Win32 message and structure that NativeWindowListener receives
    /// </summary>
    static class WIN32
    {
        public const int WM_COPYDATA = 0x004A;

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
    }
}
