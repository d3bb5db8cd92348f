/*
 * Pairs a byte array with a Length that is set separately from the array's own size.
 */
namespace DalraVel.DalraVel_Proto.SEND_PAYLOAD
{
    public class RawDataPayload
    {
        public byte[] Data { get; set; }
        public int Length { get; set; }
    }

}
