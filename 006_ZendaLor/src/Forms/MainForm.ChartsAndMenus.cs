/*
 * Sets up and fills the form's charts and handles its menus. The initGraph methods replace each
 * chart's area with a fresh zoomable one, and most of them also drop its annotations. The
 * draw2DPlot methods take two series from the htSeries tables and put them on the primary and
 * secondary Y axes. The draw2DAnnot methods add tagged callouts, anchored at series points by
 * sample index, or remove them by that tag. Because initGraph clears annotations, callouts have to
 * be added again after every plot redraw. The rest of the code covers language captions, picking
 * and connecting a device from a dropdown, the logger watchdog mode around the stopwatch dialog,
 * and buttons that push fixed strings into _dataLogger_DataReceived.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ZendaLor.DataEntities;
using ZendaLor.Managers;

namespace ZendaLor.Forms
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Shows or hides the state-machine callouts of one motor on the free-mode chart. Each
		/// callout is tagged with the motor name plus "_Tooltip", so disabling removes only that
		/// motor's callouts and leaves the other motor's in place. idx_y2 is not read.
		/// </summary>
		private void draw2DAnnotFree(MotorNummer motor, int idx_x, int idx_y1, int idx_y2, AnnotEntryType annot_type)
		{
			if (htSeriesFree == null)
				return;

			// htSeriesFree maps a grid cell (idx_x, idx_y1) to a sorted list holding one series
			// per motor. The callouts are anchored on the points of that motor's series.
			Series seriesRect = ((SortedList<MotorNummer, Series>)htSeriesFree[new System.Drawing.Point(idx_x, idx_y1)])[motor];
			string sTag_Tooltip = motor.ToString() + "_Tooltip";

			if (annot_type == AnnotEntryType.Disabled)
			{
				if (chartFreeMode.Annotations.Count > 0)
				{
					// Walks backwards so that RemoveAt does not shift entries that have not been
					// checked yet.
					for (int i = chartFreeMode.Annotations.Count - 1; i >= 0; --i)
						if (chartFreeMode.Annotations[i].Tag.Equals(sTag_Tooltip))
							chartFreeMode.Annotations.RemoveAt(i);
				}
				return;
			}

			int iter = 0;

			// Each entry key is a sample index into the series, and each value is a
			// List<AnnotEntry>. One callout is built per index, holding every selected entry for
			// that sample.
			foreach (DictionaryEntry entry in slistStateMachineFree[motor])
			{
				iter++;

				CalloutAnnotation annot = new CalloutAnnotation();
				annot.Tag = sTag_Tooltip;

				IEnumerable<string> msg = null;

				// SM_DalraVel and SM_Motor keep only entries of that type, while BothSMs keeps
				// every entry at the index.
				if (annot_type == AnnotEntryType.SM_DalraVel)
				{
					msg = (entry.Value as List<AnnotEntry>).Where(x => x.Type == AnnotEntryType.SM_DalraVel).Select(x => x.Data);
				}
				else if (annot_type == AnnotEntryType.SM_Motor)
				{
					msg = (entry.Value as List<AnnotEntry>).Where(x => x.Type == AnnotEntryType.SM_Motor).Select(x => x.Data);
				}
				else if (annot_type == AnnotEntryType.BothSMs)
				{
					msg = (entry.Value as List<AnnotEntry>).Select(x => x.Data);
				}

				if (msg.Count() != 0)//no matching entries, no tooltip
				{
					// The selected data strings are stacked, one per line, in the callout text.
					annot.Text = String.Join(Environment.NewLine, msg);

					// A motor other than Motor1 or Motor2 keeps the callout's default back color.
					if (motor == MotorNummer.Motor1)
						annot.BackColor = _settingsForm.Settings.M1AnnotColor;
					else if(motor == MotorNummer.Motor2)
						annot.BackColor = _settingsForm.Settings.M2AnnotColor;

					annot.AxisX = chartFreeMode.ChartAreas[0].AxisX;
					annot.AxisY = chartFreeMode.ChartAreas[0].AxisY;

					if (seriesRect.Points.Count > 0)
					{
						// An index past the end of the series is clamped to the last point. For
						// example, with 10 points and key 15 the anchor is point 9. If the series
						// is empty, no anchor is set at all.
						if (seriesRect.Points.Count - 1 < (int)entry.Key)
						{
							annot.AnchorX = seriesRect.Points[seriesRect.Points.Count - 1].XValue;
							annot.AnchorY = seriesRect.Points[seriesRect.Points.Count - 1].YValues[0];
						}	
						else
						{
							annot.AnchorX = seriesRect.Points[(int)entry.Key].XValue;
							annot.AnchorY = seriesRect.Points[(int)entry.Key].YValues[0];
						}
							
					}

					chartFreeMode.Annotations.Add(annot);
				}
			}
			
			// Passes a synthetic Enter key to tbTTfilter_KeyDown, so the newly added callouts go
			// through the same step as when the user presses Enter in that box.
			tbTTfilter_KeyDown(null, new KeyEventArgs(Keys.Enter));
		}
		/// <summary>
		/// Rebuilds the LF_DM chart with the series at idx_y1 on the primary Y axis and the one at
		/// idx_y2 on the secondary axis. Each series is added only if it has points, and each axis
		/// title comes from that series' SeriesTagContainer.AxisName.
		/// </summary>
		private void draw2DPlotLF_DM(int idx_y1, int idx_y2)
		{
			chartLF_DM.Series.Clear();
			// initGraphLF_DM also clears all annotations, so LRState callouts must be redrawn
			// after this call.
			initGraphLF_DM();

			var seriesY1 = (Series)htSeriesLF_DM[idx_y1];
			var seriesY2 = (Series)htSeriesLF_DM[idx_y2];

			if (seriesY1.Points.Count != 0)
			{
				seriesY1.YAxisType = AxisType.Primary;
				chartLF_DM.ChartAreas[0].AxisY.Title = ((SeriesTagContainer) seriesY1.Tag).AxisName;
				chartLF_DM.Series.Add(seriesY1);
			}

			// When both indices give the same series, it is shown only once, on the primary axis.
			// The second series can still appear on the secondary axis even when the first one is
			// empty.
			if (seriesY1.Name != seriesY2.Name && seriesY2.Points.Count != 0)
			{
				seriesY2.YAxisType = AxisType.Secondary;
				chartLF_DM.ChartAreas[0].AxisY2.Title = ((SeriesTagContainer)seriesY2.Tag).AxisName;
				chartLF_DM.Series.Add(seriesY2);
			}
		}
		/// <summary>
		/// Adds or removes the "LRState" callouts on the LF_DM chart. Each entry of
		/// htStateMachineLF_DM is a sample index mapped to its text, and the callout is anchored on
		/// the series at idx_y1. idx_y2 is not read.
		/// </summary>
		private void draw2DAnnotLF_DM(int idx_y1, int idx_y2, bool enable)
		{
			if (htSeriesLF_DM == null)
				return;

			Series seriesRect = (Series)htSeriesLF_DM[idx_y1];

			if (enable == false)
			{
				if (chartLF_DM.Annotations.Count > 0)
				{
					for (int i = chartLF_DM.Annotations.Count - 1; i >= 0; --i)
						if (chartLF_DM.Annotations[i].Tag.Equals("LRState"))
							chartLF_DM.Annotations.RemoveAt(i);
				}

			}
			else
			{
				foreach (DictionaryEntry entry in htStateMachineLF_DM)
				{
					CalloutAnnotation annot = new CalloutAnnotation();
					annot.Tag = "LRState";
					annot.Text = entry.Value.ToString();
					annot.AxisX = chartLF_DM.ChartAreas[0].AxisX;
					annot.AxisY = chartLF_DM.ChartAreas[0].AxisY;

					if (seriesRect.Points.Count > 0)
					{
						// Keys beyond the last point are clamped to the last point. With an empty
						// series the callout is still added, but without an anchor.
						if (seriesRect.Points.Count - 1 < (int)entry.Key)
						{
							annot.AnchorX = seriesRect.Points[seriesRect.Points.Count - 1].XValue;
							annot.AnchorY = seriesRect.Points[seriesRect.Points.Count - 1].YValues[0];
						}	
						else
						{
							annot.AnchorX = seriesRect.Points[(int)entry.Key].XValue;
							annot.AnchorY = seriesRect.Points[(int)entry.Key].YValues[0];
						}
							
					}
					chartLF_DM.Annotations.Add(annot);
				}
			}
		}
		/// <summary>
		/// Does the same as draw2DPlotLF_DM, but for the LF_EP chart and htSeriesLF_EP. The call to
		/// initGraphLF_EP likewise drops every LRState and LRMon callout.
		/// </summary>
		private void draw2DPlotLF_EP(int idx_y1, int idx_y2)
		{
			chartLF_EP.Series.Clear();
			initGraphLF_EP();
			
			Series seriesY1 = (Series)htSeriesLF_EP[idx_y1];
			Series seriesY2 = (Series)htSeriesLF_EP[idx_y2];

			if (seriesY1.Points.Count != 0)
			{
				seriesY1.YAxisType = AxisType.Primary;
				chartLF_EP.ChartAreas[0].AxisY.Title = ((SeriesTagContainer)seriesY1.Tag).AxisName;
				chartLF_EP.Series.Add(seriesY1);
			}

				
			if (seriesY1.Name != seriesY2.Name && seriesY2.Points.Count != 0)
			{
				seriesY2.YAxisType = AxisType.Secondary;
				chartLF_EP.ChartAreas[0].AxisY2.Title = ((SeriesTagContainer)seriesY2.Tag).AxisName;
				chartLF_EP.Series.Add(seriesY2);	
			}

		}
		/// <summary>
		/// Adds or removes the "LRState" callouts on the LF_EP chart from htStateMachineLF_EP,
		/// anchored and clamped the same way as on the LF_DM chart.
		/// </summary>
		private void draw2DAnnotLF_EP(int idx_y1, int idx_y2, bool enable)
		{
			if (htSeriesLF_EP == null)
				return;

			Series seriesRect = (Series)htSeriesLF_EP[idx_y1];

			if (enable == false)
			{
				if (chartLF_EP.Annotations.Count > 0)
				{
					for (int i = chartLF_EP.Annotations.Count - 1; i >= 0; --i)
						if (chartLF_EP.Annotations[i].Tag.Equals("LRState"))
							chartLF_EP.Annotations.RemoveAt(i);
				}

			}
			else
			{
				foreach (DictionaryEntry entry in htStateMachineLF_EP)
				{
					CalloutAnnotation annot = new CalloutAnnotation();
					annot.Tag = "LRState";
					annot.Text = entry.Value.ToString();
					annot.AxisX = chartLF_EP.ChartAreas[0].AxisX;
					annot.AxisY = chartLF_EP.ChartAreas[0].AxisY;
						
					if (seriesRect.Points.Count > 0)
					{
						if (seriesRect.Points.Count - 1 < (int)entry.Key)
						{
							annot.AnchorX = seriesRect.Points[seriesRect.Points.Count - 1].XValue;
							annot.AnchorY = seriesRect.Points[seriesRect.Points.Count - 1].YValues[0];
						}	
						else
						{
							annot.AnchorX = seriesRect.Points[(int)entry.Key].XValue;
							annot.AnchorY = seriesRect.Points[(int)entry.Key].YValues[0];
						}
							
					}
					chartLF_EP.Annotations.Add(annot);
				}
			}
		}
		/// <summary>
		/// Adds or removes the Aqua "LRMon" callouts from htLRMonLF_EP on the same LF_EP chart.
		/// Their tag differs from "LRState", so each kind of callout can be toggled without
		/// touching the other.
		/// </summary>
		private void draw2DAnnot_LRM_LF_EP(int idx_y1, int idx_y2, bool enable)
		{
			if (htSeriesLF_EP == null)
				return;
			
			Series seriesRect = (Series)htSeriesLF_EP[idx_y1];

			if (enable == false)
			{
				if (chartLF_EP.Annotations.Count > 0)
				{
					for (int i = chartLF_EP.Annotations.Count - 1; i >= 0; --i)
						if (chartLF_EP.Annotations[i].Tag.Equals("LRMon"))
							chartLF_EP.Annotations.RemoveAt(i);
				}

			}
			else
			{
				foreach (DictionaryEntry entry in htLRMonLF_EP)
				{
					CalloutAnnotation annot = new CalloutAnnotation();
					annot.Tag = "LRMon";
					annot.Text = entry.Value.ToString();
					annot.BackColor = Color.Aqua;					
					annot.AxisX = chartLF_EP.ChartAreas[0].AxisX;
					annot.AxisY = chartLF_EP.ChartAreas[0].AxisY;
					
					if (seriesRect.Points.Count != 0)
					{
						if (seriesRect.Points.Count - 1 < (int)entry.Key)
						{
							annot.AnchorX = seriesRect.Points[seriesRect.Points.Count - 1].XValue;
							annot.AnchorY = seriesRect.Points[seriesRect.Points.Count - 1].YValues[0];
						}
						else
						{
							annot.AnchorX = seriesRect.Points[(int)entry.Key].XValue;
							annot.AnchorY = seriesRect.Points[(int)entry.Key].YValues[0];
						}
					}
					chartLF_EP.Annotations.Add(annot);
				}
			}
		}
		/// <summary>
		/// Replaces the chart area of chartAuf. AxisY2 is set to Auto, so it appears only when a
		/// series is assigned to it, and it does not have to start at zero. The X cursor allows
		/// mouse-drag selection in steps of 1.
		/// </summary>
		private void initGraphAuf()
		{
			var area = new ChartArea("Auf");
			area.AxisX.Minimum = 0;
			area.AxisX.ScaleView.Zoomable = true;
			area.AxisX.MajorGrid.LineColor = Color.LightGray;

			area.AxisY.MajorGrid.LineColor = Color.LightPink;

			area.AxisY2.MajorGrid.Enabled = true;
			area.AxisY2.MajorGrid.LineColor = Color.LightGreen;
			area.AxisY2.Enabled = AxisEnabled.Auto;
			area.AxisY2.IsStartedFromZero = false;

			area.CursorX.IsUserSelectionEnabled = true;
			area.CursorX.Interval = 1;
			area.CursorY.IsUserSelectionEnabled = true;

			// Removes the old annotations together with the old area, so callouts anchored to the
			// old axes are not left behind.
			chartAuf.Annotations.Clear();
			chartAuf.ChartAreas.Clear();
			chartAuf.ChartAreas.Add(area);
		}
		/// <summary>
		/// Sets up the Zu chart in the same way as initGraphAuf.
		/// </summary>
		private void initGraphZu()
		{
			var area = new ChartArea("Zu");
			area.AxisX.Minimum = 0;
			area.AxisX.ScaleView.Zoomable = true;
			area.AxisX.MajorGrid.LineColor = Color.LightGray;
			
			area.AxisY.MajorGrid.LineColor = Color.LightPink;

			area.AxisY2.MajorGrid.Enabled = true;
			area.AxisY2.MajorGrid.LineColor = Color.LightGreen;
			area.AxisY2.Enabled = AxisEnabled.Auto;
			area.AxisY2.IsStartedFromZero = false;
			area.CursorX.IsUserSelectionEnabled = true;
			area.CursorX.Interval = 1;
			area.CursorY.IsUserSelectionEnabled = true;

			chartZu.Annotations.Clear();
			chartZu.ChartAreas.Clear();
			chartZu.ChartAreas.Add(area);
		}
		/// <summary>
		/// Sets up the LF_EP area. It adds an X axis title and fixes the X label interval at 1
		/// sample.
		/// </summary>
		private void initGraphLF_EP()
		{
			var area = new ChartArea("LF_EP");
			area.AxisX.Title = "Zeit, x25ms";
			area.AxisX.Minimum = 0;
			area.AxisX.ScaleView.Zoomable = true;
			area.AxisX.MajorGrid.LineColor = Color.LightGray;
			area.AxisX.Interval = 1;

			area.AxisY.MajorGrid.LineColor = Color.LightPink;
			
			area.AxisY2.MajorGrid.Enabled = true;
			area.AxisY2.MajorGrid.LineColor = Color.LightGreen;
			area.AxisY2.Enabled = AxisEnabled.Auto;
			area.AxisY2.IsStartedFromZero = false;
			
			area.CursorX.IsUserSelectionEnabled = true;
			area.CursorX.Interval = 1;
			area.CursorY.IsUserSelectionEnabled = true;

			chartLF_EP.Annotations.Clear();
			chartLF_EP.ChartAreas.Clear();
			chartLF_EP.ChartAreas.Add(area);
		}
		/// <summary>
		/// Sets up the LF_DM area with the same settings as initGraphLF_EP.
		/// </summary>
		private void initGraphLF_DM()
		{
			var area = new ChartArea("LF_DM");
			area.AxisX.Title = "Zeit, x25ms";
			area.AxisX.Minimum = 0;
			area.AxisX.ScaleView.Zoomable = true;
			area.AxisX.MajorGrid.LineColor = Color.LightGray;
			area.AxisX.Interval = 1;

			area.AxisY.MajorGrid.LineColor = Color.LightPink;

			area.AxisY2.MajorGrid.Enabled = true;
			area.AxisY2.MajorGrid.LineColor = Color.LightGreen;
			area.AxisY2.Enabled = AxisEnabled.Auto;
			area.AxisY2.IsStartedFromZero = false;

			area.CursorX.IsUserSelectionEnabled = true;
			area.CursorX.Interval = 1;
			area.CursorY.IsUserSelectionEnabled = true;

			chartLF_DM.Annotations.Clear();
			chartLF_DM.ChartAreas.Clear();
			chartLF_DM.ChartAreas.Add(area);
		}
		/// <summary>
		/// Sets up the AufZu area with the same settings as initGraphLF_EP.
		/// </summary>
		private void initGraphAufZu()
		{
			var area = new ChartArea("AufZu");
			area.AxisX.Title = "Zeit, x25ms";
			area.AxisX.Minimum = 0;
			area.AxisX.ScaleView.Zoomable = true;
			area.AxisX.MajorGrid.LineColor = Color.LightGray;
			area.AxisX.Interval = 1;

			area.AxisY.MajorGrid.LineColor = Color.LightPink;

			area.AxisY2.MajorGrid.Enabled = true;
			area.AxisY2.MajorGrid.LineColor = Color.LightGreen;
			area.AxisY2.Enabled = AxisEnabled.Auto;
			area.AxisY2.IsStartedFromZero = false;
			
			area.CursorX.IsUserSelectionEnabled = true;
			area.CursorX.Interval = 1;
			area.CursorY.IsUserSelectionEnabled = true;

			chartAufZu.Annotations.Clear();
			chartAufZu.ChartAreas.Clear();
			chartAufZu.ChartAreas.Add(area);
		}
		/// <summary>
		/// Sets up the Free area. Unlike the other charts, it sets no X minimum, and its primary Y
		/// axis does not have to start at zero.
		/// </summary>
		private void initGraphFree()
		{
			var area = new ChartArea("Free");
			area.AxisX.Title = "Zeit, x25ms";
			area.AxisX.ScaleView.Zoomable = true;
			area.AxisX.MajorGrid.LineColor = Color.LightGray;
			area.AxisX.Interval = 1;

			area.AxisY.MajorGrid.LineColor = Color.LightPink;
			area.AxisY.IsStartedFromZero = false;

			area.AxisY2.MajorGrid.Enabled = true;
			area.AxisY2.MajorGrid.LineColor = Color.LightGreen;
			area.AxisY2.Enabled = AxisEnabled.Auto;
			area.AxisY2.IsStartedFromZero = false;
			
			area.CursorX.IsUserSelectionEnabled = true;
			area.CursorX.Interval = 1;
			area.CursorY.IsUserSelectionEnabled = true;


			chartFreeMode.Annotations.Clear();
			chartFreeMode.ChartAreas.Clear();
			chartFreeMode.ChartAreas.Add(area);
		}
		/// <summary>
		/// Sets up the temperature chart with no secondary axis. Its existing annotations are left
		/// untouched, because only the area is replaced.
		/// </summary>
		private void initGraphTemperature()
		{
			var area = new ChartArea("Temperature");
			area.AxisX.Title = "Zeit, [s]";
			area.AxisX.ScaleView.Zoomable = true;
			area.AxisX.MajorGrid.LineColor = Color.LightGray;
			area.AxisX.Minimum = 0;

			area.AxisY.Title = "Temperatur, °C";
			area.AxisY.MajorGrid.LineColor = Color.LightPink;
			area.AxisY.IsStartedFromZero = false;

			area.CursorX.IsUserSelectionEnabled = true;
			area.CursorX.Interval = 1;
			area.CursorY.IsUserSelectionEnabled = true;

			chartTemperature.ChartAreas.Clear();
			chartTemperature.ChartAreas.Add(area);
		}
		/// <summary>
		/// Marshals the caption reset onto the UI thread with Invoke, so it can be called from
		/// worker threads. Any exception, for example from a form whose handle is not created or is
		/// already disposed, is swallowed.
		/// </summary>
		private void resetFormCaption()
		{
			try
			{
				Invoke(new MethodInvoker(() =>
				{
					Text = _translation.sCaption + " " + Constants.Version;
				}));
			}
			catch { }
		}
		/// <summary>
		/// Sets control texts directly, so it has to run on the UI thread, unlike resetFormCaption.
		/// </summary>
		private void updateLangLayout()
		{
			Text = _translation.sCaption + " " + Constants.Version;
			tsmiLanguages.Text = _translation.sLanguage;
			menuEnglish.Text = _translation.sEnglish;
			menuGerman.Text = _translation.sGerman;

			chkEnableLogging.Text = _translation.sEnableLogfiles;
			tsmiExploreLogFiles.Text = _translation.sFileManager;
			tsmiStartTimeMeasurement.Text = _translation.sStartTimeMeas;

			tabStatus.Text = _translation.sStatus;
			tabGraphAuf.Text = _translation.sChartOpen;
			tabGraphZu.Text = _translation.sChartClose;
			tabGraphTemperature.Text = _translation.sChartTemperature;

			
			gbActualValues.Text = _translation.sActualValues;
			
			gbDataLoggerTemperature.Text = _translation.sTemperature;
			
			lblActualTrigger.Text = _translation.sWaitForOpenrun;
			lblStatusCurrent.Text = _translation.sCurrent;
			lblStatusSpeed.Text = _translation.sSpeed;
			lblStatusPosition.Text = _translation.sPosition;
			lblStatusTorqueIs.Text = _translation.sTorqueIs;
			lblStatusTemperature.Text = _translation.sTemperature;
			lblStatusVoltage.Text = _translation.sVoltage;
			lblStatusQuality.Text = _translation.sQuality;
			lblStatusCycles.Text = _translation.sCycles;
		}
		/// <summary>
		/// Scales rpm by 171.6880385186822 / 900. For example, 900 rpm gives about 171.69 mm/s, and
		/// with abs set, -900 rpm also gives about 171.69.
		/// </summary>
		private double RPMtoLinearSpeed(double rpm, bool abs = false)
		{
			if (abs)
				return Math.Abs(rpm * 171.6880385186822 / 900D); //mm/s
			else
				return rpm * 171.6880385186822 / 900D; //mm/s
		}
		/// <summary>
		/// Divides by 5400, six times the speed divisor. For example, 5400 gives about 171.69 mm.
		/// </summary>
		private double RPtoLinearPosition(double rp)
		{
			return rp * 171.6880385186822 / 5400D; //mm
		}
		/// <summary>
		/// Logging on sets the watchdog to Alarm, and logging off sets it to StopLogger. The same
		/// mapping is used again after the stopwatch dialog closes.
		/// </summary>
		private void chkEnableLogging_CheckedChanged(object sender, EventArgs e)
		{
			if (chkEnableLogging.Checked)
				_dataLogger.WDMode = WatchDogMode.Alarm;
			else
				_dataLogger.WDMode = WatchDogMode.StopLogger;
		}
		/// <summary>
		/// Reads freeblock.txt from the working directory as ASCII into _block. It then starts
		/// Process_Free_Block with the argument true on a background thread, which does not keep
		/// the process alive on exit.
		/// </summary>
		private void btnFreeBlockTest_Click(object sender, EventArgs e)
		{
			byte[] data = File.ReadAllBytes("freeblock.txt");
			_block = Encoding.ASCII.GetChars(data);

			_blockThread = new Thread(Process_Free_Block);
			_blockThread.IsBackground = true;
			_blockThread.Start(true);
		}
		
		/// <summary>
		/// Appends a fixed line until the builder holds more than 4021504 characters. It then cuts
		/// the front so exactly 4021504 characters remain, and stops.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			StringBuilder queue = new StringBuilder();
			Stopwatch sw = new System.Diagnostics.Stopwatch();

			sw.Start();
			while (true)
			{
				queue.Append("aasdfasdf\n");
				if(queue.Length > 4021504)
				{
					sw.Restart();
					queue.Remove(0, queue.Length - 4021504);
					break; // one trim of the full queue ends the test
				}
			}
		}
		/// <summary>
		/// F11 opens the stopwatch only while its menu item is enabled. The watchdog is disabled
		/// during the modal dialog, then restored from the logging checkbox.
		/// </summary>
		private void MainForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (tsmiStartTimeMeasurement.Enabled && e.KeyCode == Keys.F11)
			{
				_dataLogger.WDMode = WatchDogMode.Disabled;
				_stopwatchForm.ShowDialog(this);

				if (chkEnableLogging.Checked)
					_dataLogger.WDMode = WatchDogMode.Alarm;
				else
					_dataLogger.WDMode = WatchDogMode.StopLogger;
			}
		}

		/// <summary>
		/// Each of these four buttons feeds a fixed string into _dataLogger_DataReceived with a
		/// null sender, as if it had been received.
		/// </summary>
		private void btnR_AUF0_Click(object sender, EventArgs e)
		{
			_dataLogger_DataReceived(null, "R_AUF0");
		}

		private void btnR_AUF1_Click(object sender, EventArgs e)
		{
			_dataLogger_DataReceived(null, "R_AUF1");
		}

		private void btnR_ZU0_Click(object sender, EventArgs e)
		{
			_dataLogger_DataReceived(null, "R_ZU0");
		}

		private void btnR_ZU1_Click(object sender, EventArgs e)
		{
			_dataLogger_DataReceived(null, "R_ZU1");
		}

		/// <summary>
		/// Feeds "a" into _dataLogger_DataReceived about every 33 ms and never returns, so it can
		/// only run on a thread of its own.
		/// </summary>
		private void updateTimer()
		{
			while (true)
			{
				_dataLogger_DataReceived(null, "a");
				Thread.Sleep(33);	
			}
		}

		private void menuExploreLogFiles_Click(object sender, EventArgs e)
		{
															
		}

		/// <summary>
		/// Passes the file paths chosen in the file explorer to loadOfflineDataFilesOntoPlot.
		/// </summary>
		private void Filemanager_DatafileInvoked(object sender, string[] e)
		{
			loadOfflineDataFilesOntoPlot(e);
		}

		/// <summary>
		/// Does the same as the F11 path in MainForm_KeyDown, but without the enabled check.
		/// </summary>
		private void menuStartTimeMeasurement_Click(object sender, EventArgs e)
		{
			_dataLogger.WDMode = WatchDogMode.Disabled;
			_stopwatchForm.ShowDialog(this);

			if (chkEnableLogging.Checked)
				_dataLogger.WDMode = WatchDogMode.Alarm;
			else
				_dataLogger.WDMode = WatchDogMode.StopLogger;
		}

		private void d2XXmanager1_Load(object sender, EventArgs e)
		{

		}

		private void tsmiDalraVel_DropDownOpening(object sender, EventArgs e)
		{
		}

		private void tsmiDalraVel_DropDownOpened(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Rebuilds the device list every time the dropdown opens. Targets with an empty serial
		/// number are skipped. The target whose serial matches ConnectedSN is shown checked.
		/// </summary>
		private void tsmiConnect_DropDownOpening(object sender, EventArgs e)
		{
			tsmiConnect.DropDownItems.Clear();

			if (_ftdiHandler.GetTargets(out List<FTDI_Handler.TargetInfo> targetList))
				foreach (var target in targetList)
				{
					if (target.SN != String.Empty)
					{
						// The serial number is put in the last parentheses of the item text,
						// because tsmiConnect_DropDownItemClicked reads it back from there.
						tsmiConnect.DropDownItems.Add(target.ID + " - " + target.Description + " (" + target.SN + ")");
						if (target.SN == _ftdiHandler.ConnectedSN)
							(tsmiConnect.DropDownItems[tsmiConnect.DropDownItems.Count - 1] as ToolStripMenuItem).Checked = true;
					}
				}
		}

		/// <summary>
		/// Clicking the checked item while a target is connected does nothing. Any other click
		/// disconnects both the logger and the handler before connecting the chosen serial.
		/// </summary>
		private void tsmiConnect_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if ((e.ClickedItem as ToolStripMenuItem).Checked && _ftdiHandler.IsTargetConnected)
				return;

			((D2XXmanagerV2)_dataLogger).Disconnect();
			_ftdiHandler.Disconnect();

			string item = e.ClickedItem.ToString();
			// Takes the text between the last '(' and the last ')'. For example, "0 - Dev (AB12)"
			// gives "AB12".
			string serialno = item.Substring(item.LastIndexOf('(') + 1, item.LastIndexOf(')') - item.LastIndexOf('(') - 1);

			// Only on success are the port icon set to on and the logger reconnected. On failure
			// both stay disconnected, and the icon is left as it was.
			if (_ftdiHandler.Connect(serialno))
			{
				tsmiDalraVel.Image = Properties.Resources.port_on;
				((D2XXmanagerV2)_dataLogger).Connect();
			}	
		}

		/// <summary>
		/// The warning appears when the dropdown holds no items, meaning the last listing found no
		/// target with a serial number.
		/// </summary>
		private void tsmiConnect_Click(object sender, EventArgs e)
		{
			if (!tsmiConnect.HasDropDownItems)
				MessageBox.Show(_translation.mD2xxDalraVelNotAttached, "ZendaLor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Disconnects the logger before the handler, the same order used before a reconnect, and
		/// then shows the port-off icon.
		/// </summary>
		private void tsmiDisconnect_Click(object sender, EventArgs e)
		{
			((D2XXmanagerV2)_dataLogger).Disconnect();
			_ftdiHandler.Disconnect();
			tsmiDalraVel.Image = Properties.Resources.port_off;
		}

		/// <summary>
		/// After the modal settings dialog closes, passes StopWatchBgColor to the stopwatch form
		/// through SetFontColor.
		/// </summary>
		private void tsmiSettings_Click(object sender, EventArgs e)
		{
			_settingsForm.ShowDialog(this);
			_stopwatchForm.SetFontColor(_settingsForm.Settings.StopWatchBgColor);
		}
	
		/// <summary>
		/// Opens a new, non-modal explorer on every click, rooted at DatalogsOutputDir. Files
		/// invoked in it are loaded onto the plot through Filemanager_DatafileInvoked.
		/// </summary>
		private void localToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_fileExplorer = new FileExplorerForm(_settingsForm.Settings.DatalogsOutputDir, true);
			_fileExplorer.DatafileInvoked += Filemanager_DatafileInvoked;
			_fileExplorer.Show();
		}
	}
}
