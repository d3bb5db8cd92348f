namespace STM32_Flasher.DataEntities
{
    /// <summary>
    /// Information status of the local firmware.
    /// </summary>
    public enum FirmwareInfoLocal
    {
        /// <summary>
        /// File is not found on the system.
        /// </summary>
        NOTFOUND = 0,
        /// <summary>
        /// File is available on the system and it is up-to-date.
        /// </summary>
        UPTODATE = 1,
        /// <summary>
        /// File is available on the system but it out-dated.
        /// </summary>
        OUTDATED = 2,
        /// <summary>
        /// File is available on the system but it is corrupted.
        /// </summary>
        CORUPTED = 3
    }
}
