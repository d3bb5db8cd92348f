/*
 * Two display languages; Enlglish, value zero, is the default.
 */
namespace ZendaLor
{
    public enum Language
    {
        Enlglish,
        German
    }
}
