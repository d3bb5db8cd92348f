/*
 * Shared BLE timing and receive buffer settings; the connection timeout and buffer length are
 * writable statics, not constants.
 */
namespace BluetoothLE
{
    public static class Constants
    {
        public const uint BLE_RECV_TIMEOUT = 300;//milliseconds
        public static uint BLE_CONNECTION_TIMEOUT = 5;//seconds
        public static uint BLE_RX_BUFFER_LENGTH = 4096;
    }
}
