/*
 * Hosts a small Windows Forms control that lets the user pick a serial port and start or stop a
 * data logger on it, reporting progress through string status events. Button clicks, the F5/F6
 * keys, the watchdog timer and reader failures all go through btnLoggerStartStop_Click, and the
 * button's Tag holds the current Started/Stopped state. A start opens the port, switches the
 * device's data output on and launches a background thread that reads lines and raises
 * DataReceived for each one. The reader and a stop share the port under one lock, and the first
 * line after a start arms a watchdog timer that WDReset pushes back. Init must run after the
 * control is placed on a form and before any start.
 */
using ZendaLor.DataEntities;
using ZendaLor.Properties;
using System;
using System.Globalization;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace ZendaLor.Managers
{
    public class SerialPortManager : UserControl, IDataLogger, ISerialPort
    {
        public event EventHandler             <string                            > DataReceived;
        public event EventHandler                                                  DataLoggerStarting;
        public event EventHandler                                                  DataLoggerStarted;
        public event EventHandler                                                  DataLoggerWDTimedout;
        public event EventHandler             <StoppedEventArgs                  > DataLoggerStopped;
        public event EventHandler             <string                            > StatusUpdated;

        void EventCall() { }

        /// <summary>
        /// The button's Enabled flag doubles as the busy flag: true disables the button, which also
        /// makes SerialPortManager_KeyDown ignore F5/F6 until the change finishes. The setter
        /// marshals to the UI thread, because watchdog and reader threads reach it through
        /// btnLoggerStartStop_Click.
        /// </summary>
        private bool stateChangePending
        {
            get 
            {
                return !btnLoggerStartStop.Enabled;
            }
            set
            {
                if (InvokeRequired) 
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        btnLoggerStartStop.Enabled = !value;
                        Update();
                    })); return;
                }
                btnLoggerStartStop.Enabled = !value; Update();
            }
        }

        /// <summary>
        /// Holds only the last part of the port name and is set after each successful start, so it
        /// stays empty until the first one.
        /// </summary>
        public string            LastPortName      { get { return _lastPortName      ; } }

        /// <summary>
        /// Watchdog interval in milliseconds, used both when the timer is created and by WDReset.
        /// </summary>
        private double             _dataTimeout        = 600_000; //600 sec
        private SerialPortEx       _serialPortEx       ;
        private Translation        _translation        ;
        private Timer              _tmrDataTimeout     ;
        private Thread             _readerThread       ;
        /// <summary>
        /// Cleared by stopLogging and polled by the reader loop on another thread; volatile so the
        /// reader sees the change.
        /// </summary>
        private volatile bool      _processData        ;

        /// <summary>
        /// Guards the port between the reader thread's ReadLine and the stop path, so the port is
        /// not closed or written to in the middle of a read.
        /// </summary>
        private object             serialPortAccess    = new object();
        private string             _lastPortName       = string.Empty; 

        private System.ComponentModel.IContainer components = null;
        private Button      btnLoggerStartStop;
        private ComboBox    cbCOMPorts;
        private Label       lblDbgCOMPorts;
        private PictureBox  pbLoggerStatus;

        /// <summary>
        /// Ignored before Init, since _translation is created there; afterwards it relabels the
        /// button for the current state.
        /// </summary>
        public Language     DisplayLanguage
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

        public WatchDogMode WDMode { get; set; }

        /// <summary>
        /// The button starts disabled and is enabled once a port is chosen; DropDownList limits the
        /// combo text to the listed ports.
        /// </summary>
        public SerialPortManager  ()
        {
            InitializeComponent();
            stateChangePending               = true  ;
            btnLoggerStartStop.Enabled       = false ;
            cbCOMPorts        .DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// FindForm must return the parent form here, so Init has to run after the control is added
        /// to one. The Tag object created here is where the logger state lives; the timer is
        /// created but not started, as the reader thread starts it.
        /// </summary>
        public void    Init(Language lang)
        {
            FindForm().KeyDown += SerialPortManager_KeyDown;
            pbLoggerStatus            .Image = Resources.port_off;                                     
            btnLoggerStartStop        .Tag   = new DataLoggerCtrl() { State   = DataLoggerState.Stopped };
           
            _serialPortEx             = new SerialPortEx            ();
            _translation              = new Translation             ();
            _translation.ActiveLanguage = lang;

            _tmrDataTimeout           = new Timer                   (_dataTimeout);
            _tmrDataTimeout.Elapsed  +=                               _tmrWatchdog_Elapsed;
            _processData              = false;
        }
        public void    Connect()
        {

        }

        /// <summary>
        /// Stops the watchdog and tells the reader loop to end, then closes the port; unlike the
        /// stop branch of the click handler it sends no data-output-off command and leaves the
        /// controls as they are.
        /// </summary>
        public void    Close()
        {
            stopLogging();

            if (_serialPortEx != null)
                _serialPortEx.Close();
        }

        /// <summary>
        /// Setting Interval on a running System.Timers.Timer restarts its count, so each call gives
        /// the device another full interval before the watchdog fires; before Init it does nothing.
        /// </summary>
        public void    WDReset()
        {
            if(_tmrDataTimeout != null)
            _tmrDataTimeout.Interval = _dataTimeout;
        }
 
        protected virtual void OnDataLoggerStarting() 
        {
            if (DataLoggerStarting != null)
            DataLoggerStarting(this, EventArgs.Empty);
        }
        protected virtual void OnDataLoggerStarted() 
        {
            if (DataLoggerStarted  != null)
            DataLoggerStarted (this, EventArgs.Empty);
        }
        protected virtual void OnDataLoggerWDtimeout() 
        {
            if(DataLoggerWDTimedout != null)
            DataLoggerWDTimedout(this, EventArgs.Empty);
        }
        protected virtual void OnDataloggerStopped(StoppedEventArgs sea)
        {
            if (DataLoggerStopped != null)
            DataLoggerStopped (this, sea);
        }
        protected virtual void OnDataReceived     (string           e  ) 
        {
            if (DataReceived != null)
            DataReceived (this, e);
        }
        protected virtual void OnStatusUpdated    (string           e  )
        {
            if (StatusUpdated  != null)
            StatusUpdated(this, e);
        }

        /// <summary>
        /// Runs on a thread-pool thread. StopLogger fakes a click tagged Watchdog, so
        /// DataLoggerStopped carries that caller; Alarm only raises the event, and since the timer
        /// repeats, it fires again each interval until WDReset or a stop.
        /// </summary>
        private void _tmrWatchdog_Elapsed   (object       sender, System.Timers.ElapsedEventArgs e)
        {
            if (WDMode == WatchDogMode.StopLogger)
            {
                btnLoggerStartStop_Click(new Button() { Tag = new DataLoggerCtrl() { Caller = CallerMethod.Watchdog } }, EventArgs.Empty);
            }
            else if (WDMode == WatchDogMode.Alarm)
            {
                OnDataLoggerWDtimeout();
            }
        }
        /// <summary>
        /// Toggles on the state stored in btnLoggerStartStop.Tag, while the caller comes from the
        /// sender's own Tag, so synthetic buttons from the watchdog, keys and reader carry their
        /// reason. Example: a watchdog call while Started stops the logger and reports Caller =
        /// Watchdog in DataLoggerStopped.
        /// </summary>
        private void btnLoggerStartStop_Click(object sender, EventArgs e)
        {
            stateChangePending = true;
            CallerMethod caller = ((DataLoggerCtrl)((Button)sender).Tag).Caller;
            DataLoggerState state = DataLoggerState.Undefined;
            // Off the UI thread, as from the watchdog or reader, the Tag is read through Invoke.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    state = ((DataLoggerCtrl)btnLoggerStartStop.Tag).State;
                }));
            }
            else state = ((DataLoggerCtrl)btnLoggerStartStop.Tag).State;


            if (state == DataLoggerState.Started)
            {
                // Taking the lock waits for the reader to leave ReadLine, at most the 500 ms read
                // timeout; once stopLogging has cleared _processData, the reader breaks on its
                // next pass instead of reading again.
                lock (serialPortAccess)
               {
                    stopLogging();

               // The off command is sent before closing because it needs the open port; a failure
               // is only reported, and the port is still closed.
               if (!dataLoggerSTMOff())
               {
                        OnStatusUpdated(_translation.mCannotTurnSTMDataoutputOff);
               }


                    {
                        if (_serialPortEx.IsOpen)
                        {
                            _serialPortEx.Close();
                            OnStatusUpdated(_translation.mSerialPortCloseDone);
                        }
                        else if (caller == CallerMethod.User) 
                        {
                            OnStatusUpdated(_translation.mSerialPortAllreadyDisconnected);
                        }
                    }
                }
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        cbCOMPorts.Enabled = true;
                        btnLoggerStartStop.Text = _translation.sStartDatalogger;
                        pbLoggerStatus.Image = Resources.port_off;
                    }));
                }
                else { cbCOMPorts.Enabled = true; btnLoggerStartStop.Text = _translation.sStartDatalogger; pbLoggerStatus.Image = Resources.port_off; }

               ((DataLoggerCtrl)btnLoggerStartStop.Tag).State = DataLoggerState.Stopped;

                OnStatusUpdated(_translation.mStoppingDatalogger);

                // DataLoggerStopped is raised on whichever thread made the call, so its handlers
                // may run off the UI thread.
                var sea = new StoppedEventArgs() { Caller = caller };

                OnDataloggerStopped(sea);
            }
            else if (caller == CallerMethod.User) // a late watchdog finds the logger stopped and starts nothing
            {
                OnDataLoggerStarting();

               // Controls are used directly in this branch, since a User caller comes from a click
               // or key press on the UI thread.
               _serialPortEx.PortName = cbCOMPorts.Text;
               // The port opens at the hyper rate; dataLoggerSTMOn changes the rate on the open
               // port while it sends the on command.
               _serialPortEx.BaudRate = (int)Constants.BAUDRATE.BaudHyper;
               _serialPortEx.Handshake = Handshake.None;
               _serialPortEx.DataBits = 8;
               _serialPortEx.Parity = Parity.None;
               _serialPortEx.StopBits = StopBits.One;
               _serialPortEx.ReadBufferSize = Constants.SerialPortBufSz;
               _serialPortEx.ReadTimeout = 500; // a read without data ends, so that a stop need not wait for the device

                try
                {
                    _serialPortEx.Open();
                        OnStatusUpdated(_translation.mSerialPortOpenDone);

                    // If the output cannot be switched on, the port is closed again and the state
                    // stays Stopped; the finally clause re-enables the button.
                    if (!dataLoggerSTMOn())
                    {
                        OnStatusUpdated(_translation.mCannotTurnSTMDataoutputOn);
                        _serialPortEx.Close();
                        stateChangePending = false;
                        return;
                    }

                    _lastPortName = System.IO.Path.GetFileName(_serialPortEx.PortName); // goes into log file names: COM3, or ttyUSB0 for /dev/ttyUSB0

                    // The reader thread starts only once the device output is on.
                    startLogging();

                   cbCOMPorts.Enabled = false;
                   pbLoggerStatus.Image = Resources.port_on;
                   btnLoggerStartStop.Text = _translation.sStopDatalogger;
                   ((DataLoggerCtrl)btnLoggerStartStop.Tag).State = DataLoggerState.Started;

                    OnStatusUpdated(_translation.mStartingDatalogger);

                    OnDataLoggerStarted();
                }
                catch (System.IO.IOException)
                {
                    // Either exception leaves the state Stopped, so the next click tries a fresh
                    // start.
                    OnStatusUpdated(_translation.mSerialPortIoError);
                    return;
                }
                catch (UnauthorizedAccessException)
                {
                    OnStatusUpdated(_translation.mSerialPortAccDenied);
                    return;
                }
                finally
                {
                    stateChangePending = false;
                }
            }
            // Reached after a stop, or when a non-user caller finds the logger already stopped.
            stateChangePending = false;
        }

        /// <summary>
        /// Relists the ports each time the list opens and clears the current choice, so a port
        /// plugged in later shows up.
        /// </summary>
        private void cbCOMPorts_DropDown           (object sender, EventArgs e)
        {
            cbCOMPorts.Items.Clear();
            cbCOMPorts.Text = "";
            foreach (string port in SerialPort.GetPortNames())
            {
                cbCOMPorts.Items.Add(port);
            }
        }
        /// <summary>
        /// This handler and the next enable the button for a non-empty selection and disable it
        /// otherwise.
        /// </summary>
        private void cbCOMPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(((ComboBox)sender).Text != "")
                 btnLoggerStartStop.Enabled = true;
            else btnLoggerStartStop.Enabled = false;
        }
        private void cbCOMPorts_DropDownClosed      (object sender, EventArgs e)
        {
            if (((ComboBox)sender).Text != "")
                btnLoggerStartStop.Enabled = true;
            else btnLoggerStartStop.Enabled = false;
        }

        /// <summary>
        /// Only signals the reader and halts the watchdog; it neither waits for the thread nor
        /// closes the port, leaving that to its callers.
        /// </summary>
        private void stopLogging()
        {
            _processData = false;

            if (_tmrDataTimeout != null                  ) 
            if (_tmrDataTimeout.Enabled                  ) 
                _tmrDataTimeout.Stop() ;
        }
        /// <summary>
        /// A background thread does not keep the process alive at exit. _processData is set before
        /// Start so the new thread does not leave on its first check.
        /// </summary>
        private void startLogging()
        {
            _processData = true;

            _readerThread = new Thread(new ThreadStart (processSerialData));
            _readerThread.IsBackground = true;
            _readerThread.Start();
        }
        /// <summary>
        /// Reads lines under the lock but raises DataReceived outside it, so a slow handler does
        /// not hold up a stop. Example: with no data, ReadLine throws after 500 ms, the lock is
        /// released for up to 10 ms, and the loop tries again.
        /// </summary>
        private void processSerialData()
        {
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            
            // Drops bytes that were buffered before the thread started.
            _serialPortEx.DiscardInBuffer();
            _serialPortEx.DiscardOutBuffer();
            while (true)
            {   
                string receivedData = String.Empty;
                try
                {
                    lock (serialPortAccess)
                    {
                        if (_serialPortEx.IsOpen)
                        {
                            try
                            {
                                receivedData = _serialPortEx.ReadLine();
                            }
                            catch (TimeoutException)
                            {
                                Monitor.Wait(serialPortAccess, 10); // no line yet: a stop waiting for the port takes it now
                                continue;
                            }
                        }
                        // Checked after the read, so a line read while a stop is pending is
                        // dropped; after a stop has closed the port, this is where the loop ends.
                        if (!_processData)
                            break;

                        // The watchdog is armed by the first line after a start, not by the start
                        // itself, so a device that never sends anything does not trip it.
                        if (!_tmrDataTimeout.Enabled && WDMode != WatchDogMode.Disabled)
                        {
                            _tmrDataTimeout.Start();
                            BeginInvoke(new MethodInvoker(() => OnStatusUpdated(_translation.mWatchdogStarted))); // no wait for the UI thread while holding the port
                        }

                    }
                    OnDataReceived(receivedData);

                }
                catch (Exception) // a read error or a handler's stops the logger here, outside the lock, as the stop waits for the UI thread
                {
                    btnLoggerStartStop_Click(new Button() { Tag = new DataLoggerCtrl() { Caller = CallerMethod.FTError } }, EventArgs.Empty);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Sends the on command first at 115200 baud and, if that fails, again at the hyper rate,
        /// leaving the port at the hyper rate unless a call throws. Returns false when both tries
        /// fail or an exception occurs.
        /// </summary>
        private bool dataLoggerSTMOn ()
        {
            try
            {
                _serialPortEx.BaudRate = (int)Constants.BAUDRATE.Baud115200;

                if (_serialPortEx.DataLoggerOn())
               {
                    _serialPortEx.BaudRate = (int)Constants.BAUDRATE.BaudHyper;
               }
               else
                {
                    _serialPortEx.BaudRate = (int)Constants.BAUDRATE.BaudHyper;  
                    if (!_serialPortEx.DataLoggerOn())
                    {
                         return false;
                    }
                }
            }
            catch (Exception)
            {
                OnStatusUpdated("TODO: IO Error Translate");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Sent at the port's current rate, which after a start is the hyper rate.
        /// </summary>
        private bool dataLoggerSTMOff()
        {
            return _serialPortEx.DataLoggerOff();
        }
        /// <summary>
        /// Picks the label from the stored state, so a language change during a run still shows the
        /// stop text.
        /// </summary>
        private void updateLayout()
        {
            btnLoggerStartStop.Text = ((DataLoggerCtrl)btnLoggerStartStop.Tag).State == DataLoggerState.Started ? _translation.sStopDatalogger : _translation.sStartDatalogger ;
        }
        /// <summary>
        /// F5 starts only a stopped logger and F6 stops only a running one; other keys, or a
        /// disabled button, do nothing. The synthetic button carries Caller User, which the start
        /// branch requires.
        /// </summary>
        private void SerialPortManager_KeyDown(object sender, KeyEventArgs e)
        {
            if (btnLoggerStartStop.Enabled == false)
                return;

            DataLoggerState state = ((DataLoggerCtrl)btnLoggerStartStop.Tag).State;
            if ((e.KeyData == Keys.F5 && state == DataLoggerState.Stopped) ||
                (e.KeyData == Keys.F6 && state == DataLoggerState.Started)) btnLoggerStartStop_Click(new Button() { Tag = new DataLoggerCtrl() { Caller = CallerMethod.User } }, EventArgs.Empty); 

        }

        /// <summary>
        /// Disposes only the designer's component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer layout; the button's Click and the three combo box events are wired here, so
        /// renaming those handlers means editing this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnLoggerStartStop = new System.Windows.Forms.Button();
            this.cbCOMPorts = new System.Windows.Forms.ComboBox();
            this.lblDbgCOMPorts = new System.Windows.Forms.Label();
            this.pbLoggerStatus = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbLoggerStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // btnLoggerStartStop
            // 
            this.btnLoggerStartStop.Location = new System.Drawing.Point(193, 3);
            this.btnLoggerStartStop.Name = "btnLoggerStartStop";
            this.btnLoggerStartStop.Size = new System.Drawing.Size(123, 28);
            this.btnLoggerStartStop.TabIndex = 17;
            this.btnLoggerStartStop.Text = "Daten Logger starten";
            this.btnLoggerStartStop.UseVisualStyleBackColor = true;
            this.btnLoggerStartStop.Click += new System.EventHandler(this.btnLoggerStartStop_Click);
            // 
            // cbCOMPorts
            // 
            this.cbCOMPorts.FormattingEnabled = true;
            this.cbCOMPorts.Location = new System.Drawing.Point(61, 6);
            this.cbCOMPorts.Name = "cbCOMPorts";
            this.cbCOMPorts.Size = new System.Drawing.Size(96, 21);
            this.cbCOMPorts.TabIndex = 16;
            this.cbCOMPorts.DropDown += new System.EventHandler(this.cbCOMPorts_DropDown);
            this.cbCOMPorts.SelectedIndexChanged += new System.EventHandler(this.cbCOMPorts_SelectedIndexChanged);
            this.cbCOMPorts.DropDownClosed += new System.EventHandler(this.cbCOMPorts_DropDownClosed);
            // 
            // lblDbgCOMPorts
            // 
            this.lblDbgCOMPorts.AutoSize = true;
            this.lblDbgCOMPorts.Location = new System.Drawing.Point(-1, 9);
            this.lblDbgCOMPorts.Name = "lblDbgCOMPorts";
            this.lblDbgCOMPorts.Size = new System.Drawing.Size(56, 13);
            this.lblDbgCOMPorts.TabIndex = 18;
            this.lblDbgCOMPorts.Text = "COM Port:";
            // 
            // pbLoggerStatus
            // 
            this.pbLoggerStatus.Enabled = false;
            this.pbLoggerStatus.Location = new System.Drawing.Point(166, 9);
            this.pbLoggerStatus.Name = "pbLoggerStatus";
            this.pbLoggerStatus.Size = new System.Drawing.Size(16, 16);
            this.pbLoggerStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbLoggerStatus.TabIndex = 19;
            this.pbLoggerStatus.TabStop = false;
            // 
            // SerialPortManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnLoggerStartStop);
            this.Controls.Add(this.cbCOMPorts);
            this.Controls.Add(this.lblDbgCOMPorts);
            this.Controls.Add(this.pbLoggerStatus);
            this.Name = "SerialPortManager";
            this.Size = new System.Drawing.Size(327, 33);
            ((System.ComponentModel.ISupportInitialize)(this.pbLoggerStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region IDataLogger imp
        /// <summary>
        /// Explicit interface members that forward to the control's own Visible and Location.
        /// </summary>
        bool IDataLogger.Visible
        {
            get { return Visible; }
            set
            {
                Visible = value;
            }
        }
        System.Drawing.Point IDataLogger.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }
        #endregion
    }
}
