/*
 * Writes an icon table file into a fresh temporary folder, reads it back and checks lookups in the
 * GUI table and the content table, by number or by numeric string. Each test builds its own
 * ContIcons on dir/xml/Icons.xml. InitXML runs before ReadXML, and GetIcons runs only after
 * ReadXML has loaded the tables. Dispose removes the whole folder afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ContentIcons;
using Xunit;

namespace Tests.ContentIcons
{
    public class ContIconsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so a new GUID here gives every test its own
        /// folder and no test can read or delete another's files.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "conticons-" + Guid.NewGuid().ToString("N"));
        string File => Path.Combine(dir, "xml", "Icons.xml");

        /// <summary>
        /// Each row is a key and a file name: key 0 maps to home.png in the GUI table, and key 66
        /// maps to commissioning.png in the content table.
        /// </summary>
        static readonly string[][] Gui = { new[] { "0", "home.png" } };
        static readonly string[][] Content = { new[] { "66", "commissioning.png" } };

        public void Dispose() { if (Directory.Exists(dir)) Directory.Delete(dir, true); }

        [Fact]
        public void TablesAreWrittenReadAndLookedUp()
        {
            var icons = new ContIcons(File);
            Assert.True(icons.InitXML("3", Gui, Content), icons.LastError);
            Assert.True(icons.ReadXML(), icons.LastError);

            Assert.Equal("3", icons.XMLVersion);
            Assert.Equal("home.png", icons.GetElementTextGUI(0));
            Assert.Equal("commissioning.png", icons.GetElementTextContent("66"));
            // Key 0 exists only in the GUI table, so the content lookup returns an empty string
            // instead of failing; a non-numeric key does the same.
            Assert.Equal(string.Empty, icons.GetElementTextContent(0));
            Assert.Equal(string.Empty, icons.GetElementTextGUI("not a number"));
        }

        [Fact]
        public void BuiltInDefaultsAreWrittenAndRead()
        {
            var icons = new ContIcons(File);
            Assert.True(icons.InitXML(), icons.LastError);
            Assert.True(icons.ReadXML(), icons.LastError);

            // InitXML without a version argument writes no version, and XMLVersion reads back as
            // null.
            Assert.Null(icons.XMLVersion);
            Assert.Equal(@"TreeView\commissioning.png", icons.GetElementTextContent(66));
            Assert.Equal(@"TreeView\home.png", icons.GetElementTextGUI(15));
        }

        [Fact]
        public void GetIconsLoadsThePngFilesAndListsTheMissingOnes()
        {
            var icons = new ContIcons(File);
            Assert.True(icons.InitXML("3", Gui, Content));
            Assert.True(icons.ReadXML());
            // Only home.png is created, so GetIcons returns false, adds gui:0 but not content:66,
            // and names the missing file's full path in LastError.
            using (var bmp = new Bitmap(16, 16)) bmp.Save(Path.Combine(dir, "home.png"), ImageFormat.Png);

            using (var il = new ImageList())
            {
                Assert.False(icons.GetIcons(dir, il));
                Assert.True(il.Images.ContainsKey("gui:0"));
                Assert.False(il.Images.ContainsKey("content:66"));
                Assert.Contains(Path.Combine(dir, "commissioning.png"), icons.LastError);
            }
        }

        [Fact]
        public void ReadingAMissingFileFails()
        {
            var icons = new ContIcons(File);
            Assert.False(icons.ReadXML());
            Assert.NotEmpty(icons.LastError);
        }
    }
}
