/*
 * The English message texts that Translation reads; the German ones stand beside them there.
 */
namespace DalraVel_FirmwareUpdater
{
    /// <summary>
    /// These are internal, so only this assembly reads them. As const fields, each use embeds the
    /// text at compile time.
    /// </summary>
    internal static class Messages
    {
        public const string errDalraVelNotAttached = "DalraVel is not attached.";
        public const string errDalraVelNotAttachedOrOccupied = "DalraVel is not attached or is already used by another application.";
        public const string errToManyDalraVelAttached = "Only one DalraVel can be attached to the computer.";
        public const string errUnknownFileExt = "Unknown firmware file extension";
        public const string errUnsupportedFileFormat = "Unsupported firmware file extension";
        public const string errUnknownTargetUC = "The target microcontroller cannot be determined from the file name";
        /// <summary>
        /// These two hold the update's outcome texts; the earlier ones report the attached device
        /// or the firmware file.
        /// </summary>
        public const string errFlashSuccess = "Update is successfully completed!";
        public const string errFlashFailed = "Update of the microcontroller failed!";
    }
}
