namespace BluetoothLE {
    /// <summary>
    /// BLE status update
    /// </summary>
    public enum BLE_STATUS {
        /// <summary>
        /// The blue tooth l e_ ok
        /// </summary>
        BLE_OK = 0,

        /// <summary>
        /// The blue tooth l e_ notconnected
        /// </summary>
        BLE_NOTCONNECTED = 1,

        /// <summary>
        /// The blue tooth l e_ i o_ error
        /// </summary>
        BLE_IO_ERROR
    }
}
