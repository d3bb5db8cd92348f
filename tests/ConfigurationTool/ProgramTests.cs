/*
 * Runs the tool's Program against a settings folder of its own and, for the start tests, a
 * DrivePeer that answers the drive's requests. The constructor points Constants at a new temporary
 * folder and captures the console. Dispose undoes both, clears the device variables and deletes
 * the folder, so each test starts with no settings files and no advertised drive. The settings
 * tests check what LoadSettings writes, keeps, backs up and prints. The start tests name the
 * drive's endpoint in FTD2XX_DEVICES or BLE_DEVICES and check Main's output, its exit code and the
 * requests the drive received.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DalraVel_ConfigurationTool;
using Tests.Helpers;
using Xunit;
using static Tests.Helpers.DrivePeer;

namespace Tests.ConfigurationTool
{
    /// <summary>The tool's start: settings, connect, configuration, monitoring, commissioning.</summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a new name, and the folder exists only once LoadSettings makes
        /// it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "cfgtool-" + Guid.NewGuid().ToString("N"));
        readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Kept before the redirect so that Dispose can put it back.
        /// </summary>
        readonly TextWriter console = Console.Out;

        public ProgramTests()
        {
            Constants.DalraVelSettingDir = dir;
            Constants.DalraVelIconDir = Path.Combine(dir, "Icons");
            // Synchronized because in the commissioning test Main runs on a thread of its own
            // while the test thread reads the output.
            Console.SetOut(TextWriter.Synchronized(output));
        }

        public void Dispose()
        {
            Console.SetOut(console);
            // These variables are process-wide, and if left set they would give the next test a
            // drive, whereas Start_WithoutDrive_CannotConnect needs none.
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", null);
            Environment.SetEnvironmentVariable("BLE_DEVICES", null);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>A line of the drive's configuration or monitoring data: header F1, fields split by 0x81.</summary>
        internal static byte[] Line(string head, params string[] fields) => Frame("\u00F1" + head + string.Join("\u0081", fields));

        /// <summary>The drive with a configuration of two items, a push message, and two monitoring items of which one has a value.</summary>
        static DrivePeer Drive(string learnRunStatus = "OK")
        {
            var drive = new DrivePeer();
            // With a single field, Join adds no 0x81, so Line("ZKOK12") gives the same bytes as
            // Line("ZKOK", "12"). The F9 frame ahead of the configuration is the push message
            // whose text the USB test looks for.
            drive.Answer("\u00F1AK", Frame("\u00F9SM0142\u0081FF0000\u00810\u0081Door open"), Line("ZKOK12"),
                Line("90JA", "1", "0", "Door"), Line("93JA", "2", "1", "Speed", "10", "50", "90", "5"), Line("91JA", "3", "1", "Mode", "2"),
                Line("92NE", "4", "3", "Fast", "1"), Line("96JA", "5", "1", "Beep", "Off", "On", "1"), Line("9EJA", "6", "1", "Matrix", "1F", "0F", "03"),
                Line("9FJA", "7", "6", "Side", "Left", "Right", "0"), Line("KEOK"));
            drive.Answer("\u00F1AM", Line("ZMOK"), Line("98JA", "1", "Force"), Line("98JA", "2", "Speed"), Line("MEOK"));
            // {"1":{"Color":"Green","Value":"150","Unit":"N"}} in the drive's tokens
            drive.Answer("\u00F1AW", Line("99OK\u0085\u00871\u0087\u0084\u0085\u0087\u008A\u0087\u0084\u00D0\u0083\u0087\u008B\u0087\u0084\u0087150\u0087\u0083\u0087\u008C\u0087\u0084\u00C3\u0086\u0086"));
            drive.Answer("\u00F197", Line("97OK"));
            // The status joins BL to make BLOK or BLF3, which decides the commissioning result in
            // the theory below.
            drive.Answer("\u00F1BL", Line("BL" + learnRunStatus));
            return drive;
        }

        /// <summary>
        /// Each request is looked up with its F1 header, and the lookup must find every one.
        /// </summary>
        void AssertAsked(DrivePeer drive, params string[] requests)
        {
            foreach (var request in requests)
                Assert.NotNull(drive.Received("\u00F1" + request));
        }

        string LanguageXml => Path.Combine(dir, "Language.xml");
        string IconsXml => Path.Combine(dir, "Icons.xml");

        [Fact]
        public void Settings_OnAnEmptyFolder_WritesAndReadsBothFiles()
        {
            Assert.True(Program.LoadSettings());

            // Both files come out with their built-in versions, V008 and V002.
            Assert.Contains("<Version>V008</Version>", File.ReadAllText(LanguageXml));
            Assert.Contains("<Version>V002</Version>", File.ReadAllText(IconsXml));
            Assert.Contains("Creating default xml language xmlfile ..", output.ToString());
            Assert.Contains("Icons xml not exist. Writing default xml", output.ToString());
            Assert.Equal("Close", Program._ml.GetElementTextGUI(XMLElementType.Close));
        }

        [Fact]
        public void Settings_OnACurrentFile_ReadsItAsItIs()
        {
            Program.LoadSettings();
            // Only the active language changes, and the version stays current.
            File.WriteAllText(LanguageXml, File.ReadAllText(LanguageXml).Replace("<ActiveLanguage>0<", "<ActiveLanguage>1<"));

            Assert.True(Program.LoadSettings());

            // Schließen shows that the edited file was read and not rewritten.
            Assert.Equal("Schließen", Program._ml.GetElementTextGUI(XMLElementType.Close));
            Assert.False(File.Exists(LanguageXml + ".bak"));
        }

        [Fact]
        public void Settings_OnOutdatedFiles_KeepsThemAsBackupAndWritesNewOnes()
        {
            Program.LoadSettings();
            // The outdated file also switches the language, so Close below shows that its content
            // was set aside.
            File.WriteAllText(LanguageXml, File.ReadAllText(LanguageXml).Replace("V008", "V001").Replace("<ActiveLanguage>0<", "<ActiveLanguage>1<"));
            File.WriteAllText(IconsXml, File.ReadAllText(IconsXml).Replace("V002", "V001"));

            Assert.True(Program.LoadSettings());

            Assert.Contains("V001", File.ReadAllText(LanguageXml + ".bak"));
            Assert.Contains("V001", File.ReadAllText(IconsXml + ".bak"));
            Assert.Contains("V008", File.ReadAllText(LanguageXml));
            Assert.Contains("V002", File.ReadAllText(IconsXml));
            Assert.Contains("Language XMLVersion differs from built in XMLVersion.", output.ToString());
            Assert.Equal("Close", Program._ml.GetElementTextGUI(XMLElementType.Close));
        }

        [Fact]
        public void Settings_OnACurrentFileWithoutAMessage_PrintsItsKey()
        {
            Program.LoadSettings();
            string xml = File.ReadAllText(LanguageXml);
            // With the IconsXMLReading entry renamed, that message has no text, and its key is
            // printed alone on a line.
            File.WriteAllText(LanguageXml, xml.Replace(">IconsXMLReading<", ">Removed<"));

            Assert.True(Program.LoadSettings());

            Assert.Contains(Environment.NewLine + "IconsXMLReading" + Environment.NewLine, output.ToString());
        }

        [Fact]
        public void Settings_WhenTheFolderCannotBeMade_Stops()
        {
            // A file at the folder's path keeps the folder from being made. It is deleted in
            // finally because Directory.Exists in Dispose is false for a file.
            File.WriteAllText(dir, "");
            try
            {
                Assert.False(Program.LoadSettings());
                Assert.Contains("Cannot setup the root folder", output.ToString());
            }
            finally { File.Delete(dir); }
        }

        [Fact]
        public void Start_OverUsb_ReadsConfigurationAndMonitoring()
        {
            using (var drive = Drive())
            {
                // The device list names one drive, ending with the peer's endpoint.
                Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "DV000001,DalraVel A," + drive.Peer.Endpoint);

                Assert.Equal(0, Program.Main(new string[0]));

                string text = output.ToString();
                Assert.Contains("Connecting DalraVel via USB ..", text);
                // Configuration lines print as index, parent, type, text and visibility, followed
                // by the type's values.
                Assert.Contains("1 0 Node Door visible", text);
                Assert.Contains("2 1 Slider Speed visible min 10 value 50 step 5 max 90", text);
                Assert.Contains("3 1 ComboLabel Mode visible default 2", text);
                Assert.Contains("4 3 ComboItem Fast hidden selected", text);
                Assert.Contains("5 1 ToggleOption Beep visible Off/On state 1", text);
                // The masks 1F, 0F and 03 print in hex without leading zeros, giving 1F, F and 3.
                Assert.Contains("6 1 MatrixParameter Matrix visible values 1F display F defaults 3", text);
                Assert.Contains("7 6 MatrixToggleOption Side visible Left/Right state 0", text);
                // Only item 1 gets a value from the AW answer, and item 2, Speed, has none.
                Assert.Contains("1 Force 150 N visible Green", text);
                Assert.Contains("42 Door open", text);
                Assert.Contains("Disconnecting DalraVel ..", text);
                // AK, AM and AW are the configuration, monitoring and value requests whose answers
                // Drive sets up.
                AssertAsked(drive, "AK", "AM", "AW");
            }
        }

        [Fact]
        public void Start_OverBluetoothLE_ReadsConfiguration()
        {
            using (var drive = Drive())
            {
                Environment.SetEnvironmentVariable("BLE_DEVICES", "AZT2020,0123456789AB,6E400001-B5A3-F393-E0A9-E50E24DCCA9E," +
                    "6E400002-B5A3-F393-E0A9-E50E24DCCA9E,6E400003-B5A3-F393-E0A9-E50E24DCCA9E," + drive.Peer.Endpoint);

                Assert.Equal(0, Program.Main(new[] { "/ble" }));

                Assert.Contains("100% bluetooth connection done", output.ToString());
                Assert.Contains("2 1 Slider Speed", output.ToString());
            }
        }

        [Fact]
        public void Start_WithoutDrive_CannotConnect()
        {
            // With neither device variable set, no drive is found and Main returns 1.
            Assert.Equal(1, Program.Main(new string[0]));

            Assert.Contains("Cannot connect DalraVel.", output.ToString());
        }

        [Theory]
        [InlineData("OK", "Commissioning was carried out successfully.", 0)]
        [InlineData("F3", "Commissioning failed. Please try again.", 1)]
        public void Start_WithOrder_CommissionsInCommissioningForm(string learnRunStatus, string result, int exitCode)
        {
            using (var drive = Drive(learnRunStatus))
            {
                Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "DV000001,DalraVel A," + drive.Peer.Endpoint);
                int rc = -1;
                // Main runs on a thread of its own because it returns only after the form is
                // closed.
                var start = new Thread(() => rc = Program.Main(new[] { "/order:4711" }));
                start.Start();

                CommissioningForm form = null;
                Button close = null;
                // Polls every 50 ms, up to 300 times or 15 seconds, until btnClose is visible; the
                // result label is read after that.
                for (int i = 0; i < 300 && (close == null || !close.Visible); i++)
                {
                    Thread.Sleep(50);
                    form = Application.OpenForms.OfType<CommissioningForm>().FirstOrDefault();
                    close = form?.Controls["btnClose"] as Button;
                }
                Assert.True(close?.Visible, "CommissioningForm shows no result: " + output);
                Assert.Equal(result, form.Controls["lblStatusResult"].Text);
                // The click runs on the form's own thread through Invoke, because Windows Forms
                // controls must be used from the thread that created them.
                form.Invoke((Action)close.PerformClick);

                Assert.True(start.Join(5000));
                Assert.Equal(exitCode, rc);
                // The 97 request carries the order number 4711 from /order:4711.
                AssertAsked(drive, "AK", "AM", "AW", "97\u0080\u0080*10.01;4711*", "BL");
            }
        }
    }
}
