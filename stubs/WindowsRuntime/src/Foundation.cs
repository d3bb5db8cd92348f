// Part of the plain Windows Runtime Bluetooth LE stand-in (see BluetoothLEDevice.cs): the small types around it.
using System.IO;

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.Devices.Enumeration
{
    public enum DeviceAccessStatus { Unspecified, Allowed }
}

namespace Windows.Storage.Streams
{
    public enum ByteOrder { LittleEndian, BigEndian }

    public interface IBuffer
    {
    }

    internal sealed class Buffer : IBuffer
    {
        public Buffer(byte[] data) => Data = data;
        public byte[] Data { get; }
    }

    public sealed class DataWriter
    {
        MemoryStream bytes = new MemoryStream();

        public ByteOrder ByteOrder { get; set; }

        public void WriteBytes(byte[] value) => bytes.Write(value, 0, value.Length);

        public IBuffer DetachBuffer()
        {
            var buffer = new Buffer(bytes.ToArray());
            bytes = new MemoryStream();
            return buffer;
        }
    }
}

namespace Windows.Security.Cryptography
{
    public static class CryptographicBuffer
    {
        /// <summary>
        /// Only a buffer made by this stub's DataWriter passes the cast, whereas Windows copies any
        /// IBuffer.
        /// </summary>
        public static void CopyToByteArray(Storage.Streams.IBuffer buffer, out byte[] value)
            => value = (byte[])((Storage.Streams.Buffer)buffer).Data.Clone();
    }
}
