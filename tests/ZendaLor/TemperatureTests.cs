/*
 * Feeds the main form's temperature handlers a start, three rounds of readings for four sensors,
 * and a stop. It then checks that the chart holds four series with the expected values and that
 * one log file appears in today's output folder. Finally it clears the chart and drops that file
 * onto the form to reload it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using ZendaLor.DataEntities;
using ZendaLor.Managers;

namespace Tests.ZendaLor
{
    public class TemperatureTests
    {
        [Fact]
        public void Sensor_lines_fill_the_temperature_chart_and_its_log_file_which_loads_again()
        {
            using (var w = new MainWindow(mode: ComMode.DirectD2XX, tmode: true))
            {
                var sensor = w.Get<SerialPortManager_TSensor>("serialPortManager_TSensor1");
                w.Call(w.Form, "TemperatureLogger_Started", sensor, EventArgs.Empty);
                // Round i and sensor t send lines such as "T1:20.5\r" for i = 0, so sensor 1 gets
                // 20.5, 21.5 and 22.5.
                for (int i = 0; i < 3; i++)
                    for (int t = 1; t <= 4; t++)
                        w.Call(w.Form, "TemperatureLogger_DataReceived", sensor, "T" + t + ":2" + i + ".5\r");
                w.Call(w.Form, "TemperatureLogger_Stopped", sensor, new StoppedEventArgs());

                var chart = w.Get<Chart>("chartTemperature");
                MainWindow.Wait(() => chart.Series.Count == 4);
                Assert.Equal(new[] { 20.5, 21.5, 22.5 }, chart.Series[0].Points.Select(p => p.YValues[0]));
                // The folder name uses the local date, while the file content is checked against
                // the UTC date.
                string day = Path.Combine(w.OutputDir, DateTime.Now.ToString("yyyyMMdd"));
                // SingleOrDefault throws if more than one file matches, so the run must write
                // exactly one log.
                string log = MainWindow.Wait(() => Directory.GetFiles(day, "DalraVel_TEMPERATURELOG_*.txt").SingleOrDefault());
                Assert.StartsWith("T1:20.5:" + DateTime.UtcNow.ToString("yyyy-MM-dd"), File.ReadAllText(log));

                w.Ui(() => chart.Series.Clear());
                // The drop carries the log's path as FileDrop data with Copy allowed and chosen.
                w.Call(w.Form, "MainForm_DragDrop", w.Form, new System.Windows.Forms.DragEventArgs(new System.Windows.Forms.DataObject(System.Windows.Forms.DataFormats.FileDrop, new[] { log }), 0, 0, 0, System.Windows.Forms.DragDropEffects.Copy, System.Windows.Forms.DragDropEffects.Copy));
                MainWindow.Wait(() => chart.Series.Count == 4 && chart.Series[3].Points.Count == 3);
            }
        }
    }
}
