/*
 * Runs a motor data logger, picked by communication mode, and an optional temperature sensor
 * logger, and shows their progress in one window. The constructor picks the logger type, removes
 * tabs to suit expert and temperature modes, fills the chart axis selectors, builds the charts and
 * subscribes to both loggers' events. A motor run passes through Starting, where buffers and
 * charts are reset and the TPDO worker starts, and Started, where the temperature logger starts.
 * It ends in Stopped, which cancels the worker, stops the temperature logger and decides by caller
 * and mode whether the motor text buffer is processed, handed to a thread or reported as
 * discarded. Handlers that touch controls marshal through Invoke, because logger events can be
 * raised from other threads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using FTDI_Handler;
using ZendaLor.Managers;
using ZendaLor.DataEntities;

namespace ZendaLor.Forms
{
    public partial class MainForm : Form
    {
        private SettingsForm _settingsForm;
        private Thread _blockThread;
        private Thread _temperatureThread;
        /// <summary>
        /// Temperature lines collected since the last TemperatureLogger_Starting, each stamped with
        /// UTC time in TemperatureLogger_DataReceived.
        /// </summary>
        private StringBuilder _sbreadts = new StringBuilder();
        /// <summary>
        /// Motor logger text for the current run; its length decides whether the watchdog and stop
        /// handlers have anything to save, and it is cleared with _sbreadoffset at each Starting.
        /// </summary>
        private StringBuilder _sbread = new StringBuilder();
        private StringBuilder _sbtpdo = new StringBuilder();
        /// <summary>
        /// Created in the constructor with cancellation enabled and started on each Starting unless
        /// it is already running; CancelAsync only sets a flag, so the DoWork handler has to check
        /// it for Stopped to end the work.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _bwTPDOProcess;
        private char[] _blockts;
        private char[] _tpdo = new char[0];
        private int _sbreadoffset;
        /// <summary>
        /// Snapshot of _sbread taken in expert-mode Stopped so that Process_Free_Block can work on
        /// its own copy while _sbread is cleared for the next run.
        /// </summary>
        private char[] _block;
        private TimeMeasureMode _timeMeasureMode;
        private SortedList<string, string> _actualValuesTemperature = new SortedList<string, string>();
        private FileExplorerForm _fileExplorer;
        private FTDI_Handler.FTDIHandler _ftdiHandler;
        private IDataLogger _dataLogger;
        private int filenum;
        private DateTime _startTemperLoggerTime;
        /// <summary>
        /// Reset to DateTime.MinValue on each Starting, which serves as the value for a run whose
        /// start has not been recorded yet.
        /// </summary>
        private DateTime _startLogTimestamp;
        /// <summary>
        /// Assigned only at the end of the constructor, so it stays null if the settings file
        /// cannot be read.
        /// </summary>
        private string _cmdlogfile;
        private ComMode _comMode;
        private bool _expertMode;
        private bool _tmode;
        private Stopwatch _swTimeMeasurement = new Stopwatch();
        private StopWatchForm _stopwatchForm = new StopWatchForm();
        private Translation _translation = new Translation();
        /// <summary>
        /// Start positions that Stopped sets back to zero after every run.
        /// </summary>
        private double _startpos = 0.0;
        private double _startpos_tpdo = 0.0;
        private double _startpos_syririx = 0.0;
        private double _endpos_syririx = 0.0;
        private double _deltapos_syririx = 0.0;
        
        private Hashtable htSeriesLF_DM;
        private Hashtable htSeriesAufZu;
        private Hashtable htSeriesFree;
        private Hashtable htSeriesAuf;
        private Hashtable htSeriesZu;
        private Hashtable htSeriesLF_EP;
        private Hashtable htLRMonLF_EP;
        private Hashtable htStateMachineLF_DM;
        private Hashtable htStateMachineAufZu;
        private SortedList<MotorNummer, Hashtable> slistStateMachineFree;
        private Hashtable htStateMachineAuf;
        private Hashtable htStateMachineZu;
        private Hashtable htStateMachineLF_EP;
        private ToolTip tooltip = new ToolTip();
        private Point? prevPosition = null;
        private bool _crosshair_time_ena = false;
        private bool _crosshair_pos_ena = false;
        private System.ComponentModel.IContainer components;
        private TabControl tabControl;
        private TabPage tabGraphAuf;
        private Chart chartAuf;
        private Button btnBlock;
        private TabPage tabGraphZu;
        private Chart chartZu;
        private TabPage tabStatus;
        private Label label12;
        private Label label11;
        private Label label10;
        private Label label9;
        private Label label8;
        private TextBox tbActualCurrent;
        private Label lblStatusCycles;
        private Label lblStatusQuality;
        private Label lblStatusVoltage;
        private Label lblStatusTemperature;
        private Label lblStatusPosition;
        private Label lblStatusSpeed;
        private Label lblStatusCurrent;
        private TextBox tbActualCycleN;
        private TextBox tbActualQuality;
        private TextBox tbActualVoltage;
        private TextBox tbActualTemp;
        private TextBox tbActualPos;
        private TextBox tbActualSpeed;
        private Button btnTPDO;
        private Button btnLernfahrt;
        private TabPage tabGraphLF_EP;
        private Chart chartLF_EP;
        private GroupBox gbActualValues;
        private GroupBox gbPosAlgorithm;
        private RadioButton rbLFalg3;
        private RadioButton rbLFalg2;
        private RadioButton rbLFalg1;
        private Button btnAnnottest;
        private Button btnLernfahrtDM;
        private GroupBox gbActualValuesRaw;
        private TextBox tbStatus;
        private GroupBox gbVarsLF_EP;
        private TextBox tbVarsLF_EP;
        private TabPage tabGraphLF_DM;
        private Chart chartLF_DM;
        private GroupBox gbVarsLF_DM;
        private TextBox tbVarsLF_DM;
        private Label label17;
        private ComboBox cbLF_DM_Y2;
        private Label label16;
        private ComboBox cbLF_DM_Y1;
        private CheckBox chkLF_DM_SM;
        private Label label18;
        private Label lblStatusTorqueIs;
        private TextBox tbActualDist;
        private Label label20;
        private ComboBox cbLF_EP_Y2;
        private Label label21;
        private ComboBox cbLF_EP_Y1;
        private CheckBox chkLF_EP_SM;
        private CheckBox chkLF_EP_LRM;
        private TabPage tabGraphAufZu;
        private CheckBox chkAufZu_SM;
        private Label label22;
        private ComboBox cbAufZu_Y2;
        private Label label23;
        private ComboBox cbAufZu_Y1;
        private GroupBox gbVarsAufZu;
        private TextBox tbVarsAufZu;
        private Chart chartAufZu;
        private GroupBox groupBox6;
        private TextBox tbCurrAvg;
        private Label label27;
        private ComboBox cbAuf_X;
        private Label label28;
        private ComboBox cbAuf_Y2;
        private Label label29;
        private ComboBox cbAuf_Y1;
        private Label label26;
        private ComboBox cbZu_X;
        private Label label24;
        private ComboBox cbZu_Y2;
        private Label label25;
        private ComboBox cbZu_Y1;
        private Label lblActualTrigger;
        private CheckBox chkEnableLogging;
        private PictureBox pictureBox1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem tsmiLanguages;
        private ToolStripMenuItem menuGerman;
        private ToolStripMenuItem menuEnglish;
        private TabPage tabGraphFreeMode;
        private Chart chartFreeMode;
        private Label label1;
        private Label label2;
        private GroupBox groupBox1;
        private TextBox tbVarsFree;
        private CheckBox chkFree_SM;
        private ComboBox cbFree_Y2;
        private ComboBox cbFree_Y1;
        private Label label3;
        private ComboBox cbFree_X;
        private Button btnFreeBlockTest;
        private Label lblActualValuesRaw;
        private GroupBox gbDataLoggerTemperature;
        private SerialPortManager_TSensor serialPortManager_TSensor1;
        private TabPage tabGraphTemperature;
        private Chart chartTemperature;
        private GroupBox gbActualValuesRaw_Temperature;
        private Label lblActualValuesRaw_Temperature;
        private Button btnR_AUF0;
        private Button btnR_AUF1;
        private Button btnR_ZU0;
        private Button btnR_ZU1;
        private System.Windows.Forms.Timer timer1;
        private ToolStripMenuItem tsmiExploreLogFiles;
        private ToolStripMenuItem tsmiStartTimeMeasurement;
        private ToolStripMenuItem tsmiDalraVel;
        private ToolStripMenuItem tsmiConnect;
        private ToolStripMenuItem tsmiDisconnect;
        private GroupBox gbDataLoggerMotor;
        private SerialPortManager SerialPortManager;
        private ToolStripMenuItem tsmiSettings;
        private ToolStripMenuItem localToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private CheckBox chkMotor1;
        private CheckBox chkMotor2;
        private TextBox tbTTfilter;
        private GroupBox groupBox2;
        /// <summary>
        /// All parameters are optional, so a plain new MainForm() gives a non-expert,
        /// non-temperature window that talks to the device directly through D2XX.
        /// </summary>
        public MainForm(
            bool expmode = false, 
            ComMode commode = ComMode.DirectD2XX, 
            bool tmode = false, 
            string cmdlogfile = null)
        {
            _comMode = commode;
            _expertMode = expmode;
            _tmode = tmode;
            // Must come before anything below, because the mode handling moves, hides and removes
            // designer-created controls.
            InitializeComponent();
            _translation.ActiveLanguage = Language.German;
            updateLangLayout();
            _stopwatchForm.SetMode(TimeMeasureMode.Mode_Unitialised);
            // Created for every mode but only handed to a logger in DirectD2XX mode.
            _ftdiHandler = new FTDI_Handler.FTDIHandler();
            // The logger control is added in code and placed at the Location of the designer's
            // SerialPortManager, so moving that placeholder in the designer moves whichever logger
            // is shown. The D2XX and Simulation loggers widen the group box by 105 pixels and the
            // virtual COM one does not.
            switch (_comMode)
            {
                case ComMode.DirectD2XX:
                    tsmiDalraVel.Image = Properties.Resources.port_off;
                    _dataLogger = new D2XXmanagerV2(_ftdiHandler);
                    _dataLogger.Location = SerialPortManager.Location;
                    gbDataLoggerMotor.Controls.Add((D2XXmanagerV2)_dataLogger);
                    gbDataLoggerMotor.Width += 105;
                    break;
                case ComMode.VirtualCOM:
                    tsmiDalraVel.Visible = false;
                    _dataLogger = new SerialPortManager();
                    _dataLogger.Location = SerialPortManager.Location;
                    gbDataLoggerMotor.Controls.Add((SerialPortManager)_dataLogger);
                    break;
                case ComMode.Simulation:
                    tsmiDalraVel.Visible = false;
                    tsmiDalraVel.Image = Properties.Resources.port_off;
                    _dataLogger = new OfflineDataManager();
                    _dataLogger.Location = SerialPortManager.Location;
                    gbDataLoggerMotor.Controls.Add((OfflineDataManager)_dataLogger);
                    gbDataLoggerMotor.Width += 105;
                    break;
                // Any ComMode value not handled above stops construction, so a new enum member
                // needs its own case here.
                default:
                    throw new NotImplementedException();
            }
            // Expert mode drops the simple open and close tabs and shows raw values; normal mode
            // drops the four analysis tabs. The raw temperature box is shown only when expert and
            // temperature mode are both on.
            if (_expertMode)
            {
                tabControl.Controls.Remove(tabGraphAuf);
                tabControl.Controls.Remove(tabGraphZu);
                gbActualValuesRaw.Visible = true;
                if (_tmode)
                {
                    gbActualValuesRaw_Temperature.Visible = true;
                }
            }
            else
            {
                tabControl.Controls.Remove(tabGraphLF_EP);
                tabControl.Controls.Remove(tabGraphLF_DM);
                tabControl.Controls.Remove(tabGraphAufZu);
                tabControl.Controls.Remove(tabGraphFreeMode);
            }
            // Without temperature mode the sensor group box is removed and the tab control takes
            // over its space. With a box 80 pixels tall, Top moves up by 80 and Height grows by
            // 80, so the bottom edge stays where it was.
            if (!_tmode)
            {
                tabControl.Controls.Remove(tabGraphTemperature);
                this.Controls.Remove(gbDataLoggerTemperature);
                tabControl.Top -= gbDataLoggerTemperature.Height;
                tabControl.Height += gbDataLoggerTemperature.Height;
            }
            // Init runs before the handlers are attached, so events raised during Init reach no
            // handler here.
            _dataLogger.Init(Language.German);
            _dataLogger.DataLoggerStarting += _dataLogger_Starting;
            _dataLogger.DataLoggerStarted += _dataLogger_Started;
            _dataLogger.DataLoggerWDTimedout += _dataLogger_WDTimedout;
            _dataLogger.DataLoggerStopped += _dataLogger_Stopped;
            _dataLogger.DataReceived += _dataLogger_DataReceived;
            _dataLogger.StatusUpdated += _dataLogger_StatusUpdated;
            serialPortManager_TSensor1.ManualCtrl = false;
            serialPortManager_TSensor1.Init(Language.German);
            serialPortManager_TSensor1.DataLoggerStarting += TemperatureLogger_Starting;
            serialPortManager_TSensor1.DataLoggerStarted += TemperatureLogger_Started;
            serialPortManager_TSensor1.DataLoggerWDTimedout += TemperatureLogger_WDTimedout;
            serialPortManager_TSensor1.DataLoggerStopped += TemperatureLogger_Stopped;
            serialPortManager_TSensor1.DataReceived += TemperatureLogger_DataReceived;
            serialPortManager_TSensor1.StatusUpdated += TemperatureLogger_StatusUpdated;
            // The watchdog modes differ: the motor logger is set to StopLogger and the temperature
            // logger to Alarm, and both have WDTimedout and Stopped handlers attached.
            _dataLogger.WDMode = WatchDogMode.StopLogger;
            serialPortManager_TSensor1.WDMode = WatchDogMode.Alarm;
            _bwTPDOProcess = new System.ComponentModel.BackgroundWorker();
            _bwTPDOProcess.WorkerSupportsCancellation = true;
            _bwTPDOProcess.DoWork += _bwTPDOProcessing;
            // Test and learning-run buttons are hidden whatever the mode.
            btnFreeBlockTest.Visible = false;
            btnBlock.Visible = false;
            btnTPDO.Visible = false;
            btnLernfahrt.Visible = false;
            btnLernfahrtDM.Visible = false;
            btnAnnottest.Visible = false;
            chkEnableLogging.Checked = true;
            tabControl.SelectedTab = tabStatus;
            // The Stopped and Started handlers read item positions through SelectedIndex, so these
            // lists and their order are what the chart code selects by. For example, index 3 on
            // cbLF_DM_Y2 is "D-ist".
            cbLF_DM_Y1.Items.Add("Pos");
            cbLF_DM_Y1.Items.Add("Strom");
            cbLF_DM_Y1.Items.Add("V-ist");
            cbLF_DM_Y1.Items.Add("D-ist");
            cbLF_DM_Y1.Items.Add("D-soll");
            cbLF_DM_Y1.SelectedIndex = 0;
            cbLF_DM_Y2.Items.Add("Pos");
            cbLF_DM_Y2.Items.Add("Strom");
            cbLF_DM_Y2.Items.Add("V-ist");
            cbLF_DM_Y2.Items.Add("D-ist");
            cbLF_DM_Y2.Items.Add("D-soll");
            cbLF_DM_Y2.SelectedIndex = 3;
            cbLF_EP_Y1.Items.Add("Pos");
            cbLF_EP_Y1.Items.Add("Strom");
            cbLF_EP_Y1.Items.Add("V-ist");
            cbLF_EP_Y1.Items.Add("D-ist");
            cbLF_EP_Y1.SelectedIndex = 0;
            cbLF_EP_Y2.Items.Add("Pos");
            cbLF_EP_Y2.Items.Add("Strom");
            cbLF_EP_Y2.Items.Add("V-ist");
            cbLF_EP_Y2.Items.Add("D-ist");
            cbLF_EP_Y2.SelectedIndex = 1;
            cbAufZu_Y1.Items.Add("Pos");
            cbAufZu_Y1.Items.Add("Pos-D");
            cbAufZu_Y1.Items.Add("Strom");
            cbAufZu_Y1.Items.Add("V-ist");
            cbAufZu_Y1.Items.Add("V-Soll");
            cbAufZu_Y1.Items.Add("D-ist");
            cbAufZu_Y1.SelectedIndex = 0;
            cbAufZu_Y2.Items.Add("Pos");
            cbAufZu_Y2.Items.Add("Pos-D");
            cbAufZu_Y2.Items.Add("Strom");
            cbAufZu_Y2.Items.Add("V-ist");
            cbAufZu_Y2.Items.Add("V-Soll");
            cbAufZu_Y2.Items.Add("D-ist");
            cbAufZu_Y2.SelectedIndex = 2;
            cbFree_X.Items.Add("Zeit");
            cbFree_X.Items.Add("Position");
            cbFree_X.SelectedIndex = 0;
            cbFree_Y1.Items.Add("Pos");
            cbFree_Y1.Items.Add("Pos-D");
            cbFree_Y1.Items.Add("Strom");
            cbFree_Y1.Items.Add("V-ist");
            cbFree_Y1.Items.Add("V-Soll");
            cbFree_Y1.Items.Add("D-ist");
            cbFree_Y1.SelectedIndex = 0;
            cbFree_Y2.Items.Add("Pos");
            cbFree_Y2.Items.Add("Pos-D");
            cbFree_Y2.Items.Add("Strom");
            cbFree_Y2.Items.Add("V-ist");
            cbFree_Y2.Items.Add("V-Soll");
            cbFree_Y2.Items.Add("D-ist");
            cbFree_Y2.SelectedIndex = 2;
            cbAuf_X.Items.Add("Zeit");
            cbAuf_X.Items.Add("Position");
            cbAuf_X.SelectedIndex = 0;
            cbAuf_Y1.Items.Add("Strom");
            cbAuf_Y1.Items.Add("Geschwindigkeit");
            cbAuf_Y1.SelectedIndex = 0;
            cbAuf_Y2.Items.Add("Strom");
            cbAuf_Y2.Items.Add("Geschwindigkeit");
            cbAuf_Y2.SelectedIndex = 1;
            cbZu_X.Items.Add("Zeit");
            cbZu_X.Items.Add("Position");
            cbZu_X.SelectedIndex = 0;
            cbZu_Y1.Items.Add("Strom");
            cbZu_Y1.Items.Add("Geschwindigkeit");
            cbZu_Y1.SelectedIndex = 0;
            cbZu_Y2.Items.Add("Strom");
            cbZu_Y2.Items.Add("Geschwindigkeit");
            cbZu_Y2.SelectedIndex = 1;
            initGraphAuf();
            initGraphZu();
            initGraphLF_EP();
            initGraphLF_DM();
            initGraphAufZu();
            initGraphFree();
            initGraphTemperature();
            // Text in the filter box used by the temperature part of the form.
            tbTTfilter.Text = "OSM";
            _settingsForm = new SettingsForm();
            // If the settings cannot be read the constructor returns early, and the window still
            // opens with the logger running but _cmdlogfile left null.
            if (!_settingsForm.ReadSettings(Constants.DataloggerSettingsFile))
            {
                return;
            }
            _cmdlogfile = cmdlogfile;
        }

        /// <summary>
        /// A temperature watchdog timeout and a stop of the temperature logger both run the same
        /// processTemperatureData step on what _sbreadts holds.
        /// </summary>
        private void TemperatureLogger_WDTimedout(object sender, EventArgs e)
        { 
            processTemperatureData();
        }

        private void TemperatureLogger_Stopped(object sender, StoppedEventArgs e)
        { 
            processTemperatureData();
        }

        /// <summary>
        /// Local time of the temperature run start, while each line in _sbreadts carries a UTC
        /// stamp.
        /// </summary>
        private void TemperatureLogger_Started(object sender, EventArgs e)
        {
            _startTemperLoggerTime = DateTime.Now;
        }

        /// <summary>
        /// Clears the temperature buffer and chart and rebuilds the chart, so a new temperature run
        /// never mixes with an earlier one.
        /// </summary>
        private void TemperatureLogger_Starting(object sender, EventArgs e)
        {
            _sbreadts.Clear();
            chartTemperature.Series.Clear();
            chartTemperature.ChartAreas.Clear();
            initGraphTemperature();
        }

        private void TemperatureLogger_DataReceived(object sender, string line)
        {
            // The carriage return becomes a colon, then a round-trip ("o") UTC timestamp and CRLF
            // are added; a line "x\r" is stored as "x:" plus the timestamp and a line break.
            _sbreadts.Append(line.Replace('\r', ':') + DateTime.UtcNow.ToString("o") + "\r\n");
            // The unchanged line is also passed to the motor data handler, so temperature lines
            // enter the same path as motor data.
            _dataLogger_DataReceived(sender, line);
        }

        private void TemperatureLogger_StatusUpdated(object sender, string s)
        {
            // Invoke is synchronous, so the logger thread waits until the UI thread has appended
            // the text.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { tbStatus.AppendText("TemperatureLogger: " + s + Environment.NewLine); }));
            }
            else
            {
                tbStatus.AppendText("TemperatureLogger: " + s + Environment.NewLine);
            }
        }

        /// <summary>
        /// Same marshalling as the temperature status handler, but without the prefix, so messages
        /// from the motor logger go into tbStatus as they are.
        /// </summary>
        private void _dataLogger_StatusUpdated(object sender, string s)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => { tbStatus.AppendText(s + Environment.NewLine); }));
            }
            else
            {
                tbStatus.AppendText(s + Environment.NewLine);
            }
        }

        /// <summary>
        /// Runs before a motor run begins. It empties the value boxes, rebuilds every motor chart,
        /// resets buffers, status text and crosshair flags, and starts the TPDO worker. The
        /// temperature chart is reset separately, by TemperatureLogger_Starting.
        /// </summary>
        private void _dataLogger_Starting(object sender, EventArgs e)
        {
            resetFormCaption();
            tbActualCurrent.Text = string.Empty;
            tbActualCycleN.Text = string.Empty;
            tbActualDist.Text = string.Empty;
            tbActualPos.Text = string.Empty;
            tbActualQuality.Text = string.Empty;
            tbActualSpeed.Text = string.Empty;
            tbActualTemp.Text = string.Empty;
            tbActualVoltage.Text = string.Empty;
            // Series, annotations and chart areas are all cleared before the initGraph calls, so
            // each run starts only from what those methods set up.
            chartAuf.Series.Clear();
            chartAuf.Annotations.Clear();
            chartAuf.ChartAreas.Clear();
            chartZu.Series.Clear();
            chartZu.Annotations.Clear();
            chartZu.ChartAreas.Clear();
            chartLF_EP.Series.Clear();
            chartLF_EP.Annotations.Clear();
            chartLF_EP.ChartAreas.Clear();
            chartLF_DM.Series.Clear();
            chartLF_DM.Annotations.Clear();
            chartLF_DM.ChartAreas.Clear();
            chartAufZu.Series.Clear();
            chartAufZu.Annotations.Clear();
            chartAufZu.ChartAreas.Clear();
            chartFreeMode.Series.Clear();
            chartFreeMode.Annotations.Clear();
            chartFreeMode.ChartAreas.Clear();
            initGraphAuf();
            initGraphZu();
            initGraphLF_EP();
            initGraphLF_DM();
            initGraphAufZu();
            initGraphFree();
            _sbread.Clear();
            _sbreadoffset = 0;
            _sbtpdo.Clear();
            tbStatus.Clear();
            _startLogTimestamp = DateTime.MinValue;
            _crosshair_time_ena = false;
            _crosshair_pos_ena = false;
            // RunWorkerAsync throws if the worker is already busy, and this check avoids that when
            // a new run starts before the last DoWork has finished.
            if (!_bwTPDOProcess.IsBusy)
            {
                _bwTPDOProcess.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Fires once the motor logger is running. The logging checkbox is locked so the save
        /// decision cannot change during a run, and the temperature logger is started here, so
        /// temperature logging follows motor runs.
        /// </summary>
        private void _dataLogger_Started(object sender, EventArgs e)
        {
            if (chkEnableLogging.Checked)
            {
                tbStatus.AppendText(_translation.mFollowingFilesCreated + Environment.NewLine);
            }
            lblActualTrigger.Visible = true;
            chkEnableLogging.Enabled = false;
            serialPortManager_TSensor1.Start();
            _stopwatchForm.SetMode(TimeMeasureMode.Mode_Unitialised);
            tsmiStartTimeMeasurement.Enabled = true;
            // Lets the form see key presses before the focused control for the whole run; Stopped
            // turns this off again.
            this.KeyPreview = true;
        }

        /// <summary>
        /// Watchdog timeout of the motor logger. Invoke is called without an InvokeRequired check,
        /// so this runs on the UI thread whichever thread raises it.
        /// </summary>
        private void _dataLogger_WDTimedout(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                // Three outcomes: buffered data with logging on is passed to
                // Process_Unknown_Block, buffered data with logging off is only reported, and an
                // empty buffer is reported as no data.
                if (_sbread.Length > 0)
                {
                    if (chkEnableLogging.Checked)
                    {
                        Process_Unknown_Block();
                        tbStatus.AppendText(_translation.mWdtAlarmDataSaved + Environment.NewLine);
                    }
                    else
                    {
                        tbStatus.AppendText("Watchdog timeout: regular mode data discarded" + Environment.NewLine);
                    }
                }
                else
                {
                    tbStatus.AppendText(_translation.mWdtAlarmNoData + Environment.NewLine);
                }
            }));
        }

        /// <summary>
        /// End of a motor run. The caller recorded in StoppedEventArgs decides which message
        /// appears and whether buffered data is saved.
        /// </summary>
        private void _dataLogger_Stopped(object sender, StoppedEventArgs e)
        {
            // Requested before the UI work so the TPDO worker can wind down while the dialogs
            // below are shown.
            _bwTPDOProcess.CancelAsync();
            this.Invoke(new MethodInvoker(() =>
            {
                // Stopping the temperature logger here raises its Stopped event, whose handler
                // processes the collected temperature lines.
                serialPortManager_TSensor1.Stop();
                _swTimeMeasurement.Stop();
                if (_expertMode)
                {
                    // In expert mode the buffer is copied into _block and cleared, then parsed on
                    // a background thread. The next run can then refill _sbread without changing
                    // the copy, and IsBackground keeps that thread from holding the process open.
                    if (_sbread.Length > 0)
                    {
                        int length = _sbread.Length;
                        _block = new char[length];
                        _sbread.CopyTo(0, _block, 0, length);
                        _sbread.Clear();
                        _sbreadoffset = 0;
                        _blockThread = new Thread(new ParameterizedThreadStart(Process_Free_Block));
                        _blockThread.IsBackground = true;
                        // Passes true as the single object argument of Process_Free_Block.
                        _blockThread.Start(true);
                    }
                }
                tsmiStartTimeMeasurement.Enabled = true;
                this.KeyPreview = false;
                lblActualTrigger.Visible = false;
                _startpos = 0d;
                _startpos_tpdo = 0d;
                _startpos_syririx = 0d;
                chkEnableLogging.Enabled = true;
                // In expert mode _sbread was already cleared above whenever it held data, so the
                // Length checks below are false there. For example, an expert user stop with 500
                // buffered characters never shows the unsaved-data question and just opens the
                // free-mode tab.
                switch (e.Caller)
                {
                    case CallerMethod.User:
                        // A user stop with data left and logging on asks first, and only a Yes
                        // answer saves it.
                        if (_sbread.Length > 0)
                        {
                            if (chkEnableLogging.Checked)
                            {
                                if (MessageBox.Show(_translation.mUnsavedData, "ZendaLor", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                {
                                    Process_Unknown_Block();
                                }
                            }
                        }
                        if (_expertMode)
                        {
                            tabControl.SelectedTab = tabGraphFreeMode;
                        }
                        break;
                    // In expert mode a watchdog stop only shows a message when logging is off,
                    // because the data was already handed to Process_Free_Block. In normal mode
                    // data is saved or discarded by the checkbox, as for the other callers.
                    case CallerMethod.Watchdog:
                        if (_expertMode)
                        {
                            if (!chkEnableLogging.Checked)
                            {
                                MessageBox.Show(this, _translation.mWdtStop, "ZendaLor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                tabControl.SelectedTab = tabGraphFreeMode;
                            }
                        }
                        else
                        {
                            if (_sbread.Length > 0)
                            {
                                if (chkEnableLogging.Checked)
                                {
                                    Process_Unknown_Block();
                                    MessageBox.Show(this, _translation.mWdtStopDataSaved, "ZendaLor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    MessageBox.Show(this, _translation.mWdtStopDataDiscard, "ZendaLor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            else
                            {
                                MessageBox.Show(this, _translation.mWdtStopNoData, "ZendaLor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        break;
                    // A receive error resets the port icon and then follows the same save, discard
                    // or no-data choice as a normal-mode watchdog stop, with its own messages.
                    case CallerMethod.FTError:
                        // If the stopwatch form is showing as a modal dialog, setting its
                        // DialogResult closes it with Cancel, so a broken link ends any running
                        // time measurement.
                        _stopwatchForm.DialogResult = DialogResult.Cancel;
                        tsmiDalraVel.Image = Properties.Resources.port_off;
                        if (_sbread.Length > 0)
                        {
                            if (chkEnableLogging.Checked)
                            {
                                Process_Unknown_Block();
                                MessageBox.Show(this, _translation.mRcvErrDataSaved, "ZendaLor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                MessageBox.Show(this, _translation.mRcvErrDataDiscard, "ZendaLor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show(this, _translation.mRcvErrNoData, "ZendaLor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                }
            }));
        }
    }
}
