namespace DalraVel.DalraVel_Proto.RECV_PAYLOAD
{
    /// <summary>
    /// receiced payload from a pushed message coming from the drive
    /// </summary>
    public class PushStatusMessagePayload
    {
        /// <summary>
        /// Message Identifyer
        /// </summary>
        public uint ID { get; set; }

        /// <summary>
        /// display priority
        /// </summary>
        public byte Priority { get; set; }

        /// <summary>
        /// Color Code displayed by the monitor
        /// </summary>
        public int CollorCode { get; set; }

        /// <summary>
        /// time for displaying the message
        /// </summary>
        public int DisplayTime { get; set; }
        
        /// <summary>
        /// Push Message Payload
        /// </summary>
        public string Text { get; set; }
    }
}
