using System.Linq;

namespace STM32_Flasher.DataEntities
{
    /// <summary>
    /// Specifies the mode to use when reading firmware from the MCUs.
    /// </summary>
    public enum FWReadMode
    {
        /// <summary>
        /// Reads the memory with the provided buffer size.
        /// </summary>
        NORMAL = 0,
        /// <summary>
        /// Reads the full available memory at once.
        /// </summary>
        BURST = 1
    }
}
