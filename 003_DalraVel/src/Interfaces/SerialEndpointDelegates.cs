/*
 * Declares delegate types to flush, read from, write to and check the connection of a serial
 * endpoint.
 */
using DalraVel.Enums;

namespace DalraVel.Interfaces
{
    public class SerialEndpointDelegates
    {
        public delegate void EndPointFlushDelegate();
        /// <summary>
        /// The buffer is passed by ref, so the callee may replace the whole array, not just fill
        /// it.
        /// </summary>
        public delegate MI_STATUS EndPointReadDelegate(ref byte[] data);
        public delegate MI_STATUS EndPointWriteDelegate(byte[] data);
        public delegate bool IsEndPointConnected();
    }
}
