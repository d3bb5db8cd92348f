/*
 * Replays logged text files as if they came from a live data logger. The start button asks for a
 * folder, then a BackgroundWorker reads every file there in ordinal name order and raises
 * DataReceived once for each line. After each file the worker waits until the resume button is
 * disabled again, by a resume click, a start/stop click or the watchdog, before it moves on. A
 * System.Timers.Timer acts as a watchdog that, depending on WDMode, stops the replay or raises
 * DataLoggerWDTimedout, and WDReset pushes it back. Init must run before the first start, because
 * the reading loop and the stop path use the timer it creates.
 */
using ZendaLor.DataEntities;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.IO.Ports;
using System.Net.Mail;
using System.Net.Security;
using System.Threading;
using System.Timers;
using ZendaLor.Properties;

namespace ZendaLor.Managers
{
    public partial class OfflineDataManager : UserControl, IDataLogger
    {
        #region private
        /// <summary>
        /// Does the reading; every stop path reaches it only through CancelAsync, which it checks
        /// once per line and while waiting between files.
        /// </summary>
        private BackgroundWorker _bwReadOfflineData;
        private System.Timers.Timer _tmrDataTimeout;
        private Translation _translation;
        /// <summary>
        /// Folder the dialog opens at; it is replaced by each folder the user confirms, so the next
        /// start opens on the folder read last.
        /// </summary>
        private string _datasourcedir = @"C:\Users\jdoe\Documents\Examplecorp\DalraVel\DatalogsMain_100053\20200429\16";
        /// <summary>
        /// 1000 * 60 * 10 = 600,000 ms, used both as the timer's first interval and as the value
        /// WDReset writes back.
        /// </summary>
        private double _dataTimeout = (1000.0d * 60 * 10); // 10 minutes
        #endregion
        #region public

        public OfflineDataManager()
        {
            InitializeComponent();
            pbLoggerStatus.Image = Resources.port_off;
            lblCurrentFile.Text = string.Empty;
            _translation = new Translation();
            _bwReadOfflineData = new BackgroundWorker()
            {
                WorkerSupportsCancellation = true,
            };
            _bwReadOfflineData.DoWork += readOfflineData;
        }
        public DataEntities.WatchDogMode WDMode { get; set; }

        public Language DisplayLanguage { set { if (_translation != null) _translation.ActiveLanguage = value; } }

        public event EventHandler<String> DataReceived;

        public event EventHandler DataLoggerStarting;

        public event EventHandler DataLoggerStarted;

        public event EventHandler DataLoggerWDTimedout;

        public event EventHandler<StoppedEventArgs> DataLoggerStopped;

        public event EventHandler<string> StatusUpdated;

        /// <summary>
        /// Stops the watchdog and asks the worker to end; the worker returns at its next line or
        /// while waiting between files, not at once. The button caption and status image are left
        /// as they are.
        /// </summary>
        public void Close()
        {
            if (_tmrDataTimeout != null)
                _tmrDataTimeout.Stop();
            _bwReadOfflineData.CancelAsync();
            return;
        }

        public void Connect()
        {
        }
        /// <summary>
        /// Each call creates a new timer and hooks Elapsed to it.
        /// </summary>
        public void Init(Language lang)
        {
            _translation.ActiveLanguage = lang;
            _tmrDataTimeout = new System.Timers.Timer(_dataTimeout);
            _tmrDataTimeout.Elapsed += _tmrWatchdog_Elapsed;
            btnResumeNextFile.Enabled = false;
        }

        /// <summary>
        /// Writing Interval on a running System.Timers.Timer restarts its count, so each call
        /// grants another full interval. Before Init there is no timer and the call does nothing.
        /// </summary>
        public void WDReset() { if (_tmrDataTimeout != null) _tmrDataTimeout.Interval = _dataTimeout; }
        #endregion
        
        #region private

        /// <summary>
        /// The button caption is the state: the German start caption means idle, and any other text
        /// means running, so the captions here and in the watchdog handler must change together.
        /// </summary>
        private void btnLoggerStartStop_Click(object sender, EventArgs e)
        {
            if (btnLoggerStartStop.Text == "Daten Logger starten")
            {
                if (_bwReadOfflineData.IsBusy) // the last run has not yet seen its cancel: it cannot run again yet
                    return;
                // DataLoggerStarting is raised before the folder dialog, so listeners see it even
                // when the user then cancels the dialog and nothing starts.
                OnDataLoggerStarting();
                var f = new FolderBrowserDialog();
                f.SelectedPath = _datasourcedir;
                f.ShowNewFolderButton = false;
                if (f.ShowDialog() != DialogResult.OK)
                    return;
                _datasourcedir = f.SelectedPath;
                pbLoggerStatus.Image = Resources.port_on;
                btnLoggerStartStop.Text = "Daten Logger stoppen";
                lblCurrentFile.Text = "wait for data ..";
                // The status and DataLoggerStarted events follow RunWorkerAsync, and the first
                // line arrives only after the worker's two-second pause.
                _bwReadOfflineData.RunWorkerAsync();
                OnStatusUpdated(_translation.mStartingDatalogger);
                OnDataLoggerStarted();
            }
            else
            {
                _bwReadOfflineData.CancelAsync();
                OnStatusUpdated(_translation.mStoppingDatalogger);
                // The watchdog is switched off here; the worker starts it again at the first line
                // of the next run.
                _tmrDataTimeout.Enabled = false;
                pbLoggerStatus.Image = Resources.port_off;
                btnLoggerStartStop.Text = "Daten Logger starten";
                var s = new StoppedEventArgs()
                {
                    Caller = CallerMethod.User,
                };

                OnDataloggerStopped(s);
            }
            // Disabling the resume button also releases a worker that is waiting between files, so
            // it moves on and sees the cancel at its next line.
            btnResumeNextFile.Enabled = false;
            return;
        }

