/*
 * Handles three parts of MainForm's interaction, plus disposal. The import menu lets the user pick
 * a .mei file and opens it in a FileExplorerForm, whose DatafileInvoked event comes back to this
 * form. Hovering over chartFreeMode shows a tooltip for the data point under the cursor. Depending
 * on cbFree_X, the tooltip shows either a timestamp based on _startLogTimestamp or a metre offset
 * from _startpos. Pressing Enter in tbTTfilter recolors the motor tooltip callouts so that
 * matching ones stand out.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ZendaLor.DataEntities;
using System.Windows.Forms.DataVisualization.Charting;
using Ionic.Zip;

namespace ZendaLor.Forms
{
    public partial class MainForm : Form
    {
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String InputFile = String.Empty;
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = "MEI Dateien (*.mei; )|*.mei|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            // Cancelling the dialog leaves nothing to import, so the method returns before any
            // explorer window is created.
            if (openFileDialog1.ShowDialog() ==  DialogResult.OK)
                InputFile = openFileDialog1.FileName;
            else
                return; // no file selected            
            // The window is shown modelessly, and its results come back only through the
            // DatafileInvoked handler, which is subscribed before Show.
            FileExplorerForm filemanager = new FileExplorerForm(InputFile, false);
            filemanager.DatafileInvoked += Filemanager_DatafileInvoked;
            filemanager.Show();
        }



        private void chartFreeMode_MouseMove(object sender, MouseEventArgs e)
        {
            double x = 0;
            double y = 0;
            var pos = e.Location;
            // MouseMove can fire repeatedly at the same point, and returning here keeps the
            // current tooltip instead of removing and redrawing it.
            if (prevPosition.HasValue && pos == prevPosition.Value)
                return;
            // The old tooltip is cleared before the hit test, so moving off a data point leaves no
            // tooltip shown.
            tooltip.RemoveAll();
            prevPosition = pos;

            var results = chartFreeMode.HitTest(pos.X, pos.Y, ChartElementType.DataPoint);
            if (results.ChartElementType == ChartElementType.DataPoint)
            {
                var prop = results.Series.Points[results.PointIndex];
                x = prop.XValue;
                y = prop.YValues[0];
            }
            else
                return;

            // Index 0 labels the point by time, with each X step adding 25 ms to the log start: x
            // = 40 gives start + 1000 ms, and the int cast drops any fraction of x.
            if (cbFree_X.SelectedIndex == 0)
            {
                if (!_crosshair_time_ena)
                    return;
                string text = string.Format("{0}{1}{2}:{3}", _startLogTimestamp.AddMilliseconds((int)x * 25).ToString("dd.MM.yyyy HH:mm:ss.fff"), 
                    System.Environment.NewLine, 
                    ((DataEntities.SeriesTagContainer)results.Series.Tag).AxisName, y);
                tooltip.Show(text, chartFreeMode, pos.X, pos.Y-15);
            } else if (cbFree_X.SelectedIndex == 1)
            {
                if (!_crosshair_pos_ena || _startpos == 0.0)
                    return;
                // For example, x = 2500 with _startpos = 500 shows 2.000 m.
                double offsetm = ((x - _startpos)/1000.0);
                string text =String.Format("{0}{1}{2}:{3}", string.Format("{0:0.000} m", offsetm),
                    System.Environment.NewLine,
                    ((DataEntities.SeriesTagContainer)results.Series.Tag).AxisName, y);
                tooltip.Show(text, chartFreeMode, pos.X, pos.Y - 15);
            }
        }

        private void tbTTfilter_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                var m1_annotations_color = _settingsForm.Settings.M1AnnotColor;
                var m2_annotations_color = _settingsForm.Settings.M2AnnotColor;
                // Both motors' callouts are first reset to their normal colors, which clears
                // highlights from an earlier filter.
                chartFreeMode.Annotations.Cast<CalloutAnnotation>().Where(x => x.Tag.Equals(MotorNummer.Motor1.ToString() + "_Tooltip")).ToList().ForEach(x => x.BackColor = m1_annotations_color);
                chartFreeMode.Annotations.Cast<CalloutAnnotation>().Where(x => x.Tag.Equals(MotorNummer.Motor2.ToString() + "_Tooltip")).ToList().ForEach(x => x.BackColor = m2_annotations_color);

                // An empty filter therefore just removes all highlighting.
                if (tbTTfilter.Text == string.Empty)
                    return;

                // Upper-casing both sides makes the match case-insensitive, and any substring
                // counts: filter 'err' matches 'ERROR 3'.
                string tbtt_filter_text = tbTTfilter.Text.ToUpper();
                var m1_annot_fltr_color = _settingsForm.Settings.M1AnnotFltrColor;
                var m2_annot_fltr_color = _settingsForm.Settings.M2AnnotFltrColor;

                chartFreeMode.Annotations.Cast<CalloutAnnotation>().Where(x => x.Tag.Equals(MotorNummer.Motor1.ToString() + "_Tooltip") && x.Text.ToUpper().Contains(tbtt_filter_text)).ToList().ForEach(x => x.BackColor = m1_annot_fltr_color);
                chartFreeMode.Annotations.Cast<CalloutAnnotation>().Where(x => x.Tag.Equals(MotorNummer.Motor2.ToString() + "_Tooltip") && x.Text.ToUpper().Contains(tbtt_filter_text)).ToList().ForEach(x => x.BackColor = m2_annot_fltr_color);

            }
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
