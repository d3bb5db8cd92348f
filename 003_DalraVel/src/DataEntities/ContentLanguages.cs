/*
 * Maps a ContentLanguage to its code string by using the enum's integer value as an index into a
 * fixed array.
 */
using DalraVel.Enums;

namespace DalraVel.DataEntities
{
    /// <summary>
    /// Language codes for the content languages.
    /// </summary>
    public static class ContentLanguages
    {

        #region ContentLanguage retrival methods

        public static string GetLanguageStr(ContentLanguage cl)
        {
            // German (0) gives "01". A value outside 0 to 2 throws IndexOutOfRangeException.
            return lang[(int)cl];
        }
        #endregion
        private static string[] lang = new string[] { "01", "02", "03" };
    }

}
