/*
 * Routes each line from the data logger down one of two paths. While the stopwatch window is
 * shown, marker lines drive a small open/close timing state machine. Otherwise lines gather in
 * _sbread and _sbtpdo, and marker lines cut those buffers into char-array snapshots. Motion blocks
 * go to processing threads serialized by blockDataLock, while the latest live-value snapshot is
 * left in _tpdo for the background worker, which takes it under tpdoDataLock, parses it in
 * processTPDO and empties it. Offline loading and the test buttons feed the same block processors
 * from files, and the remaining handlers redraw charts and annotations when selections, check
 * boxes, language or window state change.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections.Generic;
using ZendaLor.Helpers;
using ZendaLor.DataEntities;

namespace ZendaLor.Forms
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Handles each received line. Lines that arrive while the stopwatch window is visible are
        /// used only for timing; they are neither buffered nor plotted.
        /// </summary>
        private void _dataLogger_DataReceived(object sender, string line)
        {
            if (_stopwatchForm.Visible)
            {
                //Stopwatch for time measurement
                if (line.Contains("R_AUF0") && _timeMeasureMode != TimeMeasureMode.Mode_Closing && _timeMeasureMode != TimeMeasureMode.Mode_Closed)
                {
                    // R_AUF0 starts a Closing measurement unless the mode is already Closing or
                    // Closed, so a repeated R_AUF0 keeps the first start time; only a move to
                    // Opening or Open lets it start again.
                    _timeMeasureMode = TimeMeasureMode.Mode_Closing;
                    _swTimeMeasurement.Restart();
                }
                else if (line.Contains("R_ZU0") && _timeMeasureMode != TimeMeasureMode.Mode_Opening && _timeMeasureMode != TimeMeasureMode.Mode_Open)
                {
                    // Same as the branch above for R_ZU0, which starts an Opening measurement
                    // unless the mode is already Opening or Open.
                    _timeMeasureMode = TimeMeasureMode.Mode_Opening;
                    _swTimeMeasurement.Restart();
                }
                else if (line.Contains("R_AUF1") && _timeMeasureMode == TimeMeasureMode.Mode_Opening)
                {
                    // A stop marker counts only while its matching run is active. The stopwatch is
                    // stopped so Elapsed stays frozen for every later refresh; for example, R_ZU0
                    // followed by R_AUF1 3.2 s later leaves the mode Open with 3.2 s on display.
                    _swTimeMeasurement.Stop();
                    _timeMeasureMode = TimeMeasureMode.Mode_Open;
                }
                else if (line.Contains("R_ZU1") && _timeMeasureMode == TimeMeasureMode.Mode_Closing)
                {
                    _swTimeMeasurement.Stop();
                    _timeMeasureMode = TimeMeasureMode.Mode_Closed;
                }

                // The UI is refreshed for every line, not just for markers, so a running
                // measurement shows a live Elapsed time; BeginInvoke posts the update without
                // blocking the receiving thread.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    try
                    {
                        _stopwatchForm.SetMode(_timeMeasureMode);
                        _stopwatchForm.UpdateTimer(_swTimeMeasurement.Elapsed);
                    }
                    catch
                    {
                        //The form might not be available/opened
                    }
                }));
            }
            else
            {
                // Expert mode recognises more block types and ends live-value snapshots on a
                // different marker.
                if (_expertMode)
                    processDataCycleExpert(line);
                else
                    processDataCycleNormal(line);
            }
        }

        /// <summary>
        /// Normal-mode buffering appends every line to _sbread and _sbtpdo. A line containing
        /// "AufA," cuts _sbread into a motion block before that line is appended, so each block
        /// runs from one "AufA," line up to the line before the next.
        /// </summary>
        private void processDataCycleNormal(string line)
        {
            if (line.Contains("AufA,"))
            {
                // WDReset is called at each block boundary, including when the block is then
                // rejected for size.
                _dataLogger.WDReset();
                // With logging off, an oversized buffer is discarded instead of processed: the
                // message is shown, _sbread is emptied and the return skips both appends below, so
                // the "AufA," line itself is dropped too. Invoke waits until the UI thread has
                // appended the message.
                if (!chkEnableLogging.Checked && _sbread.Length > Constants.MaxBufferSz)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        tbStatus.AppendText("Serielle Daten abgelehnt! (Max Puffer Größe überschritten)" + Environment.NewLine);
                    }));
                    _sbread.Clear(); //reduce ram usage
                    return;
                }

                // The buffer is snapshotted into a fresh array before clearing, so the processing
                // thread owns data that later appends cannot change.
                int length = _sbread.Length;
                var block = new char[length];
                _sbread.CopyTo(0, block, 0, length);
                _sbread.Clear();

                // In simulation mode the block is processed synchronously on the calling thread.
                // Otherwise a background thread takes blockDataLock, so at most one block is
                // processed at a time; _blockThread keeps only the most recent thread.
                if (_comMode == ComMode.Simulation)
                    ProcessAuf_Zu_Block_Syririx(true, block);
                else
                {
                    _blockThread = new Thread(() => { lock (blockDataLock) ProcessAuf_Zu_Block_Syririx(true, block); })
                    {
                        IsBackground = true
                    };
                    _blockThread.Start();
                }
                resetFormCaption();
            }

            // The line is appended after the cut, so the marker line opens the next block.
            _sbread.Append(line + "\n");

            // ":T-ist," closes a live-value snapshot. The lines gathered since the previous
            // ":T-ist," line are published to _tpdo under tpdoDataLock, replacing any snapshot the
            // worker has not yet taken, and the marker line then starts the next snapshot.
            if (line.Contains(":T-ist,"))
            {
                // store sbdata to tpdo
                var tpdocount = _sbtpdo.Length;

                lock (tpdoDataLock)
                {
                    _tpdo = new char[tpdocount];
                    _sbtpdo.CopyTo(0, _tpdo, 0, tpdocount);
                }
                _sbtpdo.Clear();
            }

            _sbtpdo.Append(line + "\n");
        }

        /// <summary>
        /// Expert-mode buffering does not clear _sbread after each block. _sbreadoffset marks where
        /// unprocessed text starts, and each block is the text from that offset to the end; with
        /// 1000 characters buffered and an offset of 600, the block is the last 400 characters and
        /// the offset moves to 1000.
        /// </summary>
        private void processDataCycleExpert(string line)
        {
            if (line.Contains("LF_EP:E")) // expert mode
            {
                _dataLogger.WDReset();

                // The end line is appended first, so learning-run blocks include their own
                // "LF_EP:E" line, unlike "AufA," blocks.
                _sbread.Append(line + "\n");
                int length = _sbread.Length - _sbreadoffset;
                var block = new char[length];
                _sbread.CopyTo(_sbreadoffset, block, 0, length);
                _sbreadoffset = _sbread.Length; // move offset for next buffer access

                // This block is always processed on a background thread, even in simulation mode,
                // and is serialized with other blocks by blockDataLock.
                _blockThread = new Thread(() => { lock (blockDataLock) ProcessLF_EP_Block(true, block); })
                {
                    IsBackground = true
                };
                _blockThread.Start();

                // Switches to the matching graph tab unless the user is on the status tab or
                // already on that tab.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    if (tabControl.SelectedTab != tabStatus && tabControl.SelectedTab != tabGraphLF_EP)
                        tabControl.SelectedTab = tabGraphLF_EP;
                }));
                resetFormCaption();
                // Returning here skips the general appends below, so this line is not added to
                // _sbread a second time and does not enter the live-value snapshot.
                return;
            }
            else if (line.Contains("LF_DM:E"))  // Damping mode
            {
                // Same handling as the "LF_EP:E" branch, using ProcessLF_DM_Block and the LF_DM
                // graph tab.
                _dataLogger.WDReset();

                _sbread.Append(line + "\n");
                int length = _sbread.Length - _sbreadoffset;
                var block = new char[length];
                _sbread.CopyTo(_sbreadoffset, block, 0, length);
                _sbreadoffset = _sbread.Length; // move offset for next buffer access

                _blockThread = new Thread(() => { lock (blockDataLock) ProcessLF_DM_Block(true, block); })
                {
                    IsBackground = true
                };
                _blockThread.Start();
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    if (tabControl.SelectedTab != tabStatus && tabControl.SelectedTab != tabGraphLF_DM)
                        tabControl.SelectedTab = tabGraphLF_DM;
                }));
                resetFormCaption();
                return;
            }
            else if (line.Contains("AufA,")) // Closing mode
            {
                _dataLogger.WDReset();
                // Oversize rejection works as in normal mode. The offset must be reset together
                // with the buffer; otherwise the next block would be read from a position beyond
                // the emptied buffer.
                if (!chkEnableLogging.Checked && _sbread.Length > Constants.MaxBufferSz)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        tbStatus.AppendText("Serielle Daten abgelehnt! (Max Puffer Größe überschritten)" + Environment.NewLine);
                    }));
                    _sbreadoffset = 0;
                    _sbread.Clear(); //reduce ram usage
                    return;
                }

                //do we have finished block?
                int length = _sbread.Length - _sbreadoffset;
                // The block is everything since the last cut, excluding the current line, which is
                // appended below and starts the next block.
                var block = new char[length];
                _sbread.CopyTo(_sbreadoffset, block, 0, length);
                _sbreadoffset = _sbread.Length;

                // Simulation mode processes synchronously here too; otherwise a background thread
                // processes the block under blockDataLock.
                if (_comMode == ComMode.Simulation)
                    Process_AufZu_Block_Expert(block);
                else
                {
                    _blockThread = new Thread(() => { lock (blockDataLock) Process_AufZu_Block_Expert(block); })
                    {
                        IsBackground = true
                    };
                    _blockThread.Start();
                }

                this.BeginInvoke(new MethodInvoker(() =>
                {
                    if (tabControl.SelectedTab != tabStatus && tabControl.SelectedTab != tabGraphAufZu)
                        tabControl.SelectedTab = tabGraphAufZu;
                }));
                resetFormCaption();
            }

            // Reached for all lines except the two learning-run end lines; "AufA," lines fall
            // through to here and are appended after their cut.
            _sbread.Append(line + "\n");

            // Expert mode closes live-value snapshots on ":IEnd-mA," instead of ":T-ist,", with
            // the same publish-and-restart steps as normal mode.
            if (line.Contains(":IEnd-mA,"))
            {
                // store sbdata to tpdo
                var tpdocount = _sbtpdo.Length;

                lock (tpdoDataLock)
                {
                    _tpdo = new char[tpdocount];
                    _sbtpdo.CopyTo(0, _tpdo, 0, tpdocount);
                }
                _sbtpdo.Clear();
            }

            _sbtpdo.Append(line + "\n");
        }

        /// <summary>
        /// Hands the accumulated temperature text to Process_TSensor_Block on a new background
        /// thread, which is started with the argument true.
        /// </summary>
        private void processTemperatureData()
        {
            //do we have finished block?
            int length = _sbreadts.Length;
            // _blockts is replaced by a copy taken under temperatureDataLock, so the processing
            // thread works on a fixed snapshot.
            _blockts = new char[length];
            lock (temperatureDataLock)
            {
                _sbreadts.CopyTo(0, _blockts, 0, length);
            }

            // Only the day of the month is compared. On the first call of a new day the buffer is
            // cleared after the copy above, so that snapshot still holds the previous day's data
            // and the next call starts from an empty buffer.
            if (_startTemperLoggerTime.Day != DateTime.Now.Day)
            {
                _startTemperLoggerTime = DateTime.Now;
                _sbreadts.Clear(); //reduce ram usage
            }

            _temperatureThread = new Thread(Process_TSensor_Block);
            _temperatureThread.IsBackground = true;
            _temperatureThread.Start(true);
        }

        /// <summary>
        /// Loads tpdo.txt from the working directory and parses it as one live-value snapshot on a
        /// background thread. Encoding.ASCII turns bytes above 0x7F into '?'.
        /// </summary>
        private void btnTPDO_Click(object sender, EventArgs e)
        {
            byte[] data = File.ReadAllBytes("tpdo.txt");
            _tpdo = Encoding.ASCII.GetChars(data);

            _blockThread = new Thread(this.processTPDO)
            {
                IsBackground = true
            };
            _blockThread.Start(_tpdo);
        }

        /// <summary>
        /// Replays block.txt through the normal-mode motion block processor, passing false where
        /// the live path passes true.
        /// </summary>
        private void btnBlock_Click(object sender, EventArgs e)
        {
            byte[] data = File.ReadAllBytes("block.txt");
            _block = Encoding.ASCII.GetChars(data);

            _blockThread = new Thread(() => ProcessAuf_Zu_Block_Syririx(false, _block))
            {
                IsBackground = true
            };
            _blockThread.Start();
        }

        /// <summary>
        /// Replays lf_ep.txt through the learning-run processor with false, as btnBlock_Click does
        /// for motion blocks.
        /// </summary>
        private void btnLernfahrt_Click(object sender, EventArgs e)
        {
            byte[] data = File.ReadAllBytes("lf_ep.txt");
            _block = Encoding.ASCII.GetChars(data);

            _blockThread = new Thread(() => ProcessLF_EP_Block(false, _block))
            {
                IsBackground = true
            };
            _blockThread.Start();
        }

        /// <summary>
        /// Closing is refused while the file explorer window is visible; that window gets focus
        /// instead and this form stays open.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_fileExplorer != null && _fileExplorer.Visible)
            {
                _fileExplorer.Focus();
                e.Cancel = true;
                return;
            }

            // This only requests cancellation; the worker checks for it at the top of each loop
            // pass.
            _bwTPDOProcess.CancelAsync();

            _dataLogger.Close();
        }

        private void chartAuf_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Clicking a Y or Y2 axis title moves the vertical cursor of the first chart area onto
        /// that axis; clicks anywhere else change nothing.
        /// </summary>
        private void chartLF_MouseDown(object sender, MouseEventArgs e)
        {
            var chart = sender as Chart;
            HitTestResult result = chart.HitTest(e.X, e.Y);

            if (result.ChartElementType == ChartElementType.AxisTitle)
            {
                if (result.Axis.AxisName == AxisName.Y)
                {
                    chart.ChartAreas[0].CursorY.AxisType = AxisType.Primary;
                }
                else if (result.Axis.AxisName == AxisName.Y2)
                {
                    chart.ChartAreas[0].CursorY.AxisType = AxisType.Secondary;
                }
            }
        }

        /// <summary>
        /// If _cmdlogfile is set, that file is loaded as offline data at startup, or a translated
        /// warning is shown when the file does not exist.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            if (_cmdlogfile != null)
            {
                if (File.Exists(_cmdlogfile))
                {
                    loadOfflineDataFilesOntoPlot(new string[] { _cmdlogfile });
                }
                else
                {
                    MessageBox.Show(this, _translation.mCmdLogFileInvalid, "ZendaLor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Places a test callout on chartLF_EP at X = 20, at the Y value of point index 20 of the
        /// first series, measured against the secondary Y axis; the series needs at least 21
        /// points.
        /// </summary>
        private void btnAnnottest_Click(object sender, EventArgs e)
        {
            var annotation = new CalloutAnnotation();
            annotation.Text = "myLine";

            annotation.AxisX = chartLF_EP.ChartAreas[0].AxisX;
            annotation.AxisY = chartLF_EP.ChartAreas[0].AxisY2;
            annotation.AnchorX = 20;
            annotation.AnchorY = chartLF_EP.Series[0].Points[20].YValues[0];

            chartLF_EP.Annotations.Add(annotation);
        }

        /// <summary>
        /// Replays lf_dm.txt through the damping learning-run processor with false.
        /// </summary>
        private void btnLernfahrtDM_Click(object sender, EventArgs e)
        {
            byte[] data = File.ReadAllBytes("lf_dm.txt");
            _block = Encoding.ASCII.GetChars(data);

            _blockThread = new Thread(() => ProcessLF_DM_Block(false, _block))
            {
                IsBackground = true
            };
            _blockThread.Start();
        }

        /// <summary>
        /// The plot is redrawn only when both the series and state machine tables exist, while the
        /// annotations need only the state machine table; both use the current Y1 and Y2
        /// selections.
        /// </summary>
        private void cbLF_DM_Y12_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (htSeriesLF_DM != null && htStateMachineLF_DM != null)
            {
                draw2DPlotLF_DM(cbLF_DM_Y1.SelectedIndex, cbLF_DM_Y2.SelectedIndex);
            }

            if (htStateMachineLF_DM != null)
            {
                draw2DAnnotLF_DM(cbLF_DM_Y1.SelectedIndex, cbLF_DM_Y2.SelectedIndex, chkLF_DM_SM.Checked);
            }

        }

        /// <summary>
        /// Same pattern as for LF_DM, plus the LRM annotation layer; each layer receives its own
        /// check box state.
        /// </summary>
        private void cbLF_EP_Y12_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (htSeriesLF_EP != null && htStateMachineLF_EP != null)
            {
                draw2DPlotLF_EP(cbLF_EP_Y1.SelectedIndex, cbLF_EP_Y2.SelectedIndex);
            }

            if (htStateMachineLF_EP != null)
            {
                draw2DAnnotLF_EP(cbLF_EP_Y1.SelectedIndex, cbLF_EP_Y2.SelectedIndex, chkLF_EP_SM.Checked);
                draw2DAnnot_LRM_LF_EP(cbLF_EP_Y1.SelectedIndex, cbLF_EP_Y2.SelectedIndex, chkLF_EP_LRM.Checked);
            }
        }

        private void cbAufZu_Y12_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (htSeriesAufZu != null && htStateMachineAufZu != null)
            {
                draw2DPlotAufZu(cbAufZu_Y1.SelectedIndex, cbAufZu_Y2.SelectedIndex);
            }

            if (htStateMachineAufZu != null)
            {
                draw2DAnnotAufZu(cbAufZu_Y1.SelectedIndex, cbAufZu_Y2.SelectedIndex, chkAufZu_SM.Checked);
            }

        }

        /// <summary>
        /// The free-mode chart is cleared and rebuilt for each checked motor. Annotations are
        /// redrawn even without plot data, because draw2DAnnotFree checks its own data.
        /// </summary>
        private void cbFree_XY12_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (htSeriesFree != null && slistStateMachineFree != null)
            {
                clear2DPlotFree();
                if (chkMotor1.Checked)
                    draw2DPlotFree(MotorNummer.Motor1, cbFree_X.SelectedIndex, cbFree_Y1.SelectedIndex, cbFree_Y2.SelectedIndex);
                if (chkMotor2.Checked)
                    draw2DPlotFree(MotorNummer.Motor2, cbFree_X.SelectedIndex, cbFree_Y1.SelectedIndex, cbFree_Y2.SelectedIndex);
            }

            draw2DAnnotFree();
        }

        /// <summary>
        /// Chooses per-motor annotation flags so that only the first motor drawn with state machine
        /// annotations gets Enabled. With both motors and chkFree_SM checked, motor 1 gets Enabled
        /// | SM_Motor and motor 2 gets only SM_Motor; with only motor 2 checked, motor 2 gets
        /// Enabled | SM_Motor. Unchecked motors get Disabled but are still passed on when their
        /// state machine entry exists.
        /// </summary>
        private void draw2DAnnotFree()
        {
            if (slistStateMachineFree == null)
                return;

            AnnotEntryType annot_type_m1, annot_type_m2;

            if (chkMotor1.Checked == true && chkFree_SM.Checked == true)
                annot_type_m1 = AnnotEntryType.Enabled | AnnotEntryType.SM_Motor;
            else
                annot_type_m1 = AnnotEntryType.Disabled;

            if (slistStateMachineFree[MotorNummer.Motor1] != null)
                draw2DAnnotFree(MotorNummer.Motor1, cbFree_X.SelectedIndex, cbFree_Y1.SelectedIndex, cbFree_Y2.SelectedIndex, annot_type_m1);


            if (chkMotor2.Checked == true && chkFree_SM.Checked == true)
            {
                if (chkMotor1.Checked)
                    annot_type_m2 = AnnotEntryType.SM_Motor;
                else
                    annot_type_m2 = AnnotEntryType.Enabled | AnnotEntryType.SM_Motor;
            }
            else
                annot_type_m2 = AnnotEntryType.Disabled;

            if (slistStateMachineFree[MotorNummer.Motor2] != null)
                draw2DAnnotFree(MotorNummer.Motor2, cbFree_X.SelectedIndex, cbFree_Y1.SelectedIndex, cbFree_Y2.SelectedIndex, annot_type_m2);
        }

        /// <summary>
        /// The Auf plot is redrawn with its X, Y1 and Y2 selections only when both of its tables
        /// exist; no annotations are drawn here.
        /// </summary>
        private void cbAuf_XY12_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (htSeriesAuf != null && htStateMachineAuf != null)
            {
                draw2DPlotAuf(cbAuf_X.SelectedIndex, cbAuf_Y1.SelectedIndex, cbAuf_Y2.SelectedIndex);
            }
        }

        private void cbZu_XY12_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (htSeriesZu != null && htStateMachineZu != null)
            {
                draw2DPlotZu(cbZu_X.SelectedIndex, cbZu_Y1.SelectedIndex, cbZu_Y2.SelectedIndex);
            }
        }

        /// <summary>
        /// The new state is read from the sender, so this handler expects to be attached to a
        /// CheckBox.
        /// </summary>
        private void chkLF_DM_SM_CheckedChanged(object sender, EventArgs e)
        {
            var cb = (sender as CheckBox);
            draw2DAnnotLF_DM(cbLF_DM_Y1.SelectedIndex, cbLF_DM_Y2.SelectedIndex, cb.Checked);
        }

        private void chkLF_EP_SM_CheckedChanged(object sender, EventArgs e)
        {
            var cb = (sender as CheckBox);
            draw2DAnnotLF_EP(cbLF_EP_Y1.SelectedIndex, cbLF_EP_Y2.SelectedIndex, cb.Checked);
        }

        private void chkLF_EP_LRM_CheckedChanged(object sender, EventArgs e)
        {
            var cb = (sender as CheckBox);
            draw2DAnnot_LRM_LF_EP(cbLF_EP_Y1.SelectedIndex, cbLF_EP_Y2.SelectedIndex, cb.Checked);
        }

        private void chkAufZu_SM_CheckedChanged(object sender, EventArgs e)
        {
            var cb = (sender as CheckBox);
            draw2DAnnotAufZu(cbAufZu_Y1.SelectedIndex, cbAufZu_Y2.SelectedIndex, cb.Checked);
        }

        private void chkFree_SM_CheckedChanged(object sender, EventArgs e)
        {
            draw2DAnnotFree();
        }

        /// <summary>
        /// Redrawing resets the view, so the current zoom window is read first and reapplied
        /// afterwards, but only if either axis was zoomed; for example, an X view of 100 to 250 is
        /// zoomed back to 100 to 250 after the motor set changes.
        /// </summary>
        private void chkMotor_CheckedChanged(object sender, EventArgs e)
        {
            var chart_areaF = chartFreeMode.ChartAreas.First();
            bool zoom_mode = chart_areaF.AxisX.ScaleView.IsZoomed || chart_areaF.AxisY.ScaleView.IsZoomed;
            double fm_xmin = chart_areaF.AxisX.ScaleView.ViewMinimum;
            double fm_xmax = chart_areaF.AxisX.ScaleView.ViewMaximum;
            double fm_ymin = chart_areaF.AxisY.ScaleView.ViewMinimum;
            double fm_ymax = chart_areaF.AxisY.ScaleView.ViewMaximum;

            clear2DPlotFree();
            if (chkMotor1.Checked)
                draw2DPlotFree(MotorNummer.Motor1, cbFree_X.SelectedIndex, cbFree_Y1.SelectedIndex, cbFree_Y2.SelectedIndex);
            if (chkMotor2.Checked)
                draw2DPlotFree(MotorNummer.Motor2, cbFree_X.SelectedIndex, cbFree_Y1.SelectedIndex, cbFree_Y2.SelectedIndex);

            // restore same zoom levels
            if (zoom_mode)
            {
                chart_areaF = chartFreeMode.ChartAreas.First();
                chart_areaF.AxisX.ScaleView.Zoom(fm_xmin, fm_xmax);
                chart_areaF.AxisY.ScaleView.Zoom(fm_ymin, fm_ymax);
            }

            draw2DAnnotFree();
        }

        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            // Dropped paths are passed in the order the drop provides them, and the merge and
            // sequence check in loadOfflineDataFilesOntoPlot follow that order.
            loadOfflineDataFilesOntoPlot((string[])e.Data.GetData(DataFormats.FileDrop));
        }

        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // Without a file list the effect stays unchanged, so no drop is offered.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Keeps the two language menu items mutually exclusive and switches both the form's
        /// translation and the logger's language before the layout is refreshed.
        /// </summary>
        private void menuGerman_Click(object sender, EventArgs e)
        {
            menuGerman.Checked = true;
            menuEnglish.Checked = false;
            _translation.ActiveLanguage = Language.German;
            _dataLogger.DisplayLanguage = Language.German;
            updateLangLayout();
        }

        private void menuEnglish_Click(object sender, EventArgs e)
        {
            menuGerman.Checked = false;
            menuEnglish.Checked = true;
            _translation.ActiveLanguage = Language.English;
            _dataLogger.DisplayLanguage = Language.English;
            updateLangLayout();
        }

        #region Offline
        /// <summary>
        /// Loads one or more log files and plots them. A time base for the crosshair is derived
        /// first; any failure there leaves the time and position crosshairs off and
        /// _startLogTimestamp at MinValue, but loading still continues.
        /// </summary>
        private void loadOfflineDataFilesOntoPlot(string[] files)
        {
            this._crosshair_time_ena = false;
            this._crosshair_pos_ena = false;
            _startLogTimestamp = DateTime.MinValue;

            // The first file is read here both for the marker count and for the single-file case.
            var bytes = File.ReadAllBytes(files[0]);
            try
            {
                if (files.Count() > 0)
                {
                    //Check if the files are numerically consecutive
                    int[] numbersInFilename = files.Select(x => Enumerable.Reverse(x.Split('.', '_')).ToArray()[1])
                                      .Select(x => int.Parse(x)).ToArray();

                    // Each name is split on '.' and '_', and the second-to-last token is taken as
                    // its number, so "log_12.txt" gives 12. The numbers must rise by one from the
                    // first, so 5, 6, 7 passes while 5, 7 or 7, 6 throws into the empty catch.
                    for (int i = 0; i < numbersInFilename.Length; i++)
                        if (i + numbersInFilename.First() != numbersInFilename[i])
                            throw new Exception("Тhe merged files are not sequential!");
                }

                var fi = new FileInfo(files[0]);
                var dt = Common.SyririxDBPathtoDateTime(fi, true);

                //estimate a starting time value for the X-axis time mode
                int block_length = System.Text.RegularExpressions.Regex.Matches(Encoding.ASCII.GetString(bytes), "T-ist").Count * 25;
                // Counts "T-ist" occurrences in the first file only, at 25 ms each; 400
                // occurrences give 10 000 ms, so the start is set 10 s before the time taken from
                // the path.
                _startLogTimestamp = dt.Subtract(TimeSpan.FromMilliseconds(block_length));

                this._crosshair_time_ena = true;
                this._crosshair_pos_ena = true;
            }
            catch { }


            // A single temperature log needs _tmode; any other single file goes straight to the
            // plot under its own name.
            if (files.Count() == 1)
            {
                if (Path.GetFileNameWithoutExtension(files[0]).ToUpper().StartsWith("DALRAVEL_TEMPERATURELOG") && !_tmode)
                {
                    MessageBox.Show("Please start Datalogger with \"temperature\" option." + Environment.NewLine +
                                    "Bitte starten Sie den Datenlogger mit der Option \"Temperatur\"", "ZendaLor",
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                loadOfflineXYDataOntoPlot(Path.GetFileNameWithoutExtension(files[0]), bytes);
                return;
            }
            else // merge multiple files
            {
                // Files are concatenated in the given order, and the first file is read again
                // here.
                var mergedBytes = new List<byte>();
                foreach (string s in files)
                {
                    bytes = File.ReadAllBytes(s);
                    mergedBytes.AddRange(bytes);
                }

                // Merging is allowed only if all the files are temperature logs or none are; a
                // mixed set only shows a warning and nothing is loaded.
                if (files.All(x => Path.GetFileNameWithoutExtension(x).ToUpper().StartsWith("DALRAVEL_TEMPERATURELOG")))
                {
                    if (!_tmode)
                    {
                        MessageBox.Show("Please start Datalogger with \"temperature\" option." + Environment.NewLine +
                            "Bitte starten Sie den Datenlogger mit der Option \"Temperatur\"", "ZendaLor",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    loadOfflineXYDataOntoPlot("DALRAVEL_TEMPERATURELOG (Merged XY data input)", mergedBytes.ToArray());
                }
                else if (files.All(x => !Path.GetFileNameWithoutExtension(x).ToUpper().StartsWith("DALRAVEL_TEMPERATURELOG")))
                {
                    loadOfflineXYDataOntoPlot("(Merged XY data input)", mergedBytes.ToArray());
                }
                else
                {
                    MessageBox.Show("Dateien verschiedener Typen können nicht zusammengeführt werden" + Environment.NewLine +
                        "Cannot merge files from diverse types", "ZendaLor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Plots bytes that are already loaded. Temperature data goes to Process_TSensor_Block;
        /// anything else goes to the free-mode processor and, if "AufA," appears in the first 250
        /// characters, also to the motion block processor. It sets the form text and tabs directly,
        /// so it must run on the UI thread.
        /// </summary>
        public void loadOfflineXYDataOntoPlot(string title, byte[] xydata)
        {
            // _blockts is set for every input, not only for temperature logs.
            _blockts = Encoding.ASCII.GetChars(xydata);
            this.Text = string.Format("{0} ({1})", Application.ProductName, title);

            if (title.ToUpper().StartsWith("DALRAVEL_TEMPERATURELOG"))
            {
                _blockThread = new Thread(Process_TSensor_Block)
                {
                    IsBackground = true
                };
                _blockThread.Start(false);

                this.tabControl.SelectedTab = this.tabGraphTemperature;
            }
            else
            {
                _block = Encoding.ASCII.GetChars(xydata);
                // Inputs shorter than 250 characters are not plotted at all, because the marker
                // check reads a fixed 250-character prefix.
                if (_block.Length < 250)
                    return;

                string myLine = new string(this._block, 0, 250);
                if (myLine.Contains("AufA,"))
                {
                    _blockThread = new Thread(() => ProcessAuf_Zu_Block_Syririx(false, _block))
                    {
                        IsBackground = true
                    };
                    _blockThread.Start();
                }

                // Started right after the motion block thread without waiting for it; _blockThread
                // ends up referring to this thread.
                _blockThread = new Thread(Process_Free_Block)
                {
                    IsBackground = true
                };
                _blockThread.Start(false);

                // Expert mode always shows the free-mode tab; otherwise the Auf tab is chosen
                // unless the Auf or Zu tab is already shown.
                if (_expertMode)
                {
                    this.tabControl.SelectedTab = this.tabGraphFreeMode;
                    return;
                }

                if (this.tabControl.SelectedTab != this.tabGraphAuf && this.tabControl.SelectedTab != this.tabGraphZu)
                {
                    this.tabControl.SelectedTab = this.tabGraphAuf;
                }
            }
        }
        #endregion

        /// <summary>
        /// Polls every 10 ms for a published snapshot, processes it under tpdoDataLock so the
        /// receiving thread cannot replace it mid-parse, then empties it so each snapshot is
        /// handled once.
        /// </summary>
        private void _bwTPDOProcessing(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            while (!worker.CancellationPending)
            {
                lock (tpdoDataLock)
                {
                    if (_tpdo.Length != 0)
                    {
                        try { processTPDO(_tpdo); }
                        catch (Exception) { } // a garbled line spoils its own cycle only
                        _tpdo = new char[0];
                    }
                }
                Thread.Sleep(10);
            }
            // Marks the run as cancelled for the completion event, since the loop ends only on a
            // cancellation request.
            e.Cancel = true;
        }

        /// <summary>
        /// Parses one live-value snapshot into current, speed, position, temperature and distance
        /// and shows them once all five are found. The check sits at the top of the loop, so the
        /// update happens on the line after the fifth value; a snapshot ending in '\n' supplies
        /// that line as the empty string left by the split. A snapshot missing any of the five
        /// values updates nothing.
        /// </summary>
        private void processTPDO(object param)
        {
            double current = 0;
            double speed = 0;
            double position = 0;
            double dist = 0;
            double temp = 0;

            bool i = false;
            bool p = false;
            bool v = false;
            bool t = false;
            bool d = false;

            string dataBlock = new string((char[])param);
            if (gbActualValuesRaw.Visible)  //debug: Raw TPDO Mode
                displayRawValues(dataBlock);

            string[] tpdoSplit = dataBlock.Split('\n');

            foreach (var s in tpdoSplit)
            {
                if (i && p && v && t && d)
                {
                    //Fill data on form.
                    try
                    {
                        // Speed and position are shown with two decimals and the others in the
                        // default number format; the lambda captures the local values, so it shows
                        // this snapshot even if it runs later.
                        this.BeginInvoke(new MethodInvoker(() =>
                        {
                            lblActualTrigger.Visible = false;

                            tbActualCurrent.Text = current.ToString();
                            tbActualSpeed.Text = speed.ToString("0.00");
                            tbActualPos.Text = position.ToString("0.00");
                            tbActualTemp.Text = temp.ToString();
                            tbActualDist.Text = dist.ToString();
                        }));
                    }
                    catch { }//form not inited 

                    // Once the form update is queued, the remaining lines of the snapshot are
                    // ignored.
                    return;
                }

                // Unlike the other values, a malformed current line is skipped without throwing,
                // and it is tested separately from the chain below.
                if (s.Contains(":IEnd-mA,")) // current
                {
                    string[] tpdo_work = s.Split(',');
                    if (tpdo_work.Length == 2)
                    {
                        // Invariant culture means values use a decimal point, so "12.5" parses the
                        // same whatever the system locale.
                        current = double.Parse(tpdo_work[1], System.Globalization.CultureInfo.InvariantCulture);
                        i = true; // Value given
                    }
                }

                if (s.Contains(":Pos-ist,")) // position
                {
                    string[] tpdo_work = s.Split(',');
                    // A malformed line throws and ends this snapshot; the worker's catch swallows
                    // the exception.
                    if (tpdo_work.Length != 2)
                        throw new Exception("Pos Daten Format ist falsch: " + s);

                    // _startpos wins over _startpos_syririx when both are set, because it is
                    // assigned last; if neither is set, _startpos_tpdo keeps its earlier value.
                    if (_startpos_syririx != 0)
                        _startpos_tpdo = _startpos_syririx;
                    if (_startpos != 0)
                        _startpos_tpdo = _startpos;

                    // The first position reading of a session also fixes the time base if no
                    // offline file has set one.
                    if (this._startLogTimestamp == DateTime.MinValue)
                    {
                        _startLogTimestamp = DateTime.Now;
                        this._crosshair_time_ena = true;
                    }

                    if (_startpos_tpdo != 0)
                    {
                        // Position is the distance from the start position, so a raw 1250.5 with a
                        // start of 1000 gives 250.5; a raw value below the start also gives a
                        // positive result.
                        position = Math.Abs(double.Parse(tpdo_work[1], System.Globalization.CultureInfo.InvariantCulture) - _startpos_tpdo);
                        p = true;
                    }
                    else
                    {
                        try
                        {
                            // Without a start position, p stays false and the trigger label is
                            // shown, so this snapshot never reaches the display.
                            this.BeginInvoke(new MethodInvoker(() =>
                            {
                                lblActualTrigger.Visible = true;
                            }));
                        }
                        catch { }
                    }
                }
                else if (s.Contains(":V-ist,")) // speed
                {
                    string[] tpdo_work = s.Split(',');
                    if (tpdo_work.Length != 2)
                        throw new Exception("V-ist Daten Format ist falsch: " + s);

                    speed = double.Parse(tpdo_work[1], System.Globalization.CultureInfo.InvariantCulture);
                    v = true; // Value given
                }
                else if (s.Contains(":T-ist,")) // reading temperature
                {
                    string[] tpdo_work = s.Split(',');
                    if (tpdo_work.Length != 2)
                        throw new Exception("T-ist Daten Format ist falsch: " + s);

                    temp = double.Parse(tpdo_work[1], System.Globalization.CultureInfo.InvariantCulture);
                    t = true; // Value given
                }
                else if (s.Contains(":D-ist,")) // reading distance
                {
                    string[] tpdo_work = s.Split(',');
                    if (tpdo_work.Length != 2)
                        throw new Exception("D-ist Daten Format ist falsch: " + s);

                    dist = double.Parse(tpdo_work[1], System.Globalization.CultureInfo.InvariantCulture);
                    d = true; // Value given
                }
            }
        }
    }
}
