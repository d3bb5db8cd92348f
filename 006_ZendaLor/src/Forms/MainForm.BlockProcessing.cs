/*
 * Parses raw text blocks from the device into chart series and log files. displayRawValues pulls
 * temperature readings out of live text for two labels. ProcessLF_EP_Block and
 * ProcessAuf_Zu_Block_Syririx turn value lines into series stored in form hashtables, and
 * draw2DPlotAuf, draw2DPlotZu and the LF_EP draw calls read those tables on the UI thread through
 * Invoke. Process_Unknown_Block drains the receive buffer into a file. _endpos_syririx and
 * _deltapos_syririx are not reset per block and are also read by the free-mode plots. Every log
 * writer increments the one filenum counter, so file numbers run on across block types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.DataVisualization.Charting;

using FTD2XX_NET;
using FTDIHandler;


using ZendaLor.DataEntities;
using ZendaLor.Managers;

namespace ZendaLor.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Each pass removes the first match and searches the shortened text again; every match is
        /// at least six characters long, so the loop ends. Group 1, the optional T name, is the
        /// key, so a newer reading replaces the stored one, and matches without a T name share one
        /// key. Example: "T1:23.50\r\nA" stores "T1:23.50\r\n" under T1 and leaves "A".
        /// </summary>
        private void displayRawValues( string s )
        {
            string s_motor = s;
            string matchResult = string.Empty;

            // Matches an optional T with one or two digits, a colon, a decimal number with at
            // least one digit on each side of the point, and CRLF. A value without a point, such
            // as "T1:23", is not matched.
            Regex pattern = new Regex(@"(T\d{1,2})?:-?[0-9]+\.[0-9]+\r\n");

            Match m = pattern.Match(s_motor);
            while (m.Success)
            {
                s_motor = s_motor.Remove(m.Index, m.Length);

                /* select only motor temperature from TEW*/
                matchResult = m.Result("$1");
                if (_actualValuesTemperature.ContainsKey(matchResult)) _actualValuesTemperature[matchResult] = m.Result("$0");
                else _actualValuesTemperature.Add(matchResult, m.Result("$0"));
                m = pattern.Match(s_motor);
            }

            // BeginInvoke returns at once. The labels get the remaining text and all stored
            // readings joined together; each reading still ends in its CRLF, so each sits on its
            // own line.
            this.BeginInvoke((MethodInvoker)delegate ()
            {
                lblActualValuesRaw.Text = s_motor;
                lblActualValuesRaw_Temperature.Text = string.Join("",_actualValuesTemperature.Select(x => x.Value));
            });
        }

        /// <summary>
        /// Values are parsed only after a line containing LF_EP:O, but state, monitor and extra
        /// lines are collected from the first line on. A point is added once position, current,
        /// velocity and torque have all arrived, on the pass of the following line. Positions are
        /// plotted relative to the first position read.
        /// </summary>
        private void ProcessLF_EP_Block(object writeToFile, char[] blockChars)
        {
            string s = new String(blockChars);
            // If lines end in CRLF, splitting on LF leaves a trailing CR. Markers are found with
            // Contains, and double.Parse allows trailing white space, so the CR does no harm.
            string[] elements = s.Split('\n');
            string extraDataLF_EP = string.Empty;

            double xAxisIdx = 0;

            double xAxisValue = 0;
            double yAxisValue = 0;

            double[] yAxisValueBuffer = new double[5];
            int yAxisValueBufferIdx = 0;
            bool yAxisValueStatus = false;

            double yAxis2Value = 0.0;
            double[] yAxis2ValueBuffer = new double[5];
            int yAxis2ValueBufferIdx = 0;
            bool yAxis2ValueStatus = false;

            double y3AxisValue = 0.0;

            bool xAxisEn = false;
            bool yAxisEn = false;
            bool yAxis2En = false;
            bool y3AxisEn = false;

            Series posIstSerie = new Series();
            posIstSerie.ChartType = SeriesChartType.FastLine;
            posIstSerie.Color = _settingsForm.Settings.M1SeriePosIstColor;
            posIstSerie.Name = "Position";
            posIstSerie.YAxisType = AxisType.Secondary;
            posIstSerie.Tag = new SeriesTagContainer() { idx = 0, AxisName = "Pos, [mm]" };

            Series curIstSerie = new Series();
            curIstSerie.ChartType = SeriesChartType.FastLine;
            curIstSerie.Color = _settingsForm.Settings.M1SerieCurrentColor;
            curIstSerie.Name = "Strom";
            curIstSerie.YAxisType = AxisType.Primary;
            curIstSerie.Tag = new SeriesTagContainer() { idx = 0, AxisName = "I, [mA]" };

            Series velIstSerie = new Series();
            velIstSerie.ChartType = SeriesChartType.FastLine;
            velIstSerie.Color = _settingsForm.Settings.M1SerieVistColor;
            velIstSerie.Name = "Geschwindigkeit";
            velIstSerie.YAxisType = AxisType.Primary;
            velIstSerie.Tag = new SeriesTagContainer() { idx = 0, AxisName = "V, [mm/s]" };

            Series distIstSerie = new Series();
            distIstSerie.ChartType = SeriesChartType.FastLine;
            distIstSerie.Color = _settingsForm.Settings.M1SerieDistColor;
            distIstSerie.Name = "Drehmoment-Ist";
            distIstSerie.Tag = new SeriesTagContainer() { idx = 0, AxisName = "D-ist, [??]" };


            // startSetpos latches: once set, it stays true for the rest of the block.
            bool startSetpos = false;
            _startpos = 0.0;

            int lrmonidx = 0;

            // Both tables are keyed by lrmonidx, the number of points added so far, so their lines
            // attach to the point the next add creates. A line holding both tags lands in both
            // tables.
            htStateMachineLF_EP = new Hashtable();
            htLRMonLF_EP = new Hashtable();

            foreach (string elem in elements)
            {
                if (elem.Contains("LR_STATE"))
                {
                    if (htStateMachineLF_EP.ContainsKey(lrmonidx)) htStateMachineLF_EP[lrmonidx] = htStateMachineLF_EP[lrmonidx]?.ToString() + Environment.NewLine + elem;
                    else htStateMachineLF_EP.Add(lrmonidx, elem);
                }

                if (elem.Contains("LR_MONITOR"))
                {
                    if (htLRMonLF_EP.ContainsKey(lrmonidx)) htLRMonLF_EP[lrmonidx] = htLRMonLF_EP[lrmonidx]?.ToString() + Environment.NewLine + elem;
                    else htLRMonLF_EP.Add(lrmonidx, elem);
                }

                if (xAxisEn & yAxisEn & yAxis2En & y3AxisEn)
                {
                    posIstSerie.Points.AddXY(xAxisIdx, xAxisValue);
                    velIstSerie.Points.AddXY(xAxisIdx, yAxis2Value);
                    curIstSerie.Points.AddXY(xAxisIdx, yAxisValue);
                    distIstSerie.Points.AddXY(xAxisIdx, y3AxisValue);
                    xAxisIdx++;
                    y3AxisEn = yAxis2En = yAxisEn = xAxisEn = false;
                    lrmonidx++;
                }

                if (elem.Contains("LF_EP:O")) startSetpos = true;

                

                if (startSetpos)
                {
                    if (elem.Contains(":Pos-ist,"))
                    {
                        // There is no length check here: a Pos-ist line without a comma makes
                        // str[1] throw IndexOutOfRangeException, and extra commas are ignored.
                        string[] str = elem.Split(',');
                        if (xAxisIdx == 0 && !xAxisEn) _startpos = double.Parse(str[1], System.Globalization.CultureInfo.InvariantCulture); // the first position sample, zero too
                        // Example: a first position of 35.2 sets _startpos, so it plots as 0 and a
                        // later 36.0 plots as 0.8.
                        xAxisValue = double.Parse(str[1], System.Globalization.CultureInfo.InvariantCulture) - _startpos;
                        xAxisEn = true;
                    }
                    else if (elem.Contains(":IEnd-mA,"))
                    {
                        string[] str = elem.Split(',');
                        if (str.Length != 2) throw new Exception("IEnd-mA Daten Format ist falsch: " + elem);

                        // Works as a five-slot ring buffer for a moving average. Values 1 to 5
                        // fill slots 0 to 4, and the fifth value arms the status without
                        // averaging. From the sixth value on, which wraps to slot 0, the current
                        // is the mean of the last five. Until then yAxisValue keeps its start
                        // value of 0, so the first five points plot a current of 0.
                        if (yAxisValueBufferIdx > 4) yAxisValueBufferIdx = 0;
                        yAxisValueBuffer[yAxisValueBufferIdx] = double.Parse(str[1], System.Globalization.CultureInfo.InvariantCulture);

                        if (!yAxisValueStatus) { if (yAxisValueBufferIdx == 4) yAxisValueStatus = true; }
                        else yAxisValue = yAxisValueBuffer.Average();

                        yAxisValueBufferIdx++;
                        yAxisEn = true;
                    }
                    else if (elem.Contains(":V-ist,"))
                    {
                        string[] str = elem.Split(',');
                        if (str.Length != 2) throw new Exception("V-ist Daten Format ist falsch: " + elem);

                        // Velocity uses the same five-value average, with its own buffer, index
                        // and status.
                        if (yAxis2ValueBufferIdx > 4) yAxis2ValueBufferIdx = 0;
                        yAxis2ValueBuffer[yAxis2ValueBufferIdx] = double.Parse(str[1], System.Globalization.CultureInfo.InvariantCulture);

                        if (!yAxis2ValueStatus) { if (yAxis2ValueBufferIdx == 4) yAxis2ValueStatus = true; }
                        else yAxis2Value = yAxis2ValueBuffer.Average();

                        yAxis2ValueBufferIdx++;
                        yAxis2En = true;
                    }
                    else if (elem.Contains(":D-ist,"))
                    {
                        string[] str = elem.Split(',');
                        if (str.Length != 2) throw new Exception("D-ist Daten Format ist falsch: " + elem);

                        // Torque is plotted raw, without averaging.
                        y3AxisValue = (double.Parse(str[1], System.Globalization.CultureInfo.InvariantCulture));
                        y3AxisEn = true;
                    }
                }

                // Text after the first '#' is gathered whether or not LF_EP:O has been seen.
                if (elem.Contains(":#"))
                {
                    string[] str = elem.Split('#');
                    extraDataLF_EP += str[1] + Environment.NewLine;
                }
            }


            // Keys 0 to 3 are the selectable Y indices: position, current, velocity, torque.
            htSeriesLF_EP = new Hashtable();
            htSeriesLF_EP.Add(0, posIstSerie);
            htSeriesLF_EP.Add(1, curIstSerie);
            htSeriesLF_EP.Add(2, velIstSerie);
            htSeriesLF_EP.Add(3, distIstSerie);

            // Invoke waits until the UI thread has shown the extra text and redrawn the plot and
            // annotations from the current selections.
            this.Invoke((MethodInvoker)delegate ()
            {
                tbVarsLF_EP.Text = extraDataLF_EP;
                draw2DPlotLF_EP(cbLF_EP_Y1.SelectedIndex, cbLF_EP_Y2.SelectedIndex);
                draw2DAnnotLF_EP(cbLF_EP_Y1.SelectedIndex, cbLF_EP_Y2.SelectedIndex, chkLF_EP_SM.Checked);
                draw2DAnnot_LRM_LF_EP(cbLF_EP_Y1.SelectedIndex, cbLF_EP_Y2.SelectedIndex, chkLF_EP_LRM.Checked);
            });

            /* EnableLogging ist wahr und Daten sollen gepsichert werden*/
            if (chkEnableLogging.Checked && (bool)writeToFile)
            {
                // All block loggers share filenum, and it is incremented before use. PadLeft gives
                // four digits, so 7 becomes 0007, and it does not cut numbers past 9999.
                filenum++;
                string filepath = string.Empty;
                string gp = string.Empty;
                //if aktive port is a virtual COM port, add this info to file name to identify easier the source. 
                if (_comMode == ComMode.VirtualCOM) gp = "_" + ((SerialPortManager)_dataLogger).LastPortName;
                // The path under DatalogsOutputDir is a yyyyMMdd folder, an HH folder, then
                // DalraVel_LOG_LF_EP with the optional port part, the minutes and seconds as mmss,
                // and the counter.
                filepath = Path.Combine(DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("HH"), string.Format("DalraVel_LOG_LF_EP{0}_{1}_{2}.txt", gp, DateTime.Now.ToString("mmss"), filenum.ToString().PadLeft(4, '0')));
                string path = Path.Combine(_settingsForm.Settings.DatalogsOutputDir, filepath);
                FileInfo file = new FileInfo(path);
                try
                {
                    file.Directory.Create();
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        tbStatus.AppendText(filepath + Environment.NewLine);
                    });
                    // AppendAllText creates the file or adds to an existing file of the same name.
                    // The whole raw block is written, including the lines before LF_EP:O.
                    File.AppendAllText(path, s);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        tbStatus.AppendText("* Der Zugriff auf die Datei wird abgelehnt" + Environment.NewLine);
                    });
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Reads the block twice. The Auf pass takes lines from the first one containing AufA, up
        /// to but not including one containing AufE, or ZuA,; the Zu pass takes lines from the
        /// first ZuA, up to ZuE,. Each complete set of position, current and velocity becomes a
        /// point in a time series and in a position series, added on the pass of the next line. The
        /// Auf result is published only when its end marker was found, while the Zu result always
        /// replaces the previous one, even when empty.
        /// </summary>
        private void ProcessAuf_Zu_Block_Syririx(object writeToFile, char[] blockChars)
        {
            // Resets the start so that positions are skipped until this block's EndZu line, while
            // _endpos_syririx and _deltapos_syririx keep their values from earlier blocks.
            _startpos_syririx = 0;

            var str = new string(blockChars);
            bool stateAuf = false;
            bool stateZu = false;

            string[] elements = str.Split('\n');
            string s = string.Empty;

            double xAxisIdx = 0;

            double yAxisValue = 0;

            double y2AxisValue = 0.0;

            double xAxisValue_hlpr = 0;

            bool xAxisEn = false;
            bool yAxisEn = false;
            bool y2AxisEn = false;

            Series curSerieAUF = new Series();
            curSerieAUF.ChartType = SeriesChartType.FastLine;
            curSerieAUF.Color = _settingsForm.Settings.M1SerieCurrentColor;
            curSerieAUF.Name = "Strom";
            curSerieAUF.Tag = new SeriesTagContainer() { idx = 0, AxisName = "Strom, [mA]", X_AxisName = "Zeit, [s]" };

            Series velSerieAUF = new Series();
            velSerieAUF.ChartType = SeriesChartType.FastLine;
            velSerieAUF.Color = _settingsForm.Settings.M1SerieVistColor;
            velSerieAUF.Name = "Geschwindigkeit";
            velSerieAUF.Tag = new SeriesTagContainer() { idx = 0, AxisName = "Geschwindigkeit, [mm/s]", X_AxisName = "Zeit, [s]" };

            Series curSerieAUF2 = new Series();
            curSerieAUF2.ChartType = SeriesChartType.FastLine;
            curSerieAUF2.Color = _settingsForm.Settings.M1SerieCurrentColor;
            curSerieAUF2.Name = "Strom";
            curSerieAUF2.Tag = new SeriesTagContainer() { idx = 1, AxisName = "Strom, [mA]", X_AxisName = "Position, mm" };

            Series velSerieAUF2 = new Series();
            velSerieAUF2.ChartType = SeriesChartType.FastLine;
            velSerieAUF2.Color = _settingsForm.Settings.M1SerieVistColor;
            velSerieAUF2.Name = "Geschwindigkeit";
            velSerieAUF2.Tag = new SeriesTagContainer() { idx = 1, AxisName = "Geschwindigkeit, [mm/s]", X_AxisName = "Position, mm" };

            // state machine data hashstable initiating
            htStateMachineAuf = new Hashtable();
            int ab_stateidx = 0;
            bool aufEnd = false;

            // find AUF 
            foreach (string elem in elements)
            {
                // stateAuf latches, so every line from the first AufA, on is processed until the
                // break.
                if (elem.Contains("AufA,") | stateAuf)
                {
                    stateAuf = true;
                    // The end check comes first, so the closing line itself is neither collected
                    // nor parsed.
                    if (elem.Contains("AufE,") | elem.Contains("ZuA,"))
                    {
                        aufEnd = true;
                        break;
                    }

                    if (elem.Contains("AB_STATE"))
                    {
                        if (htStateMachineAuf.ContainsKey(ab_stateidx)) htStateMachineAuf[ab_stateidx] = htStateMachineAuf[ab_stateidx]?.ToString() + Environment.NewLine + elem;
                        else htStateMachineAuf.Add(ab_stateidx, elem);
                    }

                    if (xAxisEn & yAxisEn & y2AxisEn)
                    {
                        // The sample index times 0.025 gives the value on the seconds axis; for
                        // example, index 40 plots at 1.0.
                        curSerieAUF.Points.AddXY(xAxisIdx * 0.025, yAxisValue);
                        velSerieAUF.Points.AddXY(xAxisIdx * 0.025, y2AxisValue);
                        curSerieAUF2.Points.AddXY(xAxisValue_hlpr, yAxisValue);
                        velSerieAUF2.Points.AddXY(xAxisValue_hlpr, y2AxisValue);
                        xAxisIdx++;
                        y2AxisEn = yAxisEn = xAxisEn = false;
                        ab_stateidx++;
                    }

                    if (elem.Contains(":EndAuf,"))
                    {
                        string[] str1 = elem.Split(',');
                        if (str1.Length != 2) throw new Exception("EndPos Auf Daten Format ist falsch: " + elem);
                        // The stroke below uses whichever EndAuf was seen last, from this block or
                        // an earlier one.
                        _endpos_syririx = (double.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (elem.Contains(":EndZu,"))
                    {
                        string[] str1 = elem.Split(',');
                        if (str1.Length != 2) throw new Exception("EndPos Zu Daten Format ist falsch: " + elem);
                        _startpos_syririx = (double.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture));
                        // Example: EndAuf 80.0 and EndZu 20.0 give a stroke of 60.0, which the
                        // draw methods use as the position axis maximum.
                        _deltapos_syririx = Math.Abs(_endpos_syririx - _startpos_syririx);
                    }
                    else if (elem.Contains(":Pos-ist,"))
                    {
                        string[] str1 = elem.Split(',');
                        if (str1.Length != 2) throw new Exception("Pos Daten Format ist falsch: " + elem);
                        // Positions count only after a nonzero EndZu and are distances from it.
                        // For example, 23.5 with EndZu 20.0 gives 3.5, and a position below the
                        // start also gives a positive value.
                        if (_startpos_syririx != 0)
                        {
                            xAxisValue_hlpr = Math.Abs(double.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture) - _startpos_syririx);
                            xAxisEn = true;
                        }
                            
                    }
                    else if (elem.Contains(":IEnd-mA,"))
                    {
                        string[] str1 = elem.Split(',');
                        if (str1.Length != 2) throw new Exception("IEnd-mA Daten Format ist falsch: " + elem);
                        // Current keeps its sign; only position and velocity are made absolute.
                        yAxisValue = (double.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture));
                        yAxisEn = true;
                    }
                    else if (elem.Contains(":V-ist,"))
                    {
                        string[] str1 = elem.Split(',');
                        if (str1.Length != 2) throw new Exception("V-ist Daten Format ist falsch: " + elem);
                        // Math.Abs drops the sign, so both directions plot as positive speed.
                        y2AxisValue = Math.Abs(double.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture));
                        y2AxisEn = true;
                    }

                    if (elem.Contains(":#"))
                    {
                        string[] str1 = elem.Split('#');
                        s += str1[1] + Environment.NewLine;
                    }
                }
            }

            // Without AufE, or ZuA, in the block, htSeriesAuf keeps the previous block's series
            // and chartAuf isn't redrawn.
            if (aufEnd)
            {
                htSeriesAuf = new Hashtable();
                // The key is Point(x choice, y choice): X 0 is time and 1 is position, Y 0 is
                // current and 1 is velocity. This matches the cbAuf_X and cbAuf_Y selections
                // passed to draw2DPlotAuf.
                htSeriesAuf.Add(new Point(0, 0), curSerieAUF);
                htSeriesAuf.Add(new Point(0, 1), velSerieAUF);
                htSeriesAuf.Add(new Point(1, 0), curSerieAUF2);
                htSeriesAuf.Add(new Point(1, 1), velSerieAUF2);
                this.Invoke((MethodInvoker)delegate ()
                {
                    draw2DPlotAuf(cbAuf_X.SelectedIndex, cbAuf_Y1.SelectedIndex, cbAuf_Y2.SelectedIndex);
                });
            }

            // find ZU 
            string ztmp = string.Empty;

            // The sample state is reset for the Zu pass but _startpos_syririx is not, so an EndZu
            // from the Auf section already offsets the Zu positions.
            xAxisIdx = 0;

            yAxisValue = 0;

            y2AxisValue = 0.0;

            xAxisValue_hlpr = 0;

            xAxisEn = false;
            yAxisEn = false;
            y2AxisEn = false;

            Series curSerieZU = new Series();
            curSerieZU.ChartType = SeriesChartType.FastLine;
            curSerieZU.Color = _settingsForm.Settings.M1SerieCurrentColor;
            curSerieZU.Name = "Strom";
            curSerieZU.Tag = new SeriesTagContainer() { idx = 0, AxisName = "Strom, [mA]", X_AxisName = "Zeit, [s]" };

            Series velSerieZU = new Series();
            velSerieZU.ChartType = SeriesChartType.FastLine;
            velSerieZU.Color = _settingsForm.Settings.M1SerieVistColor;
            velSerieZU.Name = "Geschwindigkeit";
            velSerieZU.Tag = new SeriesTagContainer() { idx = 0, AxisName = "Geschwindigkeit, [mm/s]", X_AxisName = "Zeit, [s]" };

            Series curSerieZU2 = new Series();
            curSerieZU2.ChartType = SeriesChartType.FastLine;
            curSerieZU2.Color = _settingsForm.Settings.M1SerieCurrentColor;
            curSerieZU2.Name = "Strom";
            curSerieZU2.Tag = new SeriesTagContainer() { idx = 1, AxisName = "Strom, [mA]", X_AxisName = "Position, mm"};

            Series velSerieZU2 = new Series();
            velSerieZU2.ChartType = SeriesChartType.FastLine;
            velSerieZU2.Color = _settingsForm.Settings.M1SerieVistColor;
            velSerieZU2.Name = "Geschwindigkeit";
            velSerieZU2.Tag = new SeriesTagContainer() { idx = 1, AxisName = "Geschwindigkeit, [mm/s]", X_AxisName = "Position, mm" };

            // state machine data hashstable initiating
            htStateMachineZu = new Hashtable();
            ab_stateidx = 0;

            foreach (string elem in elements)
            {
                if (elem.Contains("ZuA,") | stateZu)
                {
                    stateZu = true;
                    // ZuE, ends the pass; if it is missing, all lines up to the block's end are
                    // taken.
                    if (elem.Contains("ZuE,")) break;

                    if (elem.Contains("AB_STATE")) 
                    {
                        if (htStateMachineZu.ContainsKey(ab_stateidx)) htStateMachineZu[ab_stateidx] = htStateMachineZu[ab_stateidx]?.ToString() + Environment.NewLine + elem;
                        else htStateMachineZu.Add(ab_stateidx, elem);
                    }

                    if (xAxisEn & yAxisEn & y2AxisEn)
                    {
                        curSerieZU.Points.AddXY(xAxisIdx * 0.025, yAxisValue);
                        velSerieZU.Points.AddXY(xAxisIdx * 0.025, y2AxisValue);
                        curSerieZU2.Points.AddXY(xAxisValue_hlpr, yAxisValue);
                        velSerieZU2.Points.AddXY(xAxisValue_hlpr, y2AxisValue);
                        xAxisIdx++;
                        y2AxisEn = yAxisEn = xAxisEn = false;
                        ab_stateidx++;
                    }

                    if (elem.Contains(":EndAuf,"))
                    {
                        string[] str1 = elem.Split(',');
                        if (str1.Length != 2) throw new Exception("EndPos Auf Daten Format ist falsch: " + elem);
                        _endpos_syririx = (double.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (elem.Contains(":EndZu,"))
                    {
                        string[] str1 = elem.Split(',');
                        if (str1.Length != 2) throw new Exception("EndPos Zu Daten Format ist falsch: " + elem);
                        _startpos_syririx = (double.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture));
                        _deltapos_syririx = Math.Abs(_endpos_syririx - _startpos_syririx);
                    }
                    else if (elem.Contains(":Pos-ist,"))
                    {
                        string[] str1 = elem.Split(',');
                        if (str1.Length != 2) throw new Exception("Pos Daten Format ist falsch: " + elem);
                        if (_startpos_syririx != 0)
                        {
                            xAxisValue_hlpr = Math.Abs(double.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture) - _startpos_syririx);
                            xAxisEn = true;
                        }
                    }
                    else if (elem.Contains(":IEnd-mA,"))
                    {
                        string[] str1 = elem.Split(',');
                        if (str1.Length != 2) throw new Exception("IEnd-mA Daten Format ist falsch: " + elem);
                        yAxisValue = (double.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture));
                        yAxisEn = true;
                    }
                    else if (elem.Contains(":V-ist,"))
                    {
                        string[] str1 = elem.Split(',');
                        if (str1.Length != 2) throw new Exception("V-ist Daten Format ist falsch: " + elem);
                        y2AxisValue = Math.Abs(double.Parse(str1[1], System.Globalization.CultureInfo.InvariantCulture));
                        y2AxisEn = true;
                    }

                    if (elem.Contains(":#"))
                    {
                        string[] str1 = elem.Split('#');
                        ztmp += str1[1] + Environment.NewLine;
                    }
                }
            }

            // The Zu series are published unconditionally. With no ZuA, line, the four series are
            // empty and draw2DPlotZu adds none of them.
            htSeriesZu = new Hashtable();
            htSeriesZu.Add(new Point(0, 0), curSerieZU);
            htSeriesZu.Add(new Point(0, 1), velSerieZU);
            htSeriesZu.Add(new Point(1, 0), curSerieZU2);
            htSeriesZu.Add(new Point(1, 1), velSerieZU2);
            this.Invoke((MethodInvoker)delegate ()
            {
                draw2DPlotZu(cbZu_X.SelectedIndex, cbZu_Y1.SelectedIndex, cbZu_Y2.SelectedIndex);
            });

            /* LOGFILE */
            // __EnableLogging__ ist wahr und __Daten__ sollen gepsichert werden
            if (chkEnableLogging.Checked && (bool)writeToFile)
            {
                // Uses the same naming as the LF_EP log without the LF_EP part, and likewise
                // appends the whole raw block.
                filenum++;
                string gp = string.Empty;
                //if aktive port is a virtual COM port, add this info to file name to identify easier the source. 
                if (_comMode == ComMode.VirtualCOM) gp = "_" + ((SerialPortManager)_dataLogger).LastPortName;
                /* LOGFILE */
                // filename after : DalraVel_LOG_DATUM_COMPORT_SEKUNDE_LNR.txt 
                string filepath = Path.Combine(DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("HH"), string.Format("DalraVel_LOG{0}_{1}_{2}.txt", gp, DateTime.Now.ToString("mmss"), filenum.ToString().PadLeft(4, '0')));
                string path = Path.Combine(_settingsForm.Settings.DatalogsOutputDir, filepath);

                FileInfo file = new FileInfo(path);

                try
                {
                    file.Directory.Create();
                    // write also to logfilter box
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        tbStatus.AppendText(filepath + Environment.NewLine);
                    });
                    File.AppendAllText(path, str);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    this.Invoke((MethodInvoker)delegate ()
                    {
                        tbStatus.AppendText("* Der Zugriff auf die Datei wird abgelehnt" + Environment.NewLine);
                    });
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// htSeriesAuf must exist and hold the Point(idx_x, idx_y) keys. A missing key, such as an
        /// index of -1, gives null, and the Tag access then throws.
        /// </summary>
        private void draw2DPlotAuf(int idx_x, int idx_y1, int idx_y2)
        {
            this.chartAuf.Series.Clear();
            initGraphAuf();
            

            Series sy1 = (Series)htSeriesAuf[new Point(idx_x, idx_y1)];
            Series sy2 = (Series)htSeriesAuf[new Point(idx_x, idx_y2)];

            /* ergänze den x-achsen beschriftung beschriftung und den diagramm legenden */
            this.chartAuf.ChartAreas[0].AxisX.Title = ((SeriesTagContainer)(sy1.Tag)).X_AxisName;

            // The x maximum is set only for the position axis with a nonzero stroke; otherwise it
            // is not touched here.
            if(((SeriesTagContainer)sy1.Tag).idx == 1 && _deltapos_syririx != 0) this.chartAuf.ChartAreas[0].AxisX.Maximum = _deltapos_syririx;

            if (sy1.Points.Count != 0)
            {
                sy1.YAxisType = AxisType.Primary;
                this.chartAuf.ChartAreas[0].AxisY.Title = ((SeriesTagContainer)(sy1.Tag)).AxisName;
                this.chartAuf.Series.Add(sy1);
            }

            // Within one x row the two series are named Strom and Geschwindigkeit, so equal names
            // mean the same pick, which is then shown once on the primary axis.
            if (!(sy1.Name == sy2.Name) && sy2.Points.Count != 0)
            {
                sy2.YAxisType = AxisType.Secondary;
                this.chartAuf.ChartAreas[0].AxisY2.Title = ((SeriesTagContainer)(sy2.Tag)).AxisName;
                this.chartAuf.Series.Add(sy2);
            }

        }

        /// <summary>
        /// Works like draw2DPlotAuf, but for chartZu and htSeriesZu.
        /// </summary>
        private void draw2DPlotZu(int idx_x, int idx_y1, int idx_y2)
        {
            this.chartZu.Series.Clear();
            initGraphZu();

            Series sy1 = (Series)htSeriesZu[new Point(idx_x, idx_y1)];
            Series sy2 = (Series)htSeriesZu[new Point(idx_x, idx_y2)];

            /* ergänze den x-achsen beschriftung beschriftung und den diagramm legenden */
            this.chartZu.ChartAreas[0].AxisX.Title = ((SeriesTagContainer)(sy1.Tag)).X_AxisName;

            if (((SeriesTagContainer)sy1.Tag).idx == 1 && _deltapos_syririx != 0) this.chartZu.ChartAreas[0].AxisX.Maximum = _deltapos_syririx;

            if (sy1.Points.Count != 0)
            {
                sy1.YAxisType = AxisType.Primary;
                this.chartZu.ChartAreas[0].AxisY.Title = ((SeriesTagContainer)(sy1.Tag)).AxisName;
                this.chartZu.Series.Add(sy1);
            }

            if (!(sy1.Name == sy2.Name) && sy2.Points.Count != 0)
            {
                sy2.YAxisType = AxisType.Secondary;
                this.chartZu.ChartAreas[0].AxisY2.Title = ((SeriesTagContainer)(sy2.Tag)).AxisName;
                this.chartZu.Series.Add(sy2);
            }
        }

        /// <summary>
        /// Moves everything in _sbread into a new _block, empties the builder, resets _sbreadoffset
        /// to 0 and then saves the text. Unlike the other block loggers, it writes regardless of
        /// the logging checkbox.
        /// </summary>
        private void Process_Unknown_Block()
        {
            /* Input Puffer auf zu übertragende datenmass kürzen */
            int _block_length = _sbread.Length;
            _block = new Char[_block_length];

            // CopyTo takes exactly Length characters, so _block has no spare slots.
            _sbread.CopyTo(0, _block, 0, _block_length);
            _sbread.Clear();
            _sbreadoffset = 0;

            /* LOGFILE */
            var str = new string(_block);
            filenum++;
            string gp = string.Empty;
            if (_comMode == ComMode.VirtualCOM) gp = "_" + ((SerialPortManager)_dataLogger).LastPortName;
            // The file is named DalraVel_UNKNOWN_LOG and stored under the yyyyMMdd and HH folders,
            // with the shared filenum counter of four or more digits.
            string filepath = Path.Combine(DateTime.Now.ToString("yyyyMMdd"),DateTime.Now.ToString("HH"), string.Format("DalraVel_UNKNOWN_LOG{0}_{1}_{2}.txt", gp,DateTime.Now.ToString("mmss"), filenum.ToString().PadLeft(4, '0')));
            string path = Path.Combine(_settingsForm.Settings.DatalogsOutputDir, filepath);

            FileInfo file = new FileInfo(path);

            try
            {
                file.Directory.Create();
                // write also to logfilter box
                this.Invoke((MethodInvoker)delegate ()
                {
                    tbStatus.AppendText(filepath+Environment.NewLine);
                });
                File.AppendAllText(path, str);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // Any other exception is discarded by the empty catch below and leaves the block
                // unsaved, while _sbread has already been cleared.
                this.Invoke((MethodInvoker)delegate ()
                {
                    tbStatus.AppendText("* Der Zugriff auf die Datei wird abgelehnt" + Environment.NewLine);
                });
            } 
            catch
            {

            }
        }
    }
}
