/*
 * Hosts a WinForms strip that switches a data logger on an FTDI-attached device on and off and
 * passes its text lines to listeners. Init has to run before Close, Disconnect or a click, since
 * it creates the translation, the watchdog timer and the state held in the button's Tag; Connect
 * sets the port to the hyper rate and builds the line reader. Starting switches the device's
 * output on and launches a background thread that raises DataReceived per line. A stop from the
 * button, the watchdog timer or a read failure goes through btnLoggerStartStop_Click, whose lock
 * lets only the first act.
 */
using FTD2XX_NET;
using FTDI_Handler;
using ZendaLor.DataEntities;
using System;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace ZendaLor.Managers
{
    public class D2XXmanagerV2 : UserControl, IDataLogger
    {

        /// <summary>
        /// Null until Connect builds it; the reader thread and the on and off commands all go
        /// through it.
        /// </summary>
        FTD2XX_NET_ExtV2 _ftdie = null;

        bool IDataLogger.Visible { get { return this.Visible; } set { this.Visible = value; } }
        Point IDataLogger.Location { get => this.Location; set => this.Location = value; }

        /// <summary>
        /// Has no effect until Init has created the translation; after that it relabels the
        /// controls at once.
        /// </summary>
        public Language DisplayLanguage
        {
            set
            {
                if (_translation != null)
                {
                    _translation.ActiveLanguage = value;
                    updateLayout();
                }
            }
        }

        /// <summary>
        /// StopLogger makes an expiry stop the logger, Alarm only raises DataLoggerWDTimedout, and
        /// Disabled keeps the reader from ever starting the timer.
        /// </summary>
        public WatchDogMode    WDMode            { get; set; }

        /// <summary>
        /// Raised on the reader thread once per line, without its trailing newline.
        /// </summary>
        public event EventHandler<string> DataReceived;

        public event EventHandler DataLoggerStarting;
        public event EventHandler DataLoggerStarted;
        public event EventHandler DataLoggerWDTimedout;
        public event EventHandler<StoppedEventArgs> DataLoggerStopped;

        public event EventHandler<string> StatusUpdated;

        private FTDI_Handler.FTDIHandler _ftdiHandler = null;
        private Translation        _translation  = null;

        ///progam logic data
        private double    _dataTimeout  = 600000;
        /// <summary>
        /// Fires after _dataTimeout, 600000 ms or ten minutes, and repeats, so in Alarm mode the
        /// alarm recurs every ten minutes until WDReset pushes it back or a stop halts it.
        /// </summary>
        private Timer     _tmrDataTimeout = null;

        private Thread     _readerThread = null;
        /// <summary>
        /// Cleared by stopLogging from any thread; the reader checks it before and after each
        /// blocking read and leaves its loop once it is false.
        /// </summary>
        private bool       _processData = false;
        /// <summary>
        /// Keeps the off command sent in a stop from running while the reader is inside a read.
        /// </summary>
        private object     _serialPortAccess = new object();
        private object     _stateAccess = new object();

        private System.ComponentModel.IContainer components = null;
        private GroupBox gbSeparateor;
        private Button btnLoggerStartStop;
        private PictureBox pbLoggerStatus;
        private Label lblTargetDevice;
        private TextBox tbTargetDevice;

        private void EventCall()
        {
        }

        public D2XXmanagerV2(FTDI_Handler.FTDIHandler ftdiHandler)
        {
            _ftdiHandler = ftdiHandler;
            InitializeComponent();
        }

        /// <summary>
        /// Sets 8 data bits, 1 stop bit, no parity and no flow control, and wraps the handler's
        /// FTDI object so that a later click can start logging.
        /// </summary>
        public void Connect()
        {

            _ftdiHandler.Ftdi.SetBaudRate((uint)Constants.BAUDRATE.BaudHyper);
            _ftdiHandler.Ftdi.SetFlowControl(0, 0, 0);
            _ftdiHandler.Ftdi.SetDataCharacteristics(FTD2XX_NET.FTDI.FT_DATA_BITS.FT_BITS_8, FTD2XX_NET.FTDI.FT_STOP_BITS.FT_STOP_BITS_1, FTD2XX_NET.FTDI.FT_PARITY.FT_PARITY_NONE);

            btnLoggerStartStop.Enabled = true;

            _ftdie = new FTD2XX_NET_ExtV2(_ftdiHandler.Ftdi);

            tbTargetDevice.Text = _ftdiHandler.ConnectedDescription + " (" + _ftdiHandler.ConnectedSN + ")";


        }

        /// <summary>
        /// Close stops the reader and sends the off command but leaves the Tag state alone, so a
        /// logger that was running is still marked Started here; it is then marked Stopped and
        /// reported with the user as caller.
        /// </summary>
        public void Disconnect()
        {
            this.Close();

            tbTargetDevice.Text = string.Empty;
            btnLoggerStartStop.Text = _translation.sStartDatalogger;
            pbLoggerStatus.Image = ZendaLor.Properties.Resources.port_off;
            btnLoggerStartStop.Enabled = false;

            if (((DataLoggerCtrl)btnLoggerStartStop.Tag).State == DataLoggerState.Started)
            {
                btnLoggerStartStop.Tag = new DataLoggerCtrl() {  State = DataLoggerState.Stopped };

                OnStatusUpdated(_translation.mStoppingDatalogger);
                StoppedEventArgs sea = new StoppedEventArgs() { Caller = CallerMethod.User };
                OnDataloggerStopped(sea);
            }
        }

        /// <summary>
        /// The Tag is set before the translation, so the DisplayLanguage setter, which waits for
        /// the translation, never reads a missing Tag.
        /// </summary>
        public void Init(Language lang)
        {
            pbLoggerStatus.Image = ZendaLor.Properties.Resources.port_off;
            btnLoggerStartStop.Tag = new DataLoggerCtrl() { State = DataLoggerState.Stopped };

            _translation = new Translation();
            _translation.ActiveLanguage = lang;

            // Created stopped; the reader starts it with the first received line.
            _tmrDataTimeout = new Timer(_dataTimeout);
            _tmrDataTimeout.Elapsed += new System.Timers.ElapsedEventHandler(_tmrWatchdog_Elapsed);
            _processData = false;
        }

        /// <summary>
        /// Joins the reader and sends the off command only when the logger is marked Started; the
        /// state itself is left for the caller to change.
        /// </summary>
        public void Close()
        {
            stopLogging();

            if (((DataLoggerCtrl)btnLoggerStartStop.Tag).State == DataLoggerState.Started)
            {
                _readerThread.Join(Constants.USBReceiveTimeout); // the reader ends with its next line: a silent drive, or a reader waiting for the UI thread, must not hold the UI thread for ever
                dataLoggerSTMOff();
            }
        }

        /// <summary>
        /// Re-assigning Interval restarts a running timer's countdown, so each call moves the
        /// expiry a full ten minutes out.
        /// </summary>
        public void WDReset()
        {
            if (_tmrDataTimeout != null)
            {
                _tmrDataTimeout.Interval = _dataTimeout;
            }
        }

        /// <summary>
        /// Each On method raises its event on whichever thread calls it: the UI thread, the reader
        /// thread or a timer thread.
        /// </summary>
        protected virtual void OnDataLoggerStarting()
        {
            if (this.DataLoggerStarting != null)
            {
                this.DataLoggerStarting(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDataLoggerStarted()
        {
            if (this.DataLoggerStarted != null)
            {
                this.DataLoggerStarted(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDataLoggerWDtimeout()
        {
            if (this.DataLoggerWDTimedout != null)
            {
                this.DataLoggerWDTimedout(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDataloggerStopped(StoppedEventArgs sea)
        {
            if (this.DataLoggerStopped != null)
            {
                this.DataLoggerStopped(this, sea);
            }
        }

        protected virtual void OnDataReceived(string e)
        {
            if (this.DataReceived != null)
            {
                this.DataReceived(this, e);
            }
        }

        protected virtual void OnStatusUpdated(string e)
        {
            if(this.StatusUpdated!=null)
            {
                this.StatusUpdated(this, e);
            }
        }

        /// watchdog for no data input in time
        private void _tmrWatchdog_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a timer thread. StopLogger goes through the click handler with a throwaway
            // button tagged Watchdog, so the stop reports that caller; Alarm leaves the timer
            // running.
            if (WDMode == WatchDogMode.StopLogger)
            {
                btnLoggerStartStop_Click(new Button() { Tag = new DataLoggerCtrl() { Caller = CallerMethod.Watchdog } }, EventArgs.Empty);
            }
            else if (WDMode == WatchDogMode.Alarm) {
                OnDataLoggerWDtimeout();
            }

        }

        /// <summary>
        /// The real button and the watchdog and reader threads all call this, the threads with a
        /// throwaway Button whose Tag names the caller. The logger's state is always read from
        /// btnLoggerStartStop.Tag. A Started logger stops for any caller; a Stopped one starts only
        /// for a User caller.
        /// </summary>
        private void btnLoggerStartStop_Click(object sender, EventArgs e)
        {

            Button btnSender = (Button)sender;
            CallerMethod caller = ((DataLoggerCtrl)btnSender.Tag).Caller;
            bool started;
            lock (_stateAccess) // the user, the watchdog and a read error may stop at once: only the first one stops
            {
                started = ((DataLoggerCtrl)btnLoggerStartStop.Tag).State == DataLoggerState.Started;
                if (started)
                {
                    ((DataLoggerCtrl)btnLoggerStartStop.Tag).State = DataLoggerState.Stopped;
                }
            }

            if (started)
            {

                // Clearing the flag first makes the reader drop the line it is reading.
                stopLogging();

                MethodInvoker showStopped = () =>
                {
                    btnLoggerStartStop.Text = _translation.sStartDatalogger;
                    pbLoggerStatus.Image = ZendaLor.Properties.Resources.port_off;
                    // After a read failure the button stays disabled until Connect enables it
                    // again.
                    if (caller == CallerMethod.FTError)
                    {
                        btnLoggerStartStop.Enabled = false;
                    }
                };
                // Calls from the watchdog and reader threads arrive off the UI thread; Invoke
                // blocks, so the button and image change before the stopped event is raised.
                if (InvokeRequired)
                {
                    Invoke(showStopped);
                }
                else
                {
                    showStopped();
                }

                OnStatusUpdated(_translation.mStoppingDatalogger);
                StoppedEventArgs sea = new StoppedEventArgs() { Caller = caller };
                OnDataloggerStopped(sea);

                // Waits for a reader still inside a read. When the reader itself stops from within
                // its own lock, the same thread re-enters the lock instead of blocking.
                lock (_serialPortAccess)
                {
                    if (!dataLoggerSTMOff())
                    {
                        OnStatusUpdated(_translation.mCannotTurnSTMDataoutputOff);
                    }
                }

            }
            else if (caller == CallerMethod.User) // a late watchdog or read error finds the logger stopped and starts nothing
            {
                OnDataLoggerStarting();

                // With no target, the clicked button is disabled and a stopped event with caller
                // FTError is raised although nothing started.
                if (!_ftdiHandler.IsTargetConnected)
                {
                    OnStatusUpdated(_translation.mErrGetFTDIName);
                    btnSender.Enabled = false;
                    StoppedEventArgs sea = new StoppedEventArgs() { Caller = CallerMethod.FTError };
                    OnDataloggerStopped(sea);

                    return;
                }

                // On failure no thread starts and the state stays Stopped, so the next click tries
                // again.
                if (!dataLoggerSTMOn())
                {
                    OnStatusUpdated(_translation.mCannotTurnSTMDataoutputOn);
                    return;
                }

                startLogging();

                MethodInvoker showStarted = () =>
                {
                    pbLoggerStatus.Image = ZendaLor.Properties.Resources.port_on;
                    btnLoggerStartStop.Text = _translation.sStopDatalogger;
                };
                if (InvokeRequired)
                {
                    Invoke(showStarted);
                }
                else
                {
                    showStarted();
                }

                ((DataLoggerCtrl)btnLoggerStartStop.Tag).State = DataLoggerState.Started;
                OnStatusUpdated(_translation.mStartingDatalogger);
                OnDataLoggerStarted();

            }
        }

        /// <summary>
        /// On a driver error the handler is disconnected and false makes dataLoggerSTMOn give up.
        /// </summary>
        private bool setBaudRate(Constants.BAUDRATE baud)
        {
            if (_ftdiHandler.Ftdi.SetBaudRate((uint)baud) != FTDI.FT_STATUS.FT_OK)
            {
                OnStatusUpdated("TODO: Cannot set FTDI baudrate to {x}-baud");

                _ftdiHandler.Disconnect();

                return false;
            }

            return true;
        }

        private void stopLogging()
        {
            _processData = false;
            if (_tmrDataTimeout != null)
            {
                _tmrDataTimeout.Stop();
            }
        }

        private void startLogging()
        {
            _processData = true;

            _readerThread = new Thread(new ThreadStart(processSerialData));
            _readerThread.IsBackground = true;
            _readerThread.Start();
        }

        /// <summary>
        /// thread function to process incoming serial-data from
        /// Serial-IF
        /// </summary>
        private void processSerialData()
        {
            // Lookups on the reader thread that depend on UI culture use en-US.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            string indata = string.Empty;

            // Stale bytes from before the start are discarded instead of being read as a line.
            _ftdiHandler.Ftdi.Purge((uint)(FTDI.FT_PURGE.FT_PURGE_RX | FTDI.FT_PURGE.FT_PURGE_TX));

            while (true)
            {
                try
                {
                    lock (_serialPortAccess)
                    {
                        if (!_processData) // a stop took the port while the last line was handed on
                        {
                            break;
                        }
                        // Blocks until a whole line arrives; ReadLine throws on any bad status,
                        // which lands in the catch below.
                        indata = _ftdie.ReadLine();

                        if ((_ftdie.FtStatus != FTDI.FT_STATUS.FT_OK) && (!_ftdiHandler.IsTargetConnected))
                        {
                            OnStatusUpdated(_translation.mErrGetFTDIName);
                            this.btnLoggerStartStop_Click(
                                    new Button() { Tag = new DataLoggerCtrl() { Caller = CallerMethod.FTError } },
                                    EventArgs.Empty
                            );

                            break;
                        }
                        // The flag may have been cleared during the blocking read; that line is
                        // then dropped.
                        if (!_processData)
                        {
                            break;
                        }

                        // The watchdog starts with the first line after a start, not at the start,
                        // and later lines do not restart it; only WDReset does.
                        if ((!_tmrDataTimeout.Enabled) && (WDMode != WatchDogMode.Disabled))
                        {
                            _tmrDataTimeout.Start();
                            BeginInvoke(new MethodInvoker(() => OnStatusUpdated(_translation.mWatchdogStarted))); // no wait for the UI thread while holding the port

                        }

                    }
                    OnDataReceived(indata); // outside the lock: its handler waits for the UI thread, which may wait for the port in a stop

                }
                catch (Exception)
                {
                    // Any exception, including ReadLine's throw on a bad status, stops the logger
                    // as FTError, which also disables the button.
                    this.btnLoggerStartStop_Click(
                            new Button() { Tag = new DataLoggerCtrl() { Caller = CallerMethod.FTError } },
                            EventArgs.Empty
                    );
                    break;
                }
            }
        }

        #region Handling the STM data logger

        /// <summary>
        /// call the datalogger from the dalravel - apply a hyper mode
        /// </summary>
        /// <returns>no error?</returns>
        private bool dataLoggerSTMOn()
        {
            // Tries the on command at 115200 first and moves to the hyper rate if it succeeds;
            // otherwise it moves to the hyper rate and sends the command once more. A true result
            // always leaves the port at the hyper rate.
            if (!setBaudRate(Constants.BAUDRATE.Baud115200))
            {
                return false;
            }
            if (_ftdie.DataLoggerOn())
            {
                if (!setBaudRate(Constants.BAUDRATE.BaudHyper))
                {
                    return false;
                }
            }
            else
            {
                if (!setBaudRate(Constants.BAUDRATE.BaudHyper))
                {
                    return false;
                }
                if (!_ftdie.DataLoggerOn())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// turn the datalogger off
        /// </summary>
        /// <returns>no error?</returns>
        private bool dataLoggerSTMOff()
        {
            return _ftdie.DataLoggerOff();
        }

        #endregion

        /// <summary>
        /// update the layout of all controls to fit the designated language
        /// </summary>
        private void updateLayout()
        {
            // Reads the Tag state, so it needs Init to have run.
            lblTargetDevice.Text = _translation.mD2xxDeviceAttached;
            btnLoggerStartStop.Text = (((DataLoggerCtrl)btnLoggerStartStop.Tag).State == DataLoggerState.Started) ? _translation.sStopDatalogger : _translation.sStartDatalogger;

        }

        private void btnFTDIrefresh_Click(object sender, EventArgs e)
        {
            _ftdiHandler.Disconnect();
            _ftdiHandler.Connect();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The button starts disabled until Connect enables it, and these captions stay until a
        /// language is applied.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSeparateor = new GroupBox();
            this.btnLoggerStartStop = new Button();
            this.lblTargetDevice = new Label();
            this.tbTargetDevice = new TextBox();
            this.pbLoggerStatus = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoggerStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // gbSeparateor
            // 
            this.gbSeparateor.Location = new Point(263, -2);
            this.gbSeparateor.Name = "gbSeparateor";
            this.gbSeparateor.Size = new Size(2, 28);
            this.gbSeparateor.TabIndex = 22;
            this.gbSeparateor.TabStop = false;
            // 
            // btnLoggerStartStop
            // 
            this.btnLoggerStartStop.Enabled = false;
            this.btnLoggerStartStop.Location = new Point(302, 0);
            this.btnLoggerStartStop.Name = "btnLoggerStartStop";
            this.btnLoggerStartStop.Size = new Size(123, 28);
            this.btnLoggerStartStop.TabIndex = 20;
            this.btnLoggerStartStop.Text = "Daten Logger starten";
            this.btnLoggerStartStop.UseVisualStyleBackColor = true;
            this.btnLoggerStartStop.Click += new EventHandler(this.btnLoggerStartStop_Click);
            // 
            // lblTargetDevice
            // 
            this.lblTargetDevice.Location = new Point(-3, 8);
            this.lblTargetDevice.Name = "lblTargetDevice";
            this.lblTargetDevice.Size = new Size(111, 13);
            this.lblTargetDevice.TabIndex = 8;
            this.lblTargetDevice.Text = "Gerät angeschlossen:";
            this.lblTargetDevice.TextAlign = ContentAlignment.TopRight;
            // 
            // tbTargetDevice
            // 
            this.tbTargetDevice.Enabled = false;
            this.tbTargetDevice.Location = new Point(109, 5);
            this.tbTargetDevice.Name = "tbTargetDevice";
            this.tbTargetDevice.Size = new Size(148, 20);
            this.tbTargetDevice.TabIndex = 9;
            // 
            // pbLoggerStatus
            // 
            this.pbLoggerStatus.Enabled = false;
            this.pbLoggerStatus.Location = new Point(275, 6);
            this.pbLoggerStatus.Name = "pbLoggerStatus";
            this.pbLoggerStatus.Size = new Size(16, 16);
            this.pbLoggerStatus.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbLoggerStatus.TabIndex = 21;
            this.pbLoggerStatus.TabStop = false;
            // 
            // D2XXmanagerV2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gbSeparateor);
            this.Controls.Add(this.btnLoggerStartStop);
            this.Controls.Add(this.pbLoggerStatus);
            this.Controls.Add(this.tbTargetDevice);
            this.Controls.Add(this.lblTargetDevice);
            this.Name = "D2XXmanagerV2";
            this.Size = new Size(427, 30);
            ((System.ComponentModel.ISupportInitialize)(this.pbLoggerStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
