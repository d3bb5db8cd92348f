/*
 * Exercises the MultiLang text tables. Each test builds one over a language file in a fresh
 * temporary folder, writes the tables with InitXML, reads them back with ReadXML and looks texts
 * up by number or by key text in the active language. The same Messages and Gui arrays go to the
 * constructor and to InitXML, so the fallback test can check that the constructor's tables answer
 * when no file exists. xUnit creates a new instance for each test and calls Dispose afterwards, so
 * every test starts without a file.
 */
using System;
using System.IO;
using MultiLanguage;
using Xunit;

namespace Tests.MultiLanguage
{
    public class MultiLangTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "multilang-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The file lies in a subfolder that does not exist yet, so the asserted success of InitXML
        /// also covers writing into a missing directory.
        /// </summary>
        string File => Path.Combine(dir, "sub", "Language.xml");

        /// <summary>
        /// Each row pairs a number with a language code: index 0 is "en" and index 1 is "de", which
        /// is what ActiveLanguage = 1 selects below.
        /// </summary>
        static readonly string[][] Languages = { new[] { "100", "en" }, new[] { "101", "de" } };
        /// <summary>
        /// Each row holds the key text, the number, and then one text per language in the order of
        /// Languages; the message row uses the same layout with number 1000.
        /// </summary>
        static readonly string[][] Gui = { new[] { "Connect", "2", "Connect", "Verbinden" } };
        static readonly string[][] Messages = { new[] { "Cannot connect", "1000", "Cannot connect", "Keine Verbindung" } };

        public void Dispose() { if (Directory.Exists(dir)) Directory.Delete(dir, true); }

        [Fact]
        public void TablesAreWrittenReadBackAndLookedUpInTheActiveLanguage()
        {
            var ml = new MultiLang(File, Messages, Gui);
            Assert.True(ml.InitXML("7", Languages, Gui, Messages), ml.LastError);
            Assert.True(ml.ReadXML(), ml.LastError);

            Assert.Equal("7", ml.XMLVersion);
            Assert.Equal("Connect", ml.GetElementTextGUI(2));
            Assert.Equal("Connect", ml.GetElementTextGUI("2"));
            Assert.Equal("Cannot connect", ml.GetElementTextMsg(1000));
            // An unknown number comes back as the number in angle brackets, and an unknown text
            // comes back unchanged.
            Assert.Equal("<999>", ml.GetElementTextMsg(999));
            Assert.Equal("plain text", ml.GetElementTextGUI("plain text"));
            // the table form writes one content example with texts for the third and fourth language only
            Assert.Equal("<-1>", ml.GetElementTextContent(-1));

            ml.ActiveLanguage = 1;
            Assert.Equal("Verbinden", ml.GetElementTextGUI(2));
            // A lookup by text uses the key in the first column: "Cannot connect" finds row 1000
            // and returns its German text.
            Assert.Equal("Keine Verbindung", ml.GetElementTextMsg("Cannot connect"));
            Assert.Equal("de", ml.ActiveLanguageTxt);
        }

        [Fact]
        public void BuiltInDefaultsAreWrittenAndRead()
        {
            var ml = new MultiLang(File, Messages, Gui);
            Assert.True(ml.InitXML(), ml.LastError);
            Assert.True(ml.ReadXML(), ml.LastError);

            // The parameterless InitXML writes built-in tables in four languages; index 2 carries
            // Cyrillic content text, so the round trip through the file has to keep non-ASCII
            // characters.
            Assert.Equal(4, ml.LanguagesAvailable.Count);
            Assert.Equal("Disconnect", ml.GetElementTextGUI(3));
            Assert.Equal("Cannot find DalraVel", ml.GetElementTextMsg(1001));
            ml.ActiveLanguage = 2;
            Assert.Equal("Настройки", ml.GetElementTextContent(11));
        }

        [Fact]
        public void ChangedActiveLanguageIsKeptThroughSaveAndRead()
        {
            var ml = new MultiLang(File, Messages, Gui);
            Assert.True(ml.InitXML("1", Languages, Gui, Messages));
            Assert.True(ml.ReadXML());
            ml.ActiveLanguage = 1;
            Assert.True(ml.SaveXML(), ml.LastError);

            var again = new MultiLang(File, Messages, Gui);
            Assert.True(again.ReadXML(), again.LastError);
            // A new instance that only reads the file gets index 1 back, so SaveXML stores the
            // active language in the file.
            Assert.Equal(1, again.ActiveLanguage);
            Assert.Equal("Verbinden", again.GetElementTextGUI(2));
        }

        [Fact]
        public void FallbackTextsServeWhenThereIsNoFile()
        {
            var ml = new MultiLang(File, Messages, Gui);
            // Without a file ReadXML fails and sets an error, yet the constructor's tables still
            // answer, under the version "fallback".
            Assert.False(ml.ReadXML());
            Assert.NotEmpty(ml.LastError);

            Assert.Equal("fallback", ml.XMLVersion);
            Assert.Equal("Cannot connect", ml.GetElementTextMsg(1000));
            ml.ActiveLanguage = 1;
            Assert.Equal("Verbinden", ml.GetElementTextGUI(2));
        }
    }
}
