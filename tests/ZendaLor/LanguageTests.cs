/*
 * Switches the main window between English and German through its two menu handlers and reads back
 * the labels of the window title, a tab, a check box, the logger control's start button and the
 * checked state of the English menu item.
 */
using System;
using System.Windows.Forms;
using Xunit;
using ZendaLor.DataEntities;

namespace Tests.ZendaLor
{
    public class LanguageTests
    {
        [Fact]
        public void English_and_German_relabel_the_main_window_and_the_logger_control()
        {
            using (var w = new MainWindow(mode: ComMode.DirectD2XX))
            {
                // The start button lives inside the logger control, so this checks that relabeling
                // reaches that child control too.
                var start = MainWindow.Get<Button>(w.Get<Control>("_dataLogger"), "btnLoggerStartStop");
                w.Call(w.Form, "menuEnglish_Click", null, EventArgs.Empty);
                Assert.Equal("DalraVel-Datalogger Tool V014", (string)w.Call(w.Form, "get_Text"));
                Assert.Equal("Open chart", w.Get<TabPage>("tabGraphAuf").Text);
                Assert.Equal("Enable log files", w.Get<CheckBox>("chkEnableLogging").Text);
                Assert.Equal("Start datalogger", start.Text);
                Assert.True(w.Get<ToolStripMenuItem>("menuEnglish").Checked);

                // After German is chosen, the same controls show German text and the English item
                // is no longer checked.
                w.Call(w.Form, "menuGerman_Click", null, EventArgs.Empty);
                Assert.Equal("Grafik Auf", w.Get<TabPage>("tabGraphAuf").Text);
                Assert.Equal("Daten Logger starten", start.Text);
                Assert.False(w.Get<ToolStripMenuItem>("menuEnglish").Checked);
            }
        }
    }
}
