/*
 * Full-screen, borderless, topmost window that shows a seconds-and-hundredths clock and a state
 * word such as Opening or Closed. Callers pass the time through UpdateTimer and the state through
 * SetMode. A stopwatch that runs only while the window is visible limits redraws to one every 100
 * ms, and F11 hides the window.
 */
using ZendaLor.DataEntities;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZendaLor
{
    public partial class TimerClockForm : Form
    {
        /// <summary>
        /// Measures the time since the last redraw. It is not started at construction, so
        /// UpdateTimer changes nothing until the form has been shown.
        /// </summary>
        Stopwatch _sw_upd = new Stopwatch();

        public TimerClockForm()
        {
            InitializeComponent();
        }
       public void UpdateTimer(TimeSpan ts) {
            // Calls less than 100 ms apart are dropped, so the newest time may not appear until a
            // later call arrives.
            if (_sw_upd.Elapsed.TotalMilliseconds >= 100) {
                _sw_upd.Restart();
                this.SuspendLayout();
                // ss is the seconds component and ff the hundredths, one character per digit
                // label: 12.345 s gives "1234". Minutes are not shown, so 75.5 s gives "1550".
                var ms = ts.ToString("ssff");
                lblDig10.Text  = ms[0].ToString();
                lblDig1.Text   = ms[1].ToString();
                lblDig01.Text  = ms[2].ToString();
                lblDig001.Text = ms[3].ToString();
                
                // Refresh paints at once instead of waiting for the message loop, so the digits
                // change even while the caller keeps the UI thread busy.
                lblDig10.Refresh();
                lblDig1.Refresh();
                lblDig01.Refresh();
                lblDig001.Refresh();
                this.Refresh();
                this.ResumeLayout();
            }
        }
        public void SetMode(TimeMeasureMode mode) {
            switch (mode) {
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

     
               
        private void TimerClockForm_KeyDown(object sender, KeyEventArgs e)
        {
            if ( e.KeyCode == Keys.F11 )
            {
                this.Hide();
            }
        }

        private void TimerClockForm_VisibleChanged(object sender, EventArgs e)
        {
            // Stop freezes the elapsed time while the form is hidden. Start resumes without
            // resetting it, so the first update after the form is shown again usually redraws at
            // once.
            if (this.Visible)
                _sw_upd.Start();
            else
                _sw_upd.Stop();
        }
    }
}
