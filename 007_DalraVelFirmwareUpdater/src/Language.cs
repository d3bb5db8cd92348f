/*
 * Two display languages; English, value zero, is the default.
 */
namespace DalraVel_FirmwareUpdater
{
    public enum Language
    {
        English,
        German
    }
}
