/*
 * Event data for a connection status change: the state, a disconnect reason that stays NA unless
 * set, message text and an integer progress.
 */
using System;

namespace BluetoothLE
{
    public class BLE_ConnectionStatusEventArgs : EventArgs
    {
        public BLE_ConnectionState ConnectionState { get; set; }
        public BLE_DisconnectReason DisconnectReason { get; set; } = BLE_DisconnectReason.NA;
        public string Message { get; set; }
        public int Progress { get; set; }
    }
}
