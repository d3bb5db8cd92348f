/*
 * Tells a DataLoggerStopped handler who stopped the logger, such as the user or the watchdog.
 */
using ZendaLor.DataEntities;
using System;

namespace ZendaLor.Managers
{
    public class StoppedEventArgs : EventArgs
    {
        public CallerMethod Caller
        {
            get;
            set;
        }
    }
}
