/*
 * Plain mutable records that each hold one parsed record of Atmel generic, Intel HEX or S-record
 * data, with a fixed-size data buffer allocated up front.
 */
namespace LibGIS.Net
{
    public class AtmelGenericStructure
    {
        public uint address;
        public ushort data;
    }

    public class IntelHexStructure
    {
        public ushort address;
        public int dataLen;
        public int type;
        public byte checksum;
        public byte[] data = new byte[256];
    }

    public class SRecordStructure
    {
        public uint address;
        public int dataLen;
        public int type;
        public byte checksum;
        public byte[] data = new byte[32];
    }
}
