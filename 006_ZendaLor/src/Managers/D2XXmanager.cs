/*
 * Runs a data logger over a single USB serial device. It finds exactly one matching device, opens
 * and configures it, and switches the device's data output on. A background thread then reads
 * lines and hands each one to subscribers through DataReceived. Init must run before anything
 * else, because it creates the device wrapper, the translations and the watchdog timer that other
 * members use without null checks. Starting and stopping both go through btnLoggerStartStop_Click,
 * which the button, the watchdog timer and the reader thread all call, so the state kept in the
 * start button's Tag is guarded by _stateAccess. Reads and the stop-time switch-off share
 * _serialPortAccess, and the reader leaves its loop once _processData turns false.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using FTD2XX_NET;
using ZendaLor.DataEntities;

namespace ZendaLor.Managers
{
    /// <summary>
    /// A WinForms control whose buttons and IDataLogger members drive the same connect and
    /// start/stop paths.
    /// </summary>
    public class D2XXmanager : UserControl, IDataLogger
    {
        /// <summary>
        /// Every device call in this class goes through this wrapper, and connectFTDI closes and
        /// reopens it on each refresh.
        /// </summary>
        private FTDIE _ftdie;
        /// <summary>
        /// Watchdog period in milliseconds, since System.Timers.Timer counts in ms: 600000 ms means
        /// ten minutes without a WDReset before the watchdog fires.
        /// </summary>
        private double _dataTimeout = 600000;
        private Translation _translation;
        /// <summary>
        /// Held by the reader thread around each ReadLine and by the stop path around switching
        /// output off, so the off command never interleaves with a read.
        /// </summary>
        private readonly object _serialPortAccess = new object();
        /// <summary>
        /// Makes the check-and-set of the Started state in btnLoggerStartStop_Click atomic across
        /// the UI thread, the timer thread and the reader thread.
        /// </summary>
        private readonly object _stateAccess = new object();
        private System.Timers.Timer _tmrDataTimeout;
        private Thread _readerThread;
        /// <summary>
        /// Cleared by stopLogging and checked by the reader loop before and after each read;
        /// clearing it is how a stop ends the reader thread.
        /// </summary>
        private bool _processData;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbSeparateor;
        private System.Windows.Forms.Button btnLoggerStartStop;
        private System.Windows.Forms.PictureBox pbLoggerStatus;
        private System.Windows.Forms.Button btnFTDIrefresh;
        private System.Windows.Forms.Label lblTargetDevice;
        private System.Windows.Forms.TextBox tbTargetDevice;

        /// <summary>
        /// Raised on the reader thread, once per line read, after the port lock is released;
        /// handlers that touch controls must marshal to the UI thread themselves.
        /// </summary>
        public event System.EventHandler<string> DataReceived;
        
        public event System.EventHandler DataLoggerStarting;
        public event System.EventHandler DataLoggerStarted;
        public event System.EventHandler DataLoggerWDTimedout;
        public event System.EventHandler<StoppedEventArgs> DataLoggerStopped;
        /// <summary>
        /// Carries translated status and error text, and from printFTDIDevices a multi-line listing
        /// of all attached devices.
        /// </summary>
        public event System.EventHandler<string> StatusUpdated;

        /// <summary>
        /// Write-only; before Init, _translation is null, so a language set at that point is
        /// dropped rather than stored.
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
        /// Read on the timer and reader threads. Disabled keeps the reader from starting the timer,
        /// StopLogger makes a timeout stop logging, and Alarm only raises DataLoggerWDTimedout.
        /// </summary>
        public WatchDogMode WDMode { get; set; }

        private void EventCall()
        {
        }

        public D2XXmanager()
        {
            InitializeComponent();
        }

        #region IDataLogger Members
        /// <summary>
        /// Runs the same device search and setup as the refresh button; the new Button is only a
        /// sender, which that handler ignores.
        /// </summary>
        public void Connect()
        {
            btnFTDIrefresh_Click(new Button(), EventArgs.Empty);
        }

        /// <summary>
        /// Creates the device wrapper, translation and watchdog timer used by every other member,
        /// and marks the logger Stopped in the start button's Tag, where btnLoggerStartStop_Click
        /// and updateLayout read the state.
        /// </summary>
        public void Init(Language lang)
        {
            // set inital data logger connection state
            pbLoggerStatus.Image = ZendaLor.Properties.Resources.port_off;

            // save data logger starting tag
            btnLoggerStartStop.Tag = new DataLoggerCtrl() { State = DataLoggerState.Stopped };

            _ftdie = new FTDIE();
            _translation = new Translation();
            _translation.ActiveLanguage = lang;
            // The timer is created but not started; the reader thread starts it after its first
            // read. With the default AutoReset, Alarm mode fires once per period until the timer
            // is stopped.
            _tmrDataTimeout = new System.Timers.Timer(_dataTimeout);
            _tmrDataTimeout.Elapsed += new ElapsedEventHandler(_tmrWatchdog_Elapsed);
            _processData = false;
        }

        /// <summary>
        /// Both explicit interface members forward to the control's own Visible and Location, so
        /// the host hides and places this control through IDataLogger.
        /// </summary>
        bool IDataLogger.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        System.Drawing.Point IDataLogger.Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }

        /// <summary>
        /// Clearing _processData first lets the reader leave its loop at its next check, before the
        /// join below.
        /// </summary>
        public void Close()
        {
            // disconnect logger to DalraVel 
            // turn of DalraVel STM data output
            stopLogging();
            // The state is still Started only if logging was not stopped through
            // btnLoggerStartStop_Click, which switches output off itself, so output is switched
            // off here just once.
            if (((DataLoggerCtrl) this.btnLoggerStartStop.Tag).State == DataLoggerState.Started)
            {
                // wait for background thread to end with its next line: a silent drive, or a thread waiting for the UI thread, must not hold the UI thread for ever
                _readerThread.Join(Constants.USBReceiveTimeout);
                dataLoggerSTMOff();
            }
            if(_ftdie != null)
            {
                // The device is closed whether or not logging was running.
                _ftdie.Close();
            }
        }

        /// <summary>
        /// Assigning Interval to a running System.Timers.Timer restarts its count, so each call
        /// pushes the timeout a full 600000 ms ahead while the period stays the same.
        /// </summary>
        public void WDReset()
        {
            if (_tmrDataTimeout != null)
            {
                _tmrDataTimeout.Interval = _dataTimeout;
            }
        }

        protected virtual void OnDataLoggerStarting()
        {
            if (DataLoggerStarting != null)
            {
                DataLoggerStarting(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDataLoggerStarted()
        {
            if (DataLoggerStarted != null)
            {
                DataLoggerStarted(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDataLoggerWDtimeout()
        {
            if (DataLoggerWDTimedout != null)
            {
                DataLoggerWDTimedout(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDataloggerStopped(StoppedEventArgs sea)
        {
            if (DataLoggerStopped != null)
            {
                DataLoggerStopped(this, sea);
            }
        }

        protected virtual void OnDataReceived(string e)
        {
            if (DataReceived != null)
            {
                DataReceived(this, e);
            }
        }

        protected virtual void OnStatusUpdated(string e)
        {
            if (StatusUpdated != null)
            {
                StatusUpdated(this, e);
            }
        }

        /// <summary>
        /// Raised on a thread-pool thread because no SynchronizingObject is set, which is why the
        /// click handler it calls marshals its control updates. In StopLogger mode, a new Button
        /// tagged with the Watchdog caller takes the normal stop path; if logging is already
        /// stopped, that call does nothing. Any other mode does nothing here.
        /// </summary>
        private void _tmrWatchdog_Elapsed(object sender, ElapsedEventArgs e)
        {
            switch (WDMode)
            {
                case WatchDogMode.StopLogger:
                    btnLoggerStartStop_Click(new Button() { Tag = new DataLoggerCtrl() { Caller = CallerMethod.Watchdog } }, EventArgs.Empty);
                    break;
                case WatchDogMode.Alarm:
                    OnDataLoggerWDtimeout();
                    break;
            }
        }

        /// <summary>
        /// The caller comes from the sender's Tag. The watchdog and the reader pass new Buttons
        /// tagged with their caller, while a real click passes btnLoggerStartStop and its own Tag
        /// is read. The state always lives in btnLoggerStartStop.Tag: a stop runs when the state
        /// was Started, whoever calls, and a start runs only for the User caller.
        /// </summary>
        private void btnLoggerStartStop_Click(object sender, EventArgs e)
        {
            Button s = (Button)sender;
            CallerMethod caller = ((DataLoggerCtrl)s.Tag).Caller;
            bool started;
            // the user, the watchdog and a read error may stop at once: only the first one stops
            lock (_stateAccess)
            {
                started = ((DataLoggerCtrl)this.btnLoggerStartStop.Tag).State == DataLoggerState.Started;
                if (started)
                {
                    ((DataLoggerCtrl)this.btnLoggerStartStop.Tag).State = DataLoggerState.Stopped;
                }
            }

            // stop logging
            if(started)
            {
                // Clearing _processData before the switch-off below makes the reader exit at its
                // next check instead of reading again.
                stopLogging();
                // disable button stop
                if (this.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has run the update, so the Stopped event
                    // below fires only after the controls show the stopped state.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        btnFTDIrefresh.Enabled = true;
                        btnLoggerStartStop.Text = _translation.sStartDatalogger;
                        pbLoggerStatus.Image = ZendaLor.Properties.Resources.port_off;
                        // update button according to caller method
                        if (caller == CallerMethod.FTError)
                        {
                            // port disconnected
                            btnLoggerStartStop.Enabled = false;
                        }
                    }));
                }
                else
                {
                    btnFTDIrefresh.Enabled = true;
                    btnLoggerStartStop.Text = _translation.sStartDatalogger;
                    pbLoggerStatus.Image = ZendaLor.Properties.Resources.port_off;
                    // update button according to caller method
                    if (caller == CallerMethod.FTError)
                    {
                        // port disconnected
                        btnLoggerStartStop.Enabled = false;
                    }
                }
                OnStatusUpdated(_translation.mStoppingDatalogger);

                // tell MainForm that data logger is now stopped
                StoppedEventArgs wdea = new StoppedEventArgs() { Caller = caller };
                // Subscribers get the caller, so they can tell a user stop from a watchdog timeout
                // or a device error.
                OnDataloggerStopped(wdea);

                // turn of DalraVel STM data output
                lock (_serialPortAccess)
                {
                    // Taking the port lock waits for a ReadLine in progress to finish; the reader
                    // then sees _processData false and leaves. When the reader thread itself stops
                    // on a device error, it already holds this lock, which is re-entrant for that
                    // thread.
                    if (!dataLoggerSTMOff())
                    {
                        OnStatusUpdated(_translation.mCannotTurnSTMDataoutputOff);
                    }
                }
            }
            else if (caller == CallerMethod.User) // a late watchdog or read error finds the logger stopped and starts nothing
            {
                // Raised before any device check, so Starting can be followed by neither Started
                // nor Stopped when a check below fails.
                OnDataLoggerStarting();

                // capture ftdi description, verify ftdi
                if (!checkFTDIConnection())
                {
                    // s is the sender, which for a user click is btnLoggerStartStop itself, so a
                    // device that no longer answers leaves the start button disabled until a
                    // refresh re-enables it.
                    s.Enabled = false;
                    return;
                }
                
                // turn on DalraVel STM data output
                if (!dataLoggerSTMOn())
                {
                    // The logger stays Stopped with no reader thread. The port is left at whatever
                    // rate dataLoggerSTMOn reached, or closed if setting a rate failed.
                    OnStatusUpdated(_translation.mCannotTurnSTMDataoutputOn);
                    return;
                }

                // connect logger to DalraVel 
                startLogging();
                
                // enable button stop
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        btnFTDIrefresh.Enabled = false;
                        pbLoggerStatus.Image = ZendaLor.Properties.Resources.port_on;
                        btnLoggerStartStop.Text = _translation.sStopDatalogger;
                    }));
                }
                else
                {
                    btnFTDIrefresh.Enabled = false;
                    pbLoggerStatus.Image = ZendaLor.Properties.Resources.port_on;
                    btnLoggerStartStop.Text = _translation.sStopDatalogger;
                }
                ((DataLoggerCtrl)this.btnLoggerStartStop.Tag).State = DataLoggerState.Started;
                // The state becomes Started only after the reader thread is running and the
                // controls are updated.
                OnStatusUpdated(_translation.mStartingDatalogger);

                OnDataLoggerStarted();
            }
        }

        /// <summary>
        /// Public so Connect can run it. Each step returns early on failure, leaving the start
        /// button disabled by connectFTDI; only after a full open, a description read and setup to
        /// the hyper rate, 8N1 and no flow control is the button enabled.
        /// </summary>
        public void btnFTDIrefresh_Click(object sender, EventArgs e)
        {
            // connect to FTDI
            if (!connectFTDI())
            {
                return;
            }

            // capture ftdi description, verify ftdi
            if (!checkFTDIConnection())
            {
                return;
            }

            // configure FTDI
            // speed -> baudrate
            _ftdie.SetBaudRate((uint)Constants.BAUDRATE.BaudHyper);

            // flow control -> none
            _ftdie.SetFlowControl(0, 0x00, 0x00);

            // data characteristic -> 8-bit, no parity, one stop bit
            _ftdie.SetDataCharacteristics(FTDI.FT_DATA_BITS.FT_BITS_8, FTDI.FT_STOP_BITS.FT_STOP_BITS_1, FTDI.FT_PARITY.FT_PARITY_NONE);

            btnLoggerStartStop.Enabled = true;
            OnStatusUpdated(_translation.mD2xxDalraVelconnected);
        }

        /// <summary>
        /// Closes any open device first, so a refresh always reopens from scratch. Exactly one
        /// device whose description contains the filter constant must be present. For example, with
        /// devices A, B and C attached and only B matching, B is opened by its description; with
        /// none or two matching, the method fails and lists every device through StatusUpdated.
        /// </summary>
        private bool connectFTDI()
        {
            UInt32 numFtDevices = 0;
            // close any existing connection
            _ftdie.Close();

            // Refresh repaints the cleared box at once, since the enumeration below runs on the
            // calling thread before control returns to the message loop.
            tbTargetDevice.Text = string.Empty;
            tbTargetDevice.Refresh();
            btnLoggerStartStop.Enabled = false;

            // Determine the number of FTDI devices connected to the machine
            if (_ftdie.GetNumberOfDevices(ref numFtDevices) != FTDI.FT_STATUS.FT_OK)
            {
                OnStatusUpdated(_translation.mD2xxGetFtdi);
                return false;
            }

            // if no ftdi device found exit function
            if (numFtDevices == 0)
            {
                OnStatusUpdated(_translation.mD2xxFTDINotAttached);
                return false;
            }
            
            // Allocate storage for device info list
            // and populate it 
            ArrayList filteredFtdiDescriptions = new ArrayList();
            // The array is sized from the count just read, and printFTDIDevices walks that same
            // count.
            FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[numFtDevices];
            if (_ftdie.GetDeviceList(ftdiDeviceList) == FTDI.FT_STATUS.FT_OK)
            {
                for (uint i = 0; i < numFtDevices; i++)
                {
                    // if ftdi devices is data logger interface then add to list
                    if (ftdiDeviceList[i].Description.Contains(Constants.FTDI_PROGRAMMER_USBDESCRIPTION_FLTR))
                    {
                        filteredFtdiDescriptions.Add(ftdiDeviceList[i].Description);
                    }
                }
            }
            else
            {
                OnStatusUpdated(_translation.mD2xxGetFtdi);
                return false;
            }

            // if no ftdi device with specific name or to many devices found exit function
            if (filteredFtdiDescriptions.Count == 0)
            {
                OnStatusUpdated(_translation.mD2xxDalraVelNotAttached);
                printFTDIDevices(ftdiDeviceList, numFtDevices);
                return false;
            }
            else if(filteredFtdiDescriptions.Count > 1)
            {
                OnStatusUpdated(_translation.mD2xxToManyDalraVelAttached);
                printFTDIDevices(ftdiDeviceList, numFtDevices);
                return false;
            }

            // open connection to  ftdi device
            if (_ftdie.OpenByDescription(filteredFtdiDescriptions[0].ToString()) != FTDI.FT_STATUS.FT_OK)
            {
                OnStatusUpdated(_translation.mErrCannotOpenDevice);
                printFTDIDevices(ftdiDeviceList, numFtDevices);
                return false;
            }

            // find comport number
            // read eeprom
            FTDI.FT_XSERIES_EEPROM_STRUCTURE ftData = new FTDI.FT_XSERIES_EEPROM_STRUCTURE();
            if (_ftdie.ReadXSeriesEEPROM(ftData) != FTDI.FT_STATUS.FT_OK)
            {
                OnStatusUpdated(_translation.mErrReadFTDISettings);
                return false;
            }
            // check for VCP driver
            // if virtual comport then get portname
            if (ftData.IsVCP == 1)
            {
                // get com port number
                string comPort = string.Empty;
                // A VCP device must report a non-empty COM port name, or it is closed again; the
                // name itself is not kept.
                if (_ftdie.GetCOMPort(out comPort) != FTDI.FT_STATUS.FT_OK || comPort == string.Empty)
                {
                    OnStatusUpdated(_translation.mErrFTDIDriverWizz);
                    _ftdie.Close();
                    return false;
                }
            }

            return true;
        }

        private void disconnectFTDI()
        {
            _ftdie.Close();
        }

        /// <summary>
        /// Reading the description serves as a liveness test of the open device, both before a
        /// start and in the reader after a failed read. It can run on any thread, so the text box
        /// update and the failure message are marshalled to the UI thread.
        /// </summary>
        private bool checkFTDIConnection()
        {
            // get ftdi description
            string targetDevDesc = string.Empty;
            if (_ftdie.GetDescription(out targetDevDesc) != FTDI.FT_STATUS.FT_OK)
            {
                // if cannot read description -> clear target device
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        OnStatusUpdated(_translation.mErrGetFTDIName);
                        tbTargetDevice.Text = string.Empty;
                    }));
                }
                else
                {
                    OnStatusUpdated(_translation.mErrGetFTDIName);
                    tbTargetDevice.Text = string.Empty;
                }
                return false;
            }

            // update gui 
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    tbTargetDevice.Text = targetDevDesc;
                }));
            }
            else
            {
                tbTargetDevice.Text = targetDevDesc;
            }
            return true;
        }

        private bool setBaudRate(Constants.BAUDRATE baud)
        {
            // On failure the device is closed, so it must be reopened by a refresh before further
            // use.
            if (_ftdie.SetBaudRate((uint)baud) != FTDI.FT_STATUS.FT_OK)
            {
                OnStatusUpdated("TODO: Cannot set FTDI baudrate to {x}-baud");
                _ftdie.Close();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called on the UI, timer or reader thread; it only signals the reader and stops the
        /// watchdog, without waiting for the thread to end.
        /// </summary>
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
            // A background thread, so a reader blocked in ReadLine does not keep the process alive
            // at exit.
            _readerThread.IsBackground = true;
            _readerThread.Start();
        }

        /// <summary>
        /// Reader-thread loop. Each pass reads one line under the port lock, and on a bad status it
        /// re-checks the device. If the description can still be read, the loop goes on and passes
        /// along whatever ReadLine returned; otherwise logging is stopped as an FTError. The first
        /// pass also starts the watchdog in any mode but Disabled, and any exception stops logging
        /// the same way and ends the thread.
        /// </summary>
        private void processSerialData()
        {
            // since we are running in a sperate thread a variable is required for culture setting
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            
            // temporary buffer to hold data until serial port buffer holds a complete line
            string tmpBuffer = string.Empty; 

            // clear buffers
            _ftdie.Purge((uint)(FTDI.FT_PURGE.FT_PURGE_RX | FTDI.FT_PURGE.FT_PURGE_TX));
            // Ends only by break or return: a cleared _processData, a failed device check or an
            // exception.
            do
            {
                try
                {
                    // lock serial port access
                    lock (_serialPortAccess)
                    {
                        // a stop took the port while the last line was handed on
                        if (!_processData)
                        {
                            break;
                        }

                        // get serial data
                        tmpBuffer = _ftdie.ReadLine();

                        if (_ftdie.FtStatus != FTDI.FT_STATUS.FT_OK)
                        {
                            // check if connection is still alive
                            if (!checkFTDIConnection())
                            {
                                // ftid error diconnect device
                                btnLoggerStartStop_Click(new Button() { Tag = new DataLoggerCtrl() { Caller = CallerMethod.FTError } }, EventArgs.Empty);
                                // By now the stop path has already run on this thread, including
                                // the switch-off under the re-entered port lock.
                                return;
                            }
                        }
                        
                        // if stop the stop command has been issued end function
                        if (!_processData)
                        {
                            break;
                        }
                        
                        // start watchdog timer
                        if (!_tmrDataTimeout.Enabled && WDMode != WatchDogMode.Disabled)
                        {
                            // The timer is started only while not running, so later passes leave
                            // its count alone; restarting the count is left to WDReset.
                            _tmrDataTimeout.Start();
                            // no wait for the UI thread while holding the port
                            BeginInvoke(new MethodInvoker(() => OnStatusUpdated(_translation.mWatchdogStarted)));
                        }
                    }

                    // outside the lock: its handler waits for the UI thread, which may wait for the port in a stop
                    OnDataReceived(tmpBuffer);
                }
                catch (Exception)
                {
                    // The catch also covers a DataReceived handler that throws, since that call is
                    // inside the try.
                    btnLoggerStartStop_Click(new Button() { Tag = new DataLoggerCtrl() { Caller = CallerMethod.FTError } }, EventArgs.Empty);
                    break;
                }
            }
            while (true);           
        }

        /// <summary>
        /// Tries the switch-on at 115200 baud first and, if the device does not accept it, again at
        /// the hyper rate; either way the port ends at the hyper rate. If the switch-on is accepted
        /// at 115200, the rate is set to hyper and the result is true. If it is refused, the rate
        /// is set to hyper and the second switch-on decides the result. Any failed rate change
        /// returns false with the device closed by setBaudRate.
        /// </summary>
        private bool dataLoggerSTMOn()
        {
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
        /// Sent at whatever rate the port has at that moment, which after a start or a refresh is
        /// the hyper rate.
        /// </summary>
        private bool dataLoggerSTMOff()
        {
            return _ftdie.DataLoggerOff();
        }

        /// <summary>
        /// Lists the first ftdicount entries, one block each, with flags, ID and location ID in
        /// hex, and sends them as one StatusUpdated message.
        /// </summary>
        private void printFTDIDevices(FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList, uint ftdicount)
        {
            StringBuilder msg = new StringBuilder();
            for (uint i = 0; i < ftdicount; i++)
            {
                msg.AppendLine("Device Index: " + i.ToString());
                msg.AppendLine("Flags: " + String.Format("{0:x}", ftdiDeviceList[i].Flags));
                msg.AppendLine("Type: " + ftdiDeviceList[i].Type.ToString());
                msg.AppendLine("ID: " + String.Format("{0:x}", ftdiDeviceList[i].ID));
                msg.AppendLine("Location ID: " + String.Format("{0:x}", ftdiDeviceList[i].LocId));
                msg.AppendLine("Serial Number: " + ftdiDeviceList[i].SerialNumber.ToString());
                msg.AppendLine("Description: " + ftdiDeviceList[i].Description.ToString() + Environment.NewLine);
            }
            OnStatusUpdated(msg.ToString());
        }

        /// <summary>
        /// The button text follows the state in btnLoggerStartStop.Tag, so it stays correct when
        /// the language changes mid-session; the Tag must already be set by Init.
        /// </summary>
        private void updateLayout()
        {
            lblTargetDevice.Text = _translation.mD2xxDeviceAttached;
            btnLoggerStartStop.Text = (((DataLoggerCtrl)this.btnLoggerStartStop.Tag).State == DataLoggerState.Started) ? _translation.sStopDatalogger : _translation.sStartDatalogger;
        }
        
        #endregion

        /// <summary>
        /// components stays null in this control, so only the base disposal runs; the device is
        /// closed by Close, not here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The start button begins disabled until a refresh succeeds, and the
        /// German default texts remain until updateLayout or a start/stop replaces them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(D2XXmanager));
            this.gbSeparateor = new System.Windows.Forms.GroupBox();
            this.btnLoggerStartStop = new System.Windows.Forms.Button();
            this.lblTargetDevice = new System.Windows.Forms.Label();
            this.tbTargetDevice = new System.Windows.Forms.TextBox();
            this.pbLoggerStatus = new System.Windows.Forms.PictureBox();
            this.btnFTDIrefresh = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoggerStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // gbSeparateor
            // 
            this.gbSeparateor.Location = new System.Drawing.Point(263, -2);
            this.gbSeparateor.Name = "gbSeparateor";
            this.gbSeparateor.Size = new System.Drawing.Size(2, 28);
            this.gbSeparateor.TabIndex = 22;
            this.gbSeparateor.TabStop = false;
            // 
            // btnLoggerStartStop
            // 
            this.btnLoggerStartStop.Enabled = false;
            this.btnLoggerStartStop.Location = new System.Drawing.Point(302, 0);
            this.btnLoggerStartStop.Name = "btnLoggerStartStop";
            this.btnLoggerStartStop.Size = new System.Drawing.Size(123, 28);
            this.btnLoggerStartStop.TabIndex = 20;
            this.btnLoggerStartStop.Text = "Daten Logger starten";
            this.btnLoggerStartStop.UseVisualStyleBackColor = true;
            this.btnLoggerStartStop.Click += new System.EventHandler(this.btnLoggerStartStop_Click);
            // 
            // lblTargetDevice
            // 
            this.lblTargetDevice.Location = new System.Drawing.Point(-3, 8);
            this.lblTargetDevice.Name = "lblTargetDevice";
            this.lblTargetDevice.Size = new System.Drawing.Size(111, 13);
            this.lblTargetDevice.TabIndex = 8;
            this.lblTargetDevice.Text = "Gerät angeschlossen:";
            this.lblTargetDevice.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbTargetDevice
            // 
            this.tbTargetDevice.Enabled = false;
            this.tbTargetDevice.Location = new System.Drawing.Point(109, 5);
            this.tbTargetDevice.Name = "tbTargetDevice";
            this.tbTargetDevice.Size = new System.Drawing.Size(110, 20);
            this.tbTargetDevice.TabIndex = 9;
            // 
            // pbLoggerStatus
            // 
            this.pbLoggerStatus.Enabled = false;
            this.pbLoggerStatus.Location = new System.Drawing.Point(275, 6);
            this.pbLoggerStatus.Name = "pbLoggerStatus";
            this.pbLoggerStatus.Size = new System.Drawing.Size(16, 16);
            this.pbLoggerStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLoggerStatus.TabIndex = 21;
            this.pbLoggerStatus.TabStop = false;
            // 
            // btnFTDIrefresh
            // 
            this.btnFTDIrefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnFTDIrefresh.Image")));
            this.btnFTDIrefresh.Location = new System.Drawing.Point(225, 3);
            this.btnFTDIrefresh.Name = "btnFTDIrefresh";
            this.btnFTDIrefresh.Size = new System.Drawing.Size(24, 24);
            this.btnFTDIrefresh.TabIndex = 10;
            this.btnFTDIrefresh.UseVisualStyleBackColor = true;
            this.btnFTDIrefresh.Click += new System.EventHandler(this.btnFTDIrefresh_Click);
            // 
            // D2XXmanager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbSeparateor);
            this.Controls.Add(this.btnLoggerStartStop);
            this.Controls.Add(this.pbLoggerStatus);
            this.Controls.Add(this.tbTargetDevice);
            this.Controls.Add(this.btnFTDIrefresh);
            this.Controls.Add(this.lblTargetDevice);
            this.Name = "D2XXmanager";
            this.Size = new System.Drawing.Size(427, 30);
            ((System.ComponentModel.ISupportInitialize)(this.pbLoggerStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
