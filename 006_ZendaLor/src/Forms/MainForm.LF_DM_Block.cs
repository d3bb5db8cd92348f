/*
 * Parses one text block of labelled measurement lines into five chart series, draws them, and can
 * log the raw block to disk. A sample is built from five value lines (Pos-ist, IEnd-mA, V-ist,
 * D-ist, D-soll), and its X value counts the samples completed before it. Lines containing
 * LR_STATE go into htStateMachineLF_DM, keyed by sample count, and text after ':#' is gathered for
 * tbVarsLF_DM. The series are stored in htSeriesLF_DM and drawn on the UI thread through Invoke,
 * so the parsing itself can run on another thread.
 */
using ZendaLor.DataEntities;
using ZendaLor.Managers;
using System;
using System.Collections;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Drawing;
using System.Reflection;

namespace ZendaLor.Forms
{
    public partial class MainForm : Form
    {
        private void ProcessLF_DM_Block(object writeToFile, char[] blockChars)
		{
            string block_str = new string(blockChars);
            string[] lines = block_str.Split(new char[]{'\n'});

            string extraDataLF_DM = string.Empty;
            // Resetting _startpos lets the first position line of this block set a new baseline.
            this._startpos = 0.0;

            double time = 0;
            double pos = 0, i_end_ma = 0, v_ist = 0, d_ist = 0, d_soll = 0;
            bool posflag = false, i_end_flag = false, v_ist_flag = false, d_ist_flag = false, d_soll_flag = false;

            var seriePos = new Series();
            seriePos.ChartType = SeriesChartType.FastLine;
            seriePos.Color = this._settingsForm.Settings.M1SeriePosIstColor;
            seriePos.Name = "Position";
            // AxisName is the label the chart tooltip reads back from Series.Tag.
            seriePos.Tag = new SeriesTagContainer() { idx = 0, AxisName = "Pos, [mm]" };

            var serieI = new Series();
            serieI.ChartType = SeriesChartType.FastLine;
            serieI.Color = this._settingsForm.Settings.M1SerieCurrentColor;
            serieI.Name = "Strom";
            serieI.Tag = new SeriesTagContainer() { idx = 0, AxisName = "I, [mA]" };

            var serieV = new Series();
            serieV.ChartType = SeriesChartType.FastLine;
            serieV.Color = this._settingsForm.Settings.M1SerieVistColor;
            serieV.Name = "Geschwindigkeit";
            serieV.Tag = new SeriesTagContainer() { idx = 0, AxisName = "V, [mm/s]" };

            var serieD = new Series();
            serieD.ChartType = SeriesChartType.FastLine;
            serieD.Color = this._settingsForm.Settings.M1SerieDistColor;
            serieD.Name = "Drehmoment-Ist";
            serieD.Tag = new SeriesTagContainer() { idx = 0, AxisName = "D-ist, [??]" };

            var serieDsoll = new Series();
            serieDsoll.ChartType = SeriesChartType.FastLine;
            serieDsoll.Color = this._settingsForm.Settings.M1SerieDsollColor;
            serieDsoll.Name = "Drehmoment-Soll";
            serieDsoll.Tag = new SeriesTagContainer() { idx = 0, AxisName = "D-soll, [??]" };

            // The table is replaced for every block rather than cleared.
            this.htStateMachineLF_DM = new Hashtable();
            int lineIndex = 0;

            foreach (var line in lines)
            {
                if (line.Contains("LR_STATE"))
                {
                    // Several state lines arriving at the same sample count are joined into one
                    // entry, separated by newlines.
                    if (this.htStateMachineLF_DM.ContainsKey(lineIndex))
                    {
                        this.htStateMachineLF_DM[lineIndex] += Environment.NewLine + line;
                    }
                    else
                    {
                        this.htStateMachineLF_DM.Add(lineIndex, line);
                    }
                }

                // This check runs before the current line is parsed, so a complete sample is added
                // while the following line is handled. All five series get the same X, which keeps
                // their points aligned.
                if (posflag && i_end_flag && v_ist_flag && d_ist_flag && d_soll_flag)
                {
                    seriePos.Points.AddXY(time, pos);
                    serieV.Points.AddXY(time, v_ist);
                    serieI.Points.AddXY(time, i_end_ma);
                    serieD.Points.AddXY(time, d_ist);
                    serieDsoll.Points.AddXY(time, d_soll);

                    time++;

                    // Clearing the flags starts the next sample, and a value line repeated before
                    // then overwrites the earlier value.
                    posflag = i_end_flag = v_ist_flag = d_ist_flag = d_soll_flag = false;
                    lineIndex++;
                }          

                if (line.Contains(":Pos-ist,"))
                {
                    // A value line must contain exactly one comma, and any other form aborts the
                    // whole block with an exception naming the line.
                    string[] val = line.Split(new char[] { ',' });
                    if (val.Length != 2)
                    {
                        throw new Exception("Pos Daten Format ist falsch: " + line);
                    }
                    if (time == 0 && !posflag) this._startpos = double.Parse(val[1], System.Globalization.CultureInfo.InvariantCulture); // the first position sample, zero too
                    // Positions are relative to the block's first position: a first value of 123.5
                    // and a later 130.0 give 0 and 6.5. InvariantCulture expects '.' as the
                    // decimal point whatever the system locale.
                    pos = double.Parse(val[1], System.Globalization.CultureInfo.InvariantCulture) - this._startpos;
                    posflag = true;
                }
                else if (line.Contains(":IEnd-mA,"))
                {
                    string[] val = line.Split(new char[] { ',' });
                    if (val.Length != 2)
                    {
                        throw new Exception("IEnd-mA Daten Format ist falsch: " + line);
                    }
                    i_end_ma = double.Parse(val[1], System.Globalization.CultureInfo.InvariantCulture);
                    i_end_flag = true;
                }                
                else if (line.Contains(":V-ist,"))
                {
                    string[] val = line.Split(new char[] { ',' });
                    if (val.Length != 2)
                    {
                        throw new Exception("V-ist Daten Format ist falsch: " + line);
                    }
                    v_ist = double.Parse(val[1], System.Globalization.CultureInfo.InvariantCulture);
                    v_ist_flag = true;
                }
                else if (line.Contains(":D-ist,"))
                {
                    string[] val = line.Split(new char[] { ',' });
                    if (val.Length != 2)
                    {
                        throw new Exception("D-ist Daten Format ist falsch: " + line);
                    }
                    d_ist = double.Parse(val[1], System.Globalization.CultureInfo.InvariantCulture);
                    d_ist_flag = true;
                }
                else if (line.Contains(":D-soll,"))
                {
                    string[] val = line.Split(new char[] { ',' });
                    if (val.Length != 2)
                    {
                        throw new Exception("D-soll Daten Format ist falsch: " + line);
                    }
                    d_soll = double.Parse(val[1], System.Globalization.CultureInfo.InvariantCulture);
                    d_soll_flag = true;
                }
                

                // extra Daten
                if (line.Contains(":#"))
                {
                    // Only the text between the first and second '#' is kept, so 'A:#speed=5' adds
                    // 'speed=5'.
                    string[] val = line.Split(new char[] {'#'});
                    extraDataLF_DM += val[1] + Environment.NewLine;
                }
            }

            // Keys 0 to 4 hold Position, Strom, Geschwindigkeit, Drehmoment-Ist and
            // Drehmoment-Soll, in that order.
            this.htSeriesLF_DM = new Hashtable();
            htSeriesLF_DM.Add(0, seriePos);
            htSeriesLF_DM.Add(1, serieI);
            htSeriesLF_DM.Add(2, serieV);
            htSeriesLF_DM.Add(3, serieD);
            htSeriesLF_DM.Add(4, serieDsoll);

            
            // Invoke blocks until the text box and both plots are updated, so logging starts only
            // after drawing finishes.
            this.Invoke(new MethodInvoker(() =>
            {
                this.tbVarsLF_DM.Text = extraDataLF_DM;
                this.draw2DPlotLF_DM(this.cbLF_DM_Y1.SelectedIndex, this.cbLF_DM_Y2.SelectedIndex);
                this.draw2DAnnotLF_DM(this.cbLF_DM_Y1.SelectedIndex, this.cbLF_DM_Y2.SelectedIndex, chkLF_DM_SM.Checked);
            }));

            // Both the checkbox and the caller's flag must be true, and writeToFile must be a
            // boxed bool or the cast throws.
            if (this.chkEnableLogging.Checked && (bool)writeToFile)
            {
                // filenum keeps counting across blocks and is padded to four digits, so the
                // seventh file ends in _0007.
                filenum++;
                string filepath = string.Empty;
                string comstr = string.Empty;
                if (_comMode == ComMode.VirtualCOM)
                {
                    comstr = "_" + ((SerialPortManager)_dataLogger).LastPortName;
                }
                // The path is a date folder, then an hour folder, then a file name made of a fixed
                // prefix, the port name in VirtualCOM mode, the minutes and seconds, and the
                // counter.
                filepath = Path.Combine(DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("HH"), String.Format("DalraVel_LOG_LF_DM{0}_{1}_{2}.txt", comstr, DateTime.Now.ToString("mmss"), filenum.ToString().PadLeft(4, '0')));
                string path = Path.Combine(this._settingsForm.Settings.DatalogsOutputDir, filepath);
                FileInfo fi = new FileInfo(path);
                try
                {
                    // Missing date and hour folders are created first, and AppendAllText then adds
                    // the raw block to an existing file rather than overwriting it.
                    fi.Directory.Create();
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.tbStatus.AppendText(filepath + Environment.NewLine);
                    }));
                    File.AppendAllText(path, block_str);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.tbStatus.AppendText("* Der Zugriff auf die Datei wird abgelehnt" + Environment.NewLine);
                    }));
                }
                catch
                {
                }
            }
		}
	}
}
