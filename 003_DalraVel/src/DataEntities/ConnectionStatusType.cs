/*
 * Defines event arguments that carry a connection state, a message and a progress value, plus the
 * state enum, whose default is NA (0).
 */
using System;

namespace DalraVel.DataEntities
{
    public class ConnectionStatusEventArgs1 : EventArgs
    {
        public ConnectionStatusType ConnectionStatus { get; set; }
        public string Message { get; set; }
        public int Progress { get; set; }
    }

    public enum ConnectionStatusType
    {
        NA = 0,
        Connecting,
        Connected,
        Disconnected
    }
}
