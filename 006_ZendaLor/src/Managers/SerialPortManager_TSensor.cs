/*
 * The temperature-sensor logger: a serial port chosen by the user, read line by line on its own
 * thread; each "Tn:value" line goes out through DataReceived with its trailing '\r'. With ManualCtrl
 * off the main window starts and stops it together with the drive's logger.
 */
using ZendaLor.DataEntities;
using ZendaLor.Properties;
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Timers.Timer;

namespace ZendaLor.Managers
{
    public class SerialPortManager_TSensor : UserControl
    {
        public event EventHandler<string> DataReceived;
        public event EventHandler DataLoggerStarting;
        public event EventHandler DataLoggerStarted;
        public event EventHandler DataLoggerWDTimedout;
        public event EventHandler<StoppedEventArgs> DataLoggerStopped;
        public event EventHandler<string> StatusUpdated;

        /// <summary>
        /// This is in milliseconds, which the System.Timers.Timer built in Init expects. Its
        /// AutoReset stays at the default true, so once started, Elapsed fires every 600 s until
        /// Stop stops it.
        /// </summary>
        private double _dataTimeout = 600_000; //600 sec
        private SerialPort _serialPort;
        private Translation _translation;
        private Timer _tmrDataTimeout;
        private Thread _readerThread;
        /// <summary>
        /// This is written on the UI thread by Start and Stop and read by the reader thread's loop.
        /// It also serves as the running flag that the Click handler and the guards test.
        /// </summary>
        private volatile bool _processData;

        private Button btnLoggerStartStop;
        private ComboBox cbCOMPorts;
        private Label lblCOMPorts;
        private PictureBox pbLoggerStatus;

        /// <summary>
        /// This is read on the reader thread and on the timer's pool thread, not only on the UI
        /// thread.
        /// </summary>
        public WatchDogMode WDMode { get; set; }

        public bool ManualCtrl
        {
            get { return btnLoggerStartStop.Visible; }
            set { btnLoggerStartStop.Visible = value; }
        }

        public SerialPortManager_TSensor()
        {
            btnLoggerStartStop = new Button { Location = new System.Drawing.Point(193, 1), Size = new System.Drawing.Size(123, 28) };
            cbCOMPorts = new ComboBox { Location = new System.Drawing.Point(61, 4), Size = new System.Drawing.Size(96, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            lblCOMPorts = new Label { Location = new System.Drawing.Point(-1, 7), AutoSize = true, Text = "COM Port:" };
            pbLoggerStatus = new PictureBox { Location = new System.Drawing.Point(166, 7), Size = new System.Drawing.Size(16, 16), SizeMode = PictureBoxSizeMode.StretchImage };
            // One button both starts and stops, choosing by the running flag.
            btnLoggerStartStop.Click += (s, e) => { if (_processData) Stop(); else Start(); };
            // The port list is rebuilt each time it opens, so a port attached after start-up
            // appears.
            cbCOMPorts.DropDown += (s, e) =>
            {
                cbCOMPorts.Items.Clear();
                cbCOMPorts.Items.AddRange(SerialPort.GetPortNames());
            };
            Controls.AddRange(new Control[] { btnLoggerStartStop, cbCOMPorts, lblCOMPorts, pbLoggerStatus });
        }

        /// <summary>
        /// Init must run before Start or Stop, because the port, the translation and the timer are
        /// created only here, not in the constructor.
        /// </summary>
        public void Init(Language lang)
        {
            pbLoggerStatus.Image = Resources.port_off;
            _translation = new Translation();
            _translation.ActiveLanguage = lang;
            btnLoggerStartStop.Text = _translation.sStartDatalogger;
            _serialPort = new SerialPort();
            _tmrDataTimeout = new Timer(_dataTimeout);
            // Elapsed runs on a thread-pool thread. Stop is therefore marshalled to the UI thread
            // with Invoke, while DataLoggerWDTimedout is raised on the pool thread itself.
            _tmrDataTimeout.Elapsed += (s, e) =>
            {
                if (WDMode == WatchDogMode.StopLogger)
                    Invoke(new MethodInvoker(Stop));
                else if (WDMode == WatchDogMode.Alarm)
                    DataLoggerWDTimedout?.Invoke(this, EventArgs.Empty);
            };
        }

        /// <summary>Opens the chosen port and starts reading; does nothing while no port is chosen or it already runs.</summary>
        public void Start()
        {
            // An empty combo text means no port has been picked yet.
            if (_processData || cbCOMPorts.Text == string.Empty)
                return;
            DataLoggerStarting?.Invoke(this, EventArgs.Empty);
            _serialPort.PortName = cbCOMPorts.Text;
            _serialPort.BaudRate = (int)Constants.BAUDRATE.Baud9600;
            // ReadLine splits only at '\n', so a sensor line "T1:23.5\r\n" arrives as "T1:23.5\r".
            _serialPort.NewLine = "\n";
            try
            {
                _serialPort.Open();
            }
            catch (Exception)
            {
                // On failure the running flag stays false, so the control remains stopped and a
                // later Start can retry. DataLoggerStarting has already fired without a matching
                // DataLoggerStarted.
                StatusUpdated?.Invoke(this, _translation.mSerialPortIoError);
                return;
            }
            StatusUpdated?.Invoke(this, _translation.mSerialPortOpenDone);
            _processData = true;
            // As a background thread, the reader does not keep the process alive at exit.
            _readerThread = new Thread(processSerialData) { IsBackground = true };
            _readerThread.Start();
            cbCOMPorts.Enabled = false;
            pbLoggerStatus.Image = Resources.port_on;
            btnLoggerStartStop.Text = _translation.sStopDatalogger;
            DataLoggerStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Closes the port; does nothing while it does not run.</summary>
        public void Stop()
        {
            if (!_processData)
                return;
            // The flag is cleared first, so the reader loop ends once its current ReadLine returns
            // or fails.
            _processData = false;
            // This keeps the watchdog from firing after the logger has stopped.
            _tmrDataTimeout.Stop();
            _serialPort.Close();
            cbCOMPorts.Enabled = true;
            pbLoggerStatus.Image = Resources.port_off;
            btnLoggerStartStop.Text = _translation.sStartDatalogger;
            StatusUpdated?.Invoke(this, _translation.mStoppingDatalogger);
            // Caller is always User here, also when the watchdog's Elapsed handler invoked Stop.
            DataLoggerStopped?.Invoke(this, new StoppedEventArgs() { Caller = CallerMethod.User });
        }

        /// <summary>
        /// This runs on the reader thread, so DataReceived and StatusUpdated handlers are called
        /// off the UI thread and must marshal any UI work themselves.
        /// </summary>
        private void processSerialData()
        {
            while (_processData)
            {
                string line;
                try
                {
                    // Any exception here, such as the port being closed, leaves the loop and ends
                    // the thread.
                    line = _serialPort.ReadLine();
                }
                catch (Exception)
                {
                    break;
                }
                // The watchdog starts once, on the first line received, and only when WDMode is
                // not Disabled. The Enabled check stops later lines from restarting it.
                if (!_tmrDataTimeout.Enabled && WDMode != WatchDogMode.Disabled)
                {
                    _tmrDataTimeout.Start();
                    StatusUpdated?.Invoke(this, _translation.mWatchdogStarted);
                }
                DataReceived?.Invoke(this, line);
            }
        }
    }
}
