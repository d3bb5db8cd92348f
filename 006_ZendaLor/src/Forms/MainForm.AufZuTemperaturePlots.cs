/*
 * Turns text blocks from the device into chart series and draws them. Process_AufZu_Block_Expert
 * fills five series and a table of state lines, then hands both to draw2DPlotAufZu and
 * draw2DAnnotAufZu. Process_TSensor_Block builds four temperature series, shows them through
 * draw2DPlotTemperature and may save the block to a file. The parsers build series on the calling
 * thread and do their drawing on the UI thread through Invoke. The draw methods read form fields
 * (htSeriesAufZu, htStateMachineAufZu, htSeriesFree, _deltapos_syririx) that must be filled first,
 * and the three draw2DPlotFree overloads expect different value types in htSeriesFree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ZendaLor.DataEntities;
using ZendaLor.Managers;


namespace ZendaLor.Forms
{
    public partial class MainForm : Form
    {


        /// <summary>
        /// Scans the block line by line. Each value line overwrites its variable and raises its
        /// flag; once all five flags are up, the pass of the next line adds one point to each
        /// series at x and clears the flags. x and lineCnt rise together, so both count the points
        /// added so far. Values completed by the block's last line are not added, because no
        /// further pass follows.
        /// </summary>
        private void Process_AufZu_Block_Expert(char[] blockChars)
        {

            string block = new string(blockChars);
            string[] lines = block.Split('\n');          
            String extraDataAufZu = String.Empty;          
            // Resetting the shared _startpos for each block means that actual positions are
            // measured only after this block's own EndZu line.
            _startpos = 0.0;
            double x = 0.0, x2 = 0.0, x3 = 0.0;
            // Invoke runs the getter on the UI thread and returns the text. If the text is not an
            // integer, TryParse leaves maxwindowsize at 0 and y_win gets zero length; a negative
            // number makes that allocation throw.
            int.TryParse((string)Invoke(new Func<string>(() => tbCurrAvg.Text)), out int maxwindowsize);
            double y = 0.0;
            double[] y_win = new double[maxwindowsize];
            double v = 0.0;
            double d = 0.0;
            bool flag_y = false;
            bool flag_x2 = false;
            bool flag_x3 = false;
            bool flag_v = false;
            bool flag_d = false;

            // Init Series
            Series series1 = new Series();
            series1.ChartType = SeriesChartType.FastLine;
            series1.Color = _settingsForm.Settings.M1SeriePosIstColor;
            series1.Name = "Position Aktuell";
            // The tag travels with the series; draw2DPlotAufZu reads its AxisName for the Y axis
            // title.
            series1.Tag = new SeriesTagContainer { idx = 0, AxisName = "Pos, [mm]" };

            Series series2 = new Series();
            series2.ChartType = SeriesChartType.FastLine;
            series2.Color = _settingsForm.Settings.M1SeriePosDemColor;
            series2.Name = "Position Demand";
            series2.Tag = new SeriesTagContainer { idx = 0, AxisName = "Pos-D, [mm]" };

            Series series3 = new Series();
            series3.ChartType = SeriesChartType.FastLine;
            series3.Color = _settingsForm.Settings.M1SerieCurrentColor;
            series3.Name = "Strom";
            series3.Tag = new SeriesTagContainer { idx = 0, AxisName = "I, [mA]" };

            Series series4 = new Series();
            series4.ChartType = SeriesChartType.FastLine;
            series4.Color = _settingsForm.Settings.M1SerieVistColor;
            series4.Name = "Geschwindigkeit";
            series4.Tag = new SeriesTagContainer { idx = 0, AxisName = "V, [mm/s]" };

            Series series5 = new Series();
            series5.ChartType = SeriesChartType.FastLine;
            series5.Color = _settingsForm.Settings.M1SerieDistColor;
            series5.Name = "Drehmoment-Ist";
            series5.Tag = new SeriesTagContainer { idx = 0, AxisName = "D-ist, [??]" };

            // Maps a point index to the state lines seen while that point was pending; a fresh
            // table replaces the previous block's table.
            htStateMachineAufZu = new Hashtable();
            int lineCnt = 0;
            foreach (String line in lines)
            {

                #region "SM"           
                // The AB_STATE tag may sit anywhere in the line, while the other tags count only
                // at its start.
                if (line.Contains("AB_STATE") || line.StartsWith("DI:") || line.StartsWith("IO:") ||
                    line.StartsWith("APP:") || line.StartsWith("PC:") || line.StartsWith("VT:") ||
                    line.StartsWith("TF:") || line.StartsWith("CAN:") || line.StartsWith("MV:") || line.StartsWith("IR:"))
                {
                    // Several state lines before the same point are joined with a newline under
                    // one key, so one callout shows them all.
                    if (htStateMachineAufZu.ContainsKey(lineCnt))
                        htStateMachineAufZu[lineCnt] = htStateMachineAufZu[lineCnt]?.ToString() + Environment.NewLine + line;
                    else
                        htStateMachineAufZu.Add(lineCnt, line);
                }
                #endregion

                #region "Add x,y to Series"
                // Runs before the current line is parsed, so the set completed by the previous
                // line is stored first and the current line starts the next set.
                if (flag_y && flag_x2 && flag_x3 && flag_v && flag_d)
                {
                    series1.Points.AddXY(x, x2);
                    series2.Points.AddXY(x, x3);
                    series4.Points.AddXY(x, v);
                    series3.Points.AddXY(x, y);
                    series5.Points.AddXY(x, d);
                    x++;
                    flag_y = flag_x2 = flag_x3 = flag_v = flag_d = false;
                    // lineCnt now names the point that the next add will create, and later state
                    // lines attach to that point.
                    lineCnt++;
                }
                #endregion

                #region "x,y,v,d Parsing"
                // Markers are matched anywhere in the line and tested in this order, so a line
                // holding two markers feeds only the first. Each value line must split into
                // exactly two parts on commas, with an invariant-culture number after the comma.
                if (line.Contains(":EndZu,"))
                {
                    String[] split = line.Split(',');
                    if (split.Length != 2)
                        throw new Exception("EndPos Zu Daten Format ist falsch: " + line);
                    // Example: a line ending in ":EndZu,12.5" sets _startpos to 12.5, and a later
                    // Pos-ist of 14.0 then gives x2 = 1.5.
                    _startpos = Double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (line.Contains(":Pos-ist,"))
                {
                    String[] split = line.Split(',');
                    if (split.Length != 2)
                        throw new Exception("Pos Daten Format ist falsch: " + line);
                    // Until an EndZu line sets a nonzero _startpos, actual positions are dropped
                    // and flag_x2 stays down, so no point is added. An EndZu value of exactly 0
                    // blocks the plot for the whole block.
                    if (_startpos != 0)
                    {
                        x2 = Double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture) - _startpos;
                        flag_x2 = true;
                    }
                }
                else if (line.Contains(":Pos-dem,"))
                {
                    String[] split = line.Split(',');
                    if (split.Length != 2)
                        throw new Exception("Pos-D Daten Format ist falsch: " + line);
                    // Unlike Pos-ist, the demand position is offset even while _startpos is still
                    // 0, and in that case it keeps its raw value.
                    x3 = Double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture) - _startpos;
                    flag_x3 = true;
                }
                else if (line.Contains(":IEnd-mA,"))
                {
                    String[] split = line.Split(',');
                    if (split.Length != 2)
                        throw new Exception("IEnd-mA Daten Format ist falsch: " + line);
                    y = Double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                    flag_y = true;
                }
                else if (line.Contains(":V-ist,"))
                {
                    String[] split = line.Split(',');
                    if (split.Length != 2)
                        throw new Exception("V-ist Daten Format ist falsch: " + line);
                    v = Double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                    flag_v = true;
                }
                else if (line.Contains(":D-ist,"))
                {
                    String[] split = line.Split(',');
                    if (split.Length != 2)
                        throw new Exception("D-ist Daten Format ist falsch: " + line);
                    d = Double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                    flag_d = true;
                }


                #endregion

                #region "Extra Daten aus Datei zeigen"
                // Split('#')[1] is the text between the first and second '#', or up to the line's
                // end if there is only one '#'.
                if (line.Contains(":#"))
                {
                    String[] split = line.Split('#');
                    extraDataAufZu += split[1] + Environment.NewLine;
                }
                #endregion
            }

            #region "Set Main Series"
            // Keys 0 to 4 are the indices that draw2DPlotAufZu receives as SelectedIndex: 0 actual
            // position, 1 demand, 2 current, 3 velocity, 4 torque.
            htSeriesAufZu = new Hashtable();
            htSeriesAufZu.Add(0, series1);
            htSeriesAufZu.Add(1, series2);
            htSeriesAufZu.Add(2, series3);
            htSeriesAufZu.Add(3, series4);
            htSeriesAufZu.Add(4, series5);
            #endregion

            // Invoke blocks until the UI thread has shown the extra text and redrawn the chart and
            // callouts from the new tables.
            this.Invoke((MethodInvoker)delegate
            {
                tbVarsAufZu.Text = extraDataAufZu;

                draw2DPlotAufZu(cbAufZu_Y1.SelectedIndex, cbAufZu_Y2.SelectedIndex);
                draw2DAnnotAufZu(cbAufZu_Y1.SelectedIndex, cbAufZu_Y2.SelectedIndex, chkAufZu_SM.Checked);
            });
        }

        /// <summary>
        /// writeToFile is unboxed to bool only when logging is enabled, and then it must be a boxed
        /// bool; null or another type makes the cast throw.
        /// </summary>
        private void Process_TSensor_Block(object writeToFile)
        {

            string block;
            // Copies _blockts while holding temperatureDataLock, so that parsing and saving work
            // on a snapshot and not on the shared buffer.
            lock (temperatureDataLock)
                block = new string(_blockts);

            string[] lines = block.Split('\n');

            bool flag_t1 = false;
            bool flag_t2 = false;
            bool flag_t3 = false;
            bool flag_t4 = false;
            double t1 = 0, t2 = 0, t3 = 0, t4 = 0, id = 0;

            Series serieT1 = new Series();
            serieT1.ChartType = SeriesChartType.FastLine;
            serieT1.Color = Color.Yellow;
            serieT1.Name = "T1";

            Series serieT2 = new Series();
            serieT2.ChartType = SeriesChartType.FastLine;
            serieT2.Color = Color.Green;
            serieT2.Name = "T2";

            Series serieT3 = new Series();
            serieT3.ChartType = SeriesChartType.FastLine;
            serieT3.Color = Color.Blue;
            serieT3.Name = "T3";

            Series serieT4 = new Series();
            serieT4.ChartType = SeriesChartType.FastLine;
            serieT4.Color = Color.Red;
            serieT4.Name = "T4";

            // Uses the same deferred pattern as the AufZu parser: a full set of T1 to T4 is
            // plotted at x = id on the pass of the following line, so a set completed on the last
            // line is not plotted.
            foreach (String curline in lines)
            {
                if (flag_t1 && flag_t2 && flag_t3 && flag_t4)
                {
                    serieT1.Points.AddXY(id, t1);
                    serieT2.Points.AddXY(id, t2);
                    serieT3.Points.AddXY(id, t3);
                    serieT4.Points.AddXY(id, t4);
                    id++;
                    flag_t1 = flag_t2 = flag_t3 = flag_t4 = false;
                }

                // A T line must split into exactly five parts on ':', which means it holds four
                // colons. Its value is the text between the first and second colon, parsed with
                // the invariant culture.
                if (curline.StartsWith("T1:"))
                {
                    String[] split = curline.Split(':');
                    if (split.Length != 5)
                        throw new Exception("T1 Daten Format ist falsch: " + curline);
                    t1 = Double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                    flag_t1 = true;
                }
                else if (curline.StartsWith("T2:"))
                {
                    String[] split = curline.Split(':');
                    if (split.Length != 5)
                        throw new Exception("T2 Daten Format ist falsch: " + curline);
                    t2 = Double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                    flag_t2 = true;
                }
                else if (curline.StartsWith("T3:"))
                {
                    String[] split = curline.Split(':');
                    if (split.Length != 5)
                        throw new Exception("T3 Daten Format ist falsch: " + curline);
                    t3 = Double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                    flag_t3 = true;
                }
                else if (curline.StartsWith("T4:"))
                {
                    String[] split = curline.Split(':');
                    if (split.Length != 5)
                        throw new Exception("T4 Daten Format ist falsch: " + curline);
                    t4 = Double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                    flag_t4 = true;
                }
            }

            // The chart is drawn before the file is written, so it shows the block even if saving
            // fails.
            this.Invoke((MethodInvoker)delegate
            {
                draw2DPlotTemperature(new System.Windows.Forms.DataVisualization.Charting.Series[] { serieT1, serieT2, serieT3, serieT4 });
            });

            #region "Temperaturdaten speichern"
            // The path is DatalogsOutputDir, then today's yyyyMMdd folder, then
            // DalraVel_TEMPERATURELOG, the optional port part and the logger start time as HHmmss.
            // The time comes from the logger start, so all blocks of one logging run share one
            // file name per day folder.
            if (chkEnableLogging.Checked && (bool)writeToFile)
            {
                String temp_dev = String.Empty;
                // In virtual COM mode _dataLogger must be a SerialPortManager, otherwise the cast
                // throws. A port name such as COM3 becomes "_COM3" in the file name.
                if(_comMode == ComMode.VirtualCOM)
                    temp_dev = "_" + ((SerialPortManager)_dataLogger).LastPortName;
                String filepath = Path.Combine(
                    DateTime.Now.ToString("yyyyMMdd"), String.Format("DalraVel_TEMPERATURELOG{0}_{1}.txt", temp_dev, _startTemperLoggerTime.ToString("HHmmss")));
                var filename = Path.Combine(_settingsForm.Settings.DatalogsOutputDir, filepath);
                FileInfo file = new FileInfo(filename);
                try
                {
                    // Creates every missing folder of the path and does nothing if they already
                    // exist.
                    file.Directory.Create();
                    this.Invoke((MethodInvoker)delegate
                    {
                        tbStatus.AppendText(filepath + Environment.NewLine);
                    });
                    // WriteAllText replaces the file, so the file holds only the most recent block
                    // written for that start time.
                    File.WriteAllText(filename, block);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // Access and I/O errors are reported in the status box. The bare catch below
                    // discards any other exception, and the block then stays unsaved.
                    this.Invoke((MethodInvoker)delegate
                    {
                        tbStatus.AppendText("TemperatureLogger: Der Zugriff auf die Datei wird abgelehnt" + Environment.NewLine);
                    });
                }
                catch{}
            }
            #endregion


        }

        /// <summary>
        /// Clearing first keeps the chart from rejecting a new series whose name is already in the
        /// collection; the four series are created fresh for each block.
        /// </summary>
        private void draw2DPlotTemperature(System.Windows.Forms.DataVisualization.Charting.Series[] seriesTemperature)
        {

            chartTemperature.Series.Clear();

            foreach (var s in seriesTemperature)
                chartTemperature.Series.Add(s);

        }

        /// <summary>
        /// Both indices must be keys of htSeriesAufZu (0 to 4). A missing key, such as a
        /// SelectedIndex of -1, yields null, and the Points access then throws.
        /// </summary>
        private void draw2DPlotAufZu(int idx_y1, int idx_y2)
        {
            chartAufZu.Series.Clear();
            initGraphAufZu();

            System.Windows.Forms.DataVisualization.Charting.Series sy1 =
                (System.Windows.Forms.DataVisualization.Charting.Series)htSeriesAufZu[idx_y1];
            System.Windows.Forms.DataVisualization.Charting.Series sy2 =
                (System.Windows.Forms.DataVisualization.Charting.Series)htSeriesAufZu[idx_y2];

            // An empty series is skipped, and the axis title stays as it was after initGraphAufZu.
            if (sy1.Points.Count != 0)
            {
                sy1.YAxisType = AxisType.Primary;
                chartAufZu.ChartAreas[0].AxisY.Title = ((SeriesTagContainer)sy1.Tag).AxisName;
                chartAufZu.Series.Add(sy1);
            }
            // The five AufZu series have distinct names, so equal names mean both boxes picked the
            // same series, which is then shown once on the primary axis.
            if (sy1.Name != sy2.Name && sy2.Points.Count != 0)
            {
                sy2.YAxisType = AxisType.Secondary;
                chartAufZu.ChartAreas[0].AxisY2.Title = ((SeriesTagContainer)sy2.Tag).AxisName;
                chartAufZu.Series.Add(sy2);
            }

        }

        /// <summary>
        /// Anchors only to the Y1 series. htStateMachineAufZu is not checked for null because
        /// Process_AufZu_Block_Expert assigns it before htSeriesAufZu.
        /// </summary>
        private void draw2DAnnotAufZu(int idx_y1, int idx_y2, bool enable)
        {
            if (htSeriesAufZu == null) return;
            System.Windows.Forms.DataVisualization.Charting.Series sy1 =
                        (System.Windows.Forms.DataVisualization.Charting.Series)htSeriesAufZu[idx_y1];

            if (enable == false)
            {
                // Walks backwards so that RemoveAt doesn't shift annotations not yet visited.
                // Every annotation in the chart needs a non-null Tag for Equals to be called.
                if (chartAufZu.Annotations.Count > 0)
                    for (int i = chartAufZu.Annotations.Count - 1; i >= 0; i--)
                        if (chartAufZu.Annotations[i].Tag.Equals("ABState"))
                            chartAufZu.Annotations.RemoveAt(i);
                return;
            }
            else
            {
                foreach (DictionaryEntry single_ann in htStateMachineAufZu)
                {
                    System.Windows.Forms.DataVisualization.Charting.CalloutAnnotation verticalAnnotation = new System.Windows.Forms.DataVisualization.Charting.CalloutAnnotation();
                    verticalAnnotation.Tag = "ABState";
                    verticalAnnotation.Text = single_ann.Value.ToString();
                    verticalAnnotation.AxisX = chartAufZu.ChartAreas[0].AxisX;
                    verticalAnnotation.AxisY = chartAufZu.ChartAreas[0].AxisY;
                    if (sy1.Points.Count > 0)
                    {
                        // A key past the last point anchors at the last point; for example, key 12
                        // with 10 points anchors at point 9. With no points, the anchor is left
                        // unset.
                        if (sy1.Points.Count - 1 < (Int32)single_ann.Key)
                        {
                            verticalAnnotation.AnchorX = sy1.Points[sy1.Points.Count - 1].XValue;
                            verticalAnnotation.AnchorY = sy1.Points[sy1.Points.Count - 1].YValues[0];
                        }
                        else
                        {
                            verticalAnnotation.AnchorX = sy1.Points[(Int32)single_ann.Key].XValue;
                            verticalAnnotation.AnchorY = sy1.Points[(Int32)single_ann.Key].YValues[0];
                        }
                    }
                    chartAufZu.Annotations.Add(verticalAnnotation);
                }

            }

        }

        /// <summary>
        /// Empties chartFreeMode so that draw2DPlotFree(motor, ...), which does not clear, can then
        /// add the series of one or more motors.
        /// </summary>
        private void clear2DPlotFree()
        {
            chartFreeMode.Series.Clear();
            initGraphFree();
        }

        /// <summary>
        /// htSeriesFree is keyed by a Point made of the X choice and the Y choice; Point compares
        /// by value, so a new Point finds the stored entry. In this overload each value is a
        /// SortedList per motor, and a motor missing from that list throws KeyNotFoundException.
        /// </summary>
        private void draw2DPlotFree(MotorNummer motor, int idx_x, int idx_y1, int idx_y2)
        {
            if (htSeriesFree == null) return;
            System.Windows.Forms.DataVisualization.Charting.Series sy1 =
                ((SortedList<MotorNummer, Series>)htSeriesFree[new System.Drawing.Point { X = idx_x, Y = idx_y1 }])[motor];
            System.Windows.Forms.DataVisualization.Charting.Series sy2 =
                ((SortedList<MotorNummer, Series>)htSeriesFree[new System.Drawing.Point { X = idx_x, Y = idx_y2 }])[motor];

            chartFreeMode.ChartAreas[0].AxisX.Title = ((SeriesTagContainer)sy1.Tag).X_AxisName;
            // With the position axis (tag idx 1), the axis ends at the stroke length; for example,
            // EndAuf 80 and EndZu 20 give a maximum of 60.
            if (((SeriesTagContainer)sy1.Tag).idx == 1 && _deltapos_syririx != 0)
                chartFreeMode.ChartAreas[0].AxisX.Maximum = _deltapos_syririx;

            if (sy1.Points.Count != 0)
            {
                // A series whose points all sit at x = 0 is left off the chart.
                if (!sy1.Points.All(x => x.XValue.Equals(0.0)))
                {
                    sy1.YAxisType = AxisType.Primary;
                    chartFreeMode.ChartAreas[0].AxisY.Title = ((SeriesTagContainer)sy1.Tag).AxisName;
                    chartFreeMode.Series.Add(sy1);
                }
            }
            if (sy1.Name != sy2.Name && sy2.Points.Count != 0)
            {
                if (!sy2.Points.All(x => x.XValue.Equals(0.0)))
                {
                    sy2.YAxisType = AxisType.Secondary;
                    chartFreeMode.ChartAreas[0].AxisY2.Title = ((SeriesTagContainer)sy2.Tag).AxisName;
                    chartFreeMode.Series.Add(sy2);
                }
            }

        }

        /// <summary>
        /// Unlike the overload above, this one casts the htSeriesFree values straight to Series. It
        /// works only while the table holds Series instead of per-motor lists; otherwise the cast
        /// throws InvalidCastException.
        /// </summary>
        private void draw2DPlotFree(int idx_x, int idx_y1, int idx_y2)
        {
            chartFreeMode.Series.Clear();
            initGraphFree();

            System.Windows.Forms.DataVisualization.Charting.Series sy1 =
                (System.Windows.Forms.DataVisualization.Charting.Series)htSeriesFree[new System.Drawing.Point { X = idx_x, Y = idx_y1 }];
            System.Windows.Forms.DataVisualization.Charting.Series sy2 =
                (System.Windows.Forms.DataVisualization.Charting.Series)htSeriesFree[new System.Drawing.Point { X = idx_x, Y = idx_y2 }];

            chartFreeMode.ChartAreas[0].AxisX.Title = ((SeriesTagContainer)sy1.Tag).X_AxisName;
            if (((SeriesTagContainer)sy1.Tag).idx == 1 && _deltapos_syririx != 0)
                chartFreeMode.ChartAreas[0].AxisX.Maximum = _deltapos_syririx;

            if (sy1.Points.Count != 0)
            {
                sy1.YAxisType = AxisType.Primary;
                chartFreeMode.ChartAreas[0].AxisY.Title = ((SeriesTagContainer)sy1.Tag).AxisName;
                chartFreeMode.Series.Add(sy1);
            }
            if (sy1.Name != sy2.Name && sy2.Points.Count != 0)
            {
                sy2.YAxisType = AxisType.Secondary;
                chartFreeMode.ChartAreas[0].AxisY2.Title = ((SeriesTagContainer)sy2.Tag).AxisName;
                chartFreeMode.Series.Add(sy2);
            }

        }

        /// <summary>
        /// dummy only selects this overload. It plots Motor1 and Motor2 for the same choices, with
        /// both Y1 series on the primary axis and both Y2 series on the secondary axis, and the
        /// Motor2 titles, set later, replace the Motor1 titles. The series of the two motors must
        /// have different names, because the chart's series collection rejects duplicates.
        /// </summary>
        private void draw2DPlotFree(bool dummy, int idx_x, int idx_y1, int idx_y2)
        {
            chartFreeMode.Series.Clear();
            initGraphFree();

            System.Windows.Forms.DataVisualization.Charting.Series sy1 =
               ((SortedList<MotorNummer, Series>)
               htSeriesFree[new System.Drawing.Point { X = idx_x, Y = idx_y1 }])[MotorNummer.Motor1];
            System.Windows.Forms.DataVisualization.Charting.Series sy1_min =
               ((SortedList<MotorNummer, Series>)
               htSeriesFree[new System.Drawing.Point { X = idx_x, Y = idx_y1 }])[MotorNummer.Motor2];

            System.Windows.Forms.DataVisualization.Charting.Series sy2 =
                ((SortedList<MotorNummer, Series>)
                htSeriesFree[new System.Drawing.Point { X = idx_x, Y = idx_y2 }])[MotorNummer.Motor1];
            System.Windows.Forms.DataVisualization.Charting.Series sy2_min =
                ((SortedList<MotorNummer, Series>)
                htSeriesFree[new System.Drawing.Point { X = idx_x, Y = idx_y2 }])[MotorNummer.Motor2];

            chartFreeMode.ChartAreas[0].AxisX.Title = ((SeriesTagContainer)sy1.Tag).X_AxisName;
            if (((SeriesTagContainer)sy1.Tag).idx == 1 && _deltapos_syririx != 0)
                chartFreeMode.ChartAreas[0].AxisX.Maximum = _deltapos_syririx;

            if (sy1.Points.Count != 0)
            {
                sy1.YAxisType = AxisType.Primary;
                chartFreeMode.ChartAreas[0].AxisY.Title = ((SeriesTagContainer)sy1.Tag).AxisName;
                chartFreeMode.Series.Add(sy1);
            }
            if (sy1.Name != sy2.Name && sy2.Points.Count != 0)
            {
                sy2.YAxisType = AxisType.Secondary;
                chartFreeMode.ChartAreas[0].AxisY2.Title = ((SeriesTagContainer)sy2.Tag).AxisName;
                chartFreeMode.Series.Add(sy2);
            }

            if (sy1_min.Points.Count != 0)
            {
                sy1_min.YAxisType = AxisType.Primary;
                chartFreeMode.ChartAreas[0].AxisY.Title = ((SeriesTagContainer)sy1_min.Tag).AxisName;
                chartFreeMode.Series.Add(sy1_min);
            }
            if (sy1_min.Name != sy2_min.Name && sy2_min.Points.Count != 0)
            {
                sy2_min.YAxisType = AxisType.Secondary;
                chartFreeMode.ChartAreas[0].AxisY2.Title = ((SeriesTagContainer)sy2_min.Tag).AxisName;
                chartFreeMode.Series.Add(sy2_min);
            }
        }
    }
}
