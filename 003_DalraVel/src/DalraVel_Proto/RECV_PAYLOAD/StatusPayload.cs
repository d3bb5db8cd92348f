/*
 * Defines the response status codes and a record that holds a code, a text and raw bytes. The
 * StatusCode members take implicit values counting up from OK at 0, so FD is 14 and NA is 21.
 */
namespace DalraVel.DalraVel_Proto.RECV_PAYLOAD
{
    internal enum StatusCode
    {
        OK,
        F0,
        F1,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        F9,
        FA,
        FB,
        FC,
        FD,
        FT,
        ER,
        IN,
        IY,
        JA,
        NE,
        NA
    }
    /// <summary>
    /// Responze Status
    /// </summary>
    internal class StatusPayload
    {
        public StatusCode StatusCode { get; set; }
        public string StatusText { get; set; }
        public byte[]  StatusData { get; set; }

    }
}
