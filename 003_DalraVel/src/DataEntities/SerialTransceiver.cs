/*
 * Bundles the write, read and flush delegates of one serial endpoint into a single object. Any
 * delegate that is never assigned stays null.
 */
using DalraVel.Enums;
using DalraVel.Interfaces;

namespace DalraVel.DataEntities
{
    public class SerialTransceiver
    {
        public SerialEndpointDelegates.EndPointWriteDelegate Write { get; set; }
        public SerialEndpointDelegates.EndPointReadDelegate ReadAvailable { get; set; }
        public SerialEndpointDelegates.EndPointFlushDelegate Flush { get; set; }

    }
}
