/*
 * Two display languages; Enlglish, value zero, is the default.
 */
namespace DalraVel_FirmwareUpdater
{
    public enum Language
    {
        Enlglish,
        German
    }
}
