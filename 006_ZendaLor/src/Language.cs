/*
 * Two display languages; English, value zero, is the default.
 */
namespace ZendaLor
{
    public enum Language
    {
        English,
        German
    }
}
