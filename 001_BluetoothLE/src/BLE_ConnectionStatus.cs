namespace BluetoothLE {
    /// <summary>
    /// BLE status update
    /// </summary>
    public enum BLE_ConnectionState {
        NA,
        Connecting,
        Established,
        Connected,
        Disconnected
    }

    /// <summary>
    /// BLE status update
    /// </summary>
    public enum BLE_DisconnectReason {
        /// <summary>
        /// NA
        /// </summary>
        NA,
        /// <summary>
        /// Not Ready
        /// </summary>
        NotReady,
        /// <summary>
        /// Access Denied
        /// </summary>
        AccessDenied,
        /// <summary>
        /// Time out
        /// </summary>
        Timeout,
        /// <summary>
        /// Intentional
        /// </summary>
        User
    }
}
