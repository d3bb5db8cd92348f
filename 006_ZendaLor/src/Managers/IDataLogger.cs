/*
 * Sets out what a logger implementation offers its caller: the commands Init, Connect, WDReset and
 * Close; events for received data, starting, started, watchdog timeout, stopped and status text;
 * window-like Visible and Location properties; a watchdog mode; and a DisplayLanguage that can
 * only be set.
 */
using ZendaLor.DataEntities;
using System;
using System.Drawing;

namespace ZendaLor.Managers
{
    public interface IDataLogger
    {
        event EventHandler<string> DataReceived;
        event EventHandler DataLoggerStarting;
        event EventHandler DataLoggerStarted;
        event EventHandler DataLoggerWDTimedout;
        event EventHandler<StoppedEventArgs> DataLoggerStopped;
        event EventHandler<string> StatusUpdated;

        void Init(Language lang);
        void Connect();
        void WDReset();
        void Close();

        bool Visible { get; set; }
        Point Location { get; set; }
        Language DisplayLanguage { set; }

        WatchDogMode WDMode { get; set; }

    }
}
