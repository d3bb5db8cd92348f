using System;
using System.IO;

namespace STM32_Flasher.DataEntities
{
    /// <summary>
    /// Storage of local firmware fault-tolerant paths.
    /// </summary>
    public class FirmwarePaths
    {
        public string MainLocal_New { get; set; }
        public string MainLocal_Old { get; set; }
        public string IOLocal_New { get; set; }
        public string IOLocal_Old { get; set; }

        /// <summary>
        /// Returns the path of the local firmware directory.
        /// </summary>
        /// <returns></returns>
        public string GetLocalFWPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Constants.FWlocaldir);
        }
    }
}
