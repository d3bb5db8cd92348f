/*
 * Runs MultiLang end to end on one XML path, taken from the first argument or else Language.xml in
 * the temp folder. InitXML and ReadXML must both succeed before any lookup. It then prints texts
 * under languages 0 and 1 and saves, returning 0 on success or 1 on any failure.
 */
using System;
using System.IO;
using MultiLanguage;

namespace Examples
{
    /// <summary>MultiLang: writes its built-in defaults, reads them, looks a few texts up, switches the language and saves it.</summary>
    static class MultiLanguageExample
    {
        public static int Run(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "Language.xml");
            var ml = new MultiLang(file, new string[0][], new string[0][]);

            // The || stops at a failed InitXML, so ReadXML runs only after InitXML returned true;
            // either failure prints LastError and exits with 1.
            if (!ml.InitXML() || !ml.ReadXML())
            {
                Console.WriteLine("error: " + ml.LastError);
                return 1;
            }
            Console.WriteLine($"{file}: version {ml.XMLVersion}, {ml.LanguagesAvailable.Count} languages");
            foreach (int lang in new[] { 0, 1 })
            {
                ml.ActiveLanguage = lang;
                Console.WriteLine($"[{ml.ActiveLanguageTxt}] GUI 2: {ml.GetElementTextGUI(2)}, GUI 7: {ml.GetElementTextGUI(7)}, " +
                                  $"message 1000: {ml.GetElementTextMsg(1000)}, unknown 42: {ml.GetElementTextGUI(42)}");
            }
            if (!ml.SaveXML())
            {
                Console.WriteLine("error: " + ml.LastError);
                return 1;
            }
            // ActiveLanguageTxt shows language 1 here, the last one the loop set.
            Console.WriteLine($"saved with active language {ml.ActiveLanguageTxt}");
            return 0;
        }
    }
}
