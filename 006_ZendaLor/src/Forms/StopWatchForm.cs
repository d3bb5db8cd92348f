/*
 * Shows a borderless, maximized, always-on-top readout of a supplied TimeSpan as four large digits
 * around a fixed decimal point, with a mode label above them. Callers push the time through
 * UpdateTimer and the mode through SetMode. A private stopwatch, running only while the form is
 * visible, lets UpdateTimer repaint at most about ten times a second, and F11 ends the form's dialog.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZendaLor.DataEntities;

namespace ZendaLor.Forms
{
    public partial class StopWatchForm : Form
    {
        /// <summary>
        /// Throttle clock: restarted after each repaint and paused while the form is hidden.
        /// </summary>
        private Stopwatch _sw_upd = new Stopwatch();

        public StopWatchForm()
        {
            this.InitializeComponent();
        }

        public void SetFontColor(System.Drawing.Color fontcolor)
        {
            lblMeasurementMode.ForeColor = fontcolor;
            lblDig10.ForeColor = fontcolor;
            lblDig1.ForeColor = fontcolor;
            lblDp.ForeColor = fontcolor;
            lblDig01.ForeColor = fontcolor;
            lblDig001.ForeColor = fontcolor;
            lblS.ForeColor = fontcolor;
        }

        public void UpdateTimer(TimeSpan ts)
        {
            // Calls within 100 ms of the last repaint return at once, and the labels keep showing
            // the older time.
            if( _sw_upd.Elapsed.TotalMilliseconds>=100) { 
                this.SuspendLayout();
                
                // ss gives seconds 00–59 and ff gives hundredths, so the string always has four
                // characters; minutes are dropped, e.g. 75.43 s (1:15.43) becomes "1543" and reads
                // 15.43.
                string dig = ts.ToString("ssff");

                lblDig10.Text = dig[0].ToString();
                lblDig1.Text = dig[1].ToString();
                lblDig01.Text = dig[2].ToString();
                lblDig001.Text = dig[3].ToString();

                // Refresh paints each label immediately instead of waiting for a later paint
                // message.
                lblDig10.Refresh();
                lblDig1.Refresh();
                lblDig01.Refresh();
                lblDig001.Refresh();
                this.Refresh();

                this.ResumeLayout();

                // slow down to 10Hz
                _sw_upd.Restart ();
            }
        }

        // Set Measuremtn mode
        public void SetMode( TimeMeasureMode mode)
        {
            switch( mode)
            {
                case TimeMeasureMode.Mode_Unitialised:
                    lblMeasurementMode.Text = "";
                    break;
                case TimeMeasureMode.Mode_Opening:
                    lblMeasurementMode.Text = "Opening";
                    break;
                case TimeMeasureMode.Mode_Closing:
                    lblMeasurementMode.Text = "Closing";
                    break;
                case TimeMeasureMode.Mode_Open:
                    lblMeasurementMode.Text = "Open";
                    break;
                case TimeMeasureMode.Mode_Closed:
                    lblMeasurementMode.Text = "Closed";
                    break;
            }
        }

        private void StopWatchForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F11)
                this.DialogResult = DialogResult.Cancel;
        }

        private void StopWatchForm_VisibleChanged(object sender, EventArgs e)
        {
            // Hiding the form, as F11 does, freezes Elapsed; showing it again resumes counting
            // from that value.
            if (this.Visible)
                _sw_upd.Start();
            else
                _sw_upd.Stop();
        }
    }
}
