/*
 * Data handed out by FTDIHandler: the state and reason carried by its connection event, one
 * TargetInfo per device from GetTargets, and the error record kept in LastError.
 */
using System;

namespace FTDI_Handler
{
    public enum FTDIHandler_ConnectionState
    {
        FTDIHandler_CONNSTATE_CONNECTING,
        FTDIHandler_CONNSTATE_CONNECTED,
        FTDIHandler_CONNSTATE_DISCONNECTED
    }

    public enum FTDIHandler_DisconnectReason
    {
        /// <summary>
        /// UNKNOWN also marks events that are not disconnects, such as CONNECTING and CONNECTED.
        /// </summary>
        FTDIHandler_DISCONREASON_UNKNOWN,
        FTDIHandler_DISCONREASON_USER,
        FTDIHandler_DISCONREASON_DEVICE_REMOVED,
        FTDIHandler_DISCONREASON_DEVICE_NOT_FOUND
    }

    public class FTDIHandler_ConnectionStatusEventArgs : EventArgs
    {
        public FTDIHandler_ConnectionState ConnectionState { get; set; }
        public FTDIHandler_DisconnectReason DisconnectReason { get; set; }
    }

    public class TargetInfo
    {
        public int ID { get; set; }
        public string Description { get; set; }
        public string SN { get; set; }
    }

    public class FTDIHandler_Error
    {
        /// <summary>
        /// Both texts start empty rather than null.
        /// </summary>
        public string ErrMessage { get; set; } = string.Empty;
        public string FTDIList { get; set; } = string.Empty;
    }
}
