namespace STM32_Flasher.DataEntities
{
    /// <summary>
    /// Specifies the mode to use when writting firmware to the MCUs.
    /// </summary>
    public enum FWWriteMode
    {
        /// <summary>
        /// Writes the firmware with the provided buffer size.
        /// </summary>
        NORMAL = 0,
        /// <summary>
        /// Writes the firmware with maximum buffer size. Erases all memory pages.
        /// </summary>
        BURST = 1
    }
}
