/*
 * Starts the program through its real Main with command-line switches. It checks which logger
 * control the switches choose, that the control sits in the motor group box, which tabs the window
 * has and whether the temperature group box is added. A second test checks that a log file switch
 * loads the file once the window is shown.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZendaLor.Managers;

namespace Tests.ZendaLor
{
    public class ProgramTests
    {
        /// <summary>
        /// Each row gives the switches, the expected logger type name, the expected tab names in
        /// order and whether the temperature group is shown. In the rows given, "/com:sim
        /// /com:vcom" yields the serial manager, and "/Expert /unknown" yields the default layout.
        /// </summary>
        [Theory]
        [InlineData("", "D2XXmanagerV2", "tabStatus,tabGraphAuf,tabGraphZu", false)]
        [InlineData("/com:d2xx", "D2XXmanagerV2", "tabStatus,tabGraphAuf,tabGraphZu", false)]
        [InlineData("/expert", "D2XXmanagerV2", "tabStatus,tabGraphLF_EP,tabGraphLF_DM,tabGraphAufZu,tabGraphFreeMode", false)]
        [InlineData("/temperature", "D2XXmanagerV2", "tabStatus,tabGraphAuf,tabGraphZu,tabGraphTemperature", true)]
        [InlineData("/expert /temperature", "D2XXmanagerV2", "tabStatus,tabGraphLF_EP,tabGraphLF_DM,tabGraphAufZu,tabGraphFreeMode,tabGraphTemperature", true)]
        [InlineData("/com:vcom", "SerialPortManager", "tabStatus,tabGraphAuf,tabGraphZu", false)]
        [InlineData("/com:sim /com:vcom", "SerialPortManager", "tabStatus,tabGraphAuf,tabGraphZu", false)]
        [InlineData("/com:sim", "OfflineDataManager", "tabStatus,tabGraphAuf,tabGraphZu", false)]
        [InlineData("/Expert /unknown", "D2XXmanagerV2", "tabStatus,tabGraphAuf,tabGraphZu", false)]
        public void Switches_choose_the_logger_control_and_the_tabs(string switches, string logger, string tabs, bool temperature)
        {
            // Splitting with RemoveEmptyEntries turns the empty row into no arguments at all.
            using (var w = MainWindow.StartProgram(switches.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)))
            {
                Assert.Equal(logger, w.Get<IDataLogger>("_dataLogger").GetType().Name);
                // The chosen logger is itself a control and is expected inside the motor group
                // box.
                Assert.Contains((Control)w.Get<IDataLogger>("_dataLogger"), w.Get<GroupBox>("gbDataLoggerMotor").Controls.Cast<Control>());
                Assert.Equal(tabs, string.Join(",", w.Get<TabControl>("tabControl").TabPages.Cast<TabPage>().Select(t => t.Name)));
                Assert.Equal(temperature, w.Form.Controls.Contains(w.Get<GroupBox>("gbDataLoggerTemperature")));
            }
        }

        [Fact]
        public void A_log_file_switch_loads_the_file_once_the_window_is_shown()
        {
            // A relative path into the test data, passed after the "/log:" prefix.
            string log = System.IO.Path.Combine("Data", "ZendaLor", "logs", "20261218", "10", "DalraVel_LOG_3015_0001.txt");
            using (var w = MainWindow.StartProgram("/log:" + log))
            {
                // Wait polls until the field holds a non-null table, which marks the file as
                // loaded.
                MainWindow.Wait(() => w.Get<System.Collections.Hashtable>("htSeriesAuf"));
                Assert.StartsWith("ZendaLor (DalraVel_LOG_3015_0001)", (string)w.Call(w.Form, "get_Text"));
                Assert.False((bool)w.Call(w.Get<TabPage>("tabStatus"), "get_Visible")); // Grafik Auf shows, not the status page behind it
            }
        }
    }
}
