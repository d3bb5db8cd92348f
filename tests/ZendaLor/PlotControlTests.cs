/*
 * Loads one recorded log into the expert free view and works its controls on the UI thread. It
 * turns on the state-machine tooltips, filters them, hides and shows motors, picks the X and Y
 * columns and zooms. After each step it reads the chart's series, callout annotations and axis.
 * The zoom checked at the end must survive a motor toggle.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using ZendaLor.DataEntities;
using ZendaLor.Forms;

namespace Tests.ZendaLor
{
    public class PlotControlTests
    {
        [Fact]
        public void Free_view_choices_state_machine_and_motor_toggles_tooltip_filter_and_zoom()
        {
            using (var w = new MainWindow(expert: true))
            {
                // Drops the log as the drag-drop handler receives it, with file 1 as the only
                // path.
                w.Call(w.Form, "MainForm_DragDrop", w.Form, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { Path.GetFullPath(D2xxLoggingTests.LogFile(1)) }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                var chart = w.Get<Chart>("chartFreeMode");
                MainWindow.Wait(() => chart.Series.Count == 2);
                // Collects the callouts whose Tag equals the given tag, sorted by text so the
                // comparisons do not depend on the order the chart holds them in.
                Func<string, CalloutAnnotation[]> tips = tag => chart.Annotations.Where(a => tag.Equals(a.Tag)).Cast<CalloutAnnotation>().OrderBy(a => a.Text).ToArray();

                w.Ui(() => w.Get<CheckBox>("chkFree_SM").Checked = true);
                // Motor 1 gets two callouts, one of them carrying an input line as well; motor 2
                // gets none.
                Assert.Equal(new[] { "M1:AB_STATE AUF_START" + Environment.NewLine + "DI:Eingang 1", "M1:AB_STATE ZU_START" }, tips("Motor1_Tooltip").Select(a => a.Text));
                Assert.Empty(tips("Motor2_Tooltip"));

                w.Ui(() => w.Get<TextBox>("tbTTfilter").Text = "zu_start");
                // The filter is applied on Return. "zu_start" matches "ZU_START", so case does not
                // count: sorted by text, the AUF_START callout keeps the normal color and the
                // ZU_START one takes the filter color.
                w.Call(w.Form, "tbTTfilter_KeyDown", null, new KeyEventArgs(Keys.Return));
                var settings = w.Get<SettingsForm>("_settingsForm").Settings;
                Assert.Equal(new[] { settings.M1AnnotColor, settings.M1AnnotFltrColor }, tips("Motor1_Tooltip").Select(a => a.BackColor));

                w.Ui(() => w.Get<CheckBox>("chkMotor1").Checked = false);
                // With motor 1 off, the chart has no series and no motor 1 callouts, but the input
                // text stays as a motor 2 callout.
                Assert.Empty(chart.Series);
                Assert.Empty(tips("Motor1_Tooltip"));
                Assert.Equal("DI:Eingang 1", tips("Motor2_Tooltip").Single().Text);
                w.Ui(() => w.Get<CheckBox>("chkMotor1").Checked = true);

                // Indices 1, 3 and 4 choose position for X and the two speed columns for Y1 and
                // Y2, as the series names and axis title below confirm.
                w.Ui(() => { w.Get<ComboBox>("cbFree_X").SelectedIndex = 1; w.Get<ComboBox>("cbFree_Y1").SelectedIndex = 3; w.Get<ComboBox>("cbFree_Y2").SelectedIndex = 4; });
                Assert.Equal(new[] { "M1:Geschwindigkeit", "M1:Geschwindigkeit-Soll" }, chart.Series.Select(s => s.Name));
                Assert.Equal("Position, [mm]", chart.ChartAreas[0].AxisX.Title);

                w.Ui(() => chart.ChartAreas[0].AxisX.ScaleView.Zoom(100, 300));
                // Toggling motor 2 after the zoom must leave the X view zoomed with its minimum
                // still at 100.
                w.Ui(() => w.Get<CheckBox>("chkMotor2").Checked = false);
                Assert.True(chart.ChartAreas[0].AxisX.ScaleView.IsZoomed);
                Assert.Equal(100, chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum);
            }
        }
    }
}