        /// <summary>
        /// Runs on the worker thread. Control updates go through Invoke, but DataReceived and
        /// StatusUpdated are raised on this thread, so their handlers run off the UI thread.
        /// </summary>
        private void readOfflineData(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(2000);
            DirectoryInfo d = new DirectoryInfo(_datasourcedir);
            FileInfo[] Files = d.GetFiles();
            // Ordinal comparison orders by character code, so "B.txt" precedes "a.txt" and "log10"
            // precedes "log2".
            Array.Sort(Files, (a, b) => string.CompareOrdinal(a.Name, b.Name)); // in name order, as Windows lists them
            for (int j = 0; j < Files.Length; j++)
            {
                var file = Files[j];
                this.Invoke((MethodInvoker)delegate { lblCurrentFile.Text = file.Name; });
                // Each file is read whole into memory before its first line is sent.
                foreach (var l in File.ReadAllLines(file.FullName))
                {
                    for (int i = 0; i < 100000; i++)
                    {

                    }
                    if (_bwReadOfflineData.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // The timer is started at the first line read when it is off and the mode is
                    // not Disabled; later lines do not reset it, only WDReset does.
                    if ((_tmrDataTimeout.Enabled == false) && WDMode != WatchDogMode.Disabled)
                    {
                        _tmrDataTimeout.Start();
                        OnStatusUpdated(_translation.mWatchdogStarted);
                    }
                    OnDataReceived(l);
                }
                // Pauses after each file: the loop polls until the button is disabled or
                // cancellation is pending.
                this.Invoke((MethodInvoker)delegate { btnResumeNextFile.Enabled = true; });
                while (btnResumeNextFile.Enabled == true)
                {
                    if (_bwReadOfflineData.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                }    
            }
            // Reached only when every file was sent; a cancel returns earlier and leaves the label
            // showing the last file.
            this.Invoke((MethodInvoker)delegate { lblCurrentFile.Text = "no more files"; } );
            return;
        }
        /// <summary>
        /// Raised on a thread-pool thread once per interval, since AutoReset is left on, which is
        /// why control changes here go through Invoke.
        /// </summary>
        private void _tmrWatchdog_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (WDMode == WatchDogMode.StopLogger)
            {
                // In StopLogger mode this does what the stop button does, but with Caller set to
                // Watchdog; disabling the resume button releases a waiting worker so it sees the
                // cancel.
                _bwReadOfflineData.CancelAsync();
                _tmrDataTimeout.Enabled = false;
                this.Invoke((MethodInvoker)delegate
                {
                    pbLoggerStatus.Image = Resources.port_off;
                    btnLoggerStartStop.Text = "Daten Logger starten";
                    btnResumeNextFile.Enabled = false;
                });

                var s = new StoppedEventArgs()
                {
                    Caller = CallerMethod.Watchdog
                };
                OnStatusUpdated(_translation.mStoppingDatalogger);
                OnDataloggerStopped(s);
                return;
            }
            // In Alarm mode the timer stays enabled, so this event repeats every interval until
            // WDReset or a stop.
            if (WDMode == WatchDogMode.Alarm)
            {
                OnDataLoggerWDtimeout();
            }
        }

        /// <summary>
        /// Each On method raises its event only when handlers are attached.
        /// </summary>
        protected virtual void OnDataLoggerWDtimeout()
        {
            if (DataLoggerWDTimedout != null)
                DataLoggerWDTimedout(this, EventArgs.Empty);
        }

        protected virtual void OnDataloggerStopped(StoppedEventArgs sea)
        {
            if (DataLoggerStopped != null)
                DataLoggerStopped(this, sea);
        }

        protected virtual void OnDataLoggerStarting()
        {
            if (DataLoggerStarting != null)
                DataLoggerStarting(this, EventArgs.Empty);
        }
        protected virtual void OnDataLoggerStarted()
        {
            if (DataLoggerStarted != null)
                DataLoggerStarted(this, EventArgs.Empty);
        }

        protected virtual void OnDataReceived(String e)
        {
            if (DataReceived != null)
                DataReceived(this, e);
        }

        protected virtual void OnStatusUpdated(String e)
        {
            if (StatusUpdated != null)
                StatusUpdated(this, e);
        }
        #endregion

        /// <summary>
        /// Disabling the button is the signal the worker polls for before it starts the next file.
        /// </summary>
        private void btnResumeNextFile_Click(object sender, EventArgs e)
        {
            btnResumeNextFile.Enabled = false;
        }
    }
}
