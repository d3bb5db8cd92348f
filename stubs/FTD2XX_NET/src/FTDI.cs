/*
 * Plain stand-in for FTDI's managed D2XX wrapper (namespace FTD2XX_NET, class FTDI): no FTDI chip and
 * no driver are on these machines. It replaces the chip and its driver only and answers no protocol
 * of its own: each attached device is a TCP endpoint on this machine where something plays the device.
 * The attached devices come from the environment variable FTD2XX_DEVICES, read whenever the device
 * list is asked for: entries separated by ';', each "SerialNumber,Description,host:port".
 * Line settings (baud, data bits, parity, flow control, latency, timeouts, bit mode) are kept only.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

namespace FTD2XX_NET
{
    public class FTDI
    {
        /// <summary>
        /// Only five members, numbered 0 to 4 in order; the real FT_STATUS has more
        /// (FT_INVALID_HANDLE is 1 there), so every member but FT_OK carries another number than in
        /// FTDI's wrapper.
        /// </summary>
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
            FT_OTHER_ERROR
        }

        public class FT_DATA_BITS
        {
            public const byte FT_BITS_8 = 8;
        }

        public class FT_STOP_BITS
        {
            public const byte FT_STOP_BITS_1 = 0;
        }

        public class FT_PARITY
        {
            public const byte FT_PARITY_NONE = 0;
            public const byte FT_PARITY_EVEN = 2;
        }

        public class FT_PURGE
        {
            public const byte FT_PURGE_RX = 1;
            public const byte FT_PURGE_TX = 2;
        }

        public class FT_DEVICE_INFO_NODE
        {
            public uint Flags;
            public uint Type;
            public uint ID;
            public uint LocId;
            public string SerialNumber;
            public string Description;
            public IntPtr ftHandle;
        }

        public class FT_XSERIES_EEPROM_STRUCTURE
        {
            public byte IsVCP;
        }

        private class Entry
        {
            public string SerialNumber, Description, Host;
            public int Port;
        }

        private Entry _entry;
        private TcpClient _client;
        private NetworkStream _stream;
        private readonly List<byte> _rx = new List<byte>();
        private bool _lost;
        private uint _readTimeout, _writeTimeout, _baudRate = 9600;
        private byte _dataBits = 8, _stopBits, _parity, _latency = 16, _bitMask, _bitMode;
        private ushort _flowControl;

        /// <summary>
        /// Loads nothing; the real constructor loads the D2XX driver library.
        /// </summary>
        public FTDI()
        {
        }

        public bool IsOpen => _client != null;

        private static List<Entry> ReadDevices()
        {
            var list = new List<Entry>();
            string setting = Environment.GetEnvironmentVariable("FTD2XX_DEVICES") ?? string.Empty;
            foreach (string item in setting.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int first = item.IndexOf(','), last = item.LastIndexOf(',');
                int colon = item.LastIndexOf(':');
                if (first < 0 || last <= first || colon <= last)
                    continue;
                int port;
                if (!int.TryParse(item.Substring(colon + 1), out port))
                    continue;
                list.Add(new Entry
                {
                    SerialNumber = item.Substring(0, first).Trim(),
                    Description = item.Substring(first + 1, last - first - 1),
                    Host = item.Substring(last + 1, colon - last - 1).Trim(),
                    Port = port
                });
            }
            return list;
        }

        public FT_STATUS GetNumberOfDevices(ref uint devcount)
        {
            devcount = (uint)ReadDevices().Count;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            List<Entry> devices = ReadDevices();
            for (int i = 0; i < devices.Count && i < devicelist.Length; i++)
            {
                // Only SerialNumber and Description are filled; Flags, Type, ID, LocId and
                // ftHandle keep their defaults, where the real wrapper fills them from the driver.
                // Entries beyond the array's length are left out.
                devicelist[i] = new FT_DEVICE_INFO_NODE
                {
                    SerialNumber = devices[i].SerialNumber,
                    Description = devices[i].Description
                };
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            return Open(ReadDevices().Find(d => d.SerialNumber == serialnumber));
        }

        public FT_STATUS OpenByDescription(string description)
        {
            return Open(ReadDevices().Find(d => d.Description == description));
        }

        private FT_STATUS Open(Entry entry)
        {
            Close();
            if (entry == null)
                return FT_STATUS.FT_DEVICE_NOT_FOUND;
            var client = new TcpClient();
            try
            {
                client.Connect(entry.Host, entry.Port);
            }
            catch (SocketException)
            {
                client.Close();
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            }
            client.NoDelay = true;
            lock (_rx)
            {
                _rx.Clear();
                _lost = false;
                _entry = entry;
                _client = client;
                _stream = client.GetStream();
            }
            var stream = _stream;
            new Thread(() => Receive(stream)) { IsBackground = true, Name = "FTD2XX " + entry.SerialNumber }.Start();
            return FT_STATUS.FT_OK;
        }

        // Moves whatever the far end sends into the receive queue, until the connection ends.
        private void Receive(NetworkStream stream)
        {
            var buf = new byte[4096];
            int n;
            try
            {
                while ((n = stream.Read(buf, 0, buf.Length)) > 0)
                {
                    lock (_rx)
                    {
                        for (int i = 0; i < n; i++)
                            _rx.Add(buf[i]);
                        Monitor.PulseAll(_rx);
                    }
                }
            }
            catch (Exception) { } // the connection was lost or closed
            lock (_rx)
            {
                if (_stream == stream)
                    _lost = true;
                Monitor.PulseAll(_rx);
            }
        }

        public FT_STATUS Close()
        {
            lock (_rx)
            {
                if (_client == null)
                    return FT_STATUS.FT_DEVICE_NOT_OPENED;
                _client.Close();
                _client = null;
                _stream = null;
                _entry = null;
                _rx.Clear();
                Monitor.PulseAll(_rx);
            }
            return FT_STATUS.FT_OK;
        }

        // FT_OK while the device is open and its connection is still there.
        private FT_STATUS State()
        {
            if (_client == null)
                return FT_STATUS.FT_DEVICE_NOT_OPENED;
            return _lost ? FT_STATUS.FT_IO_ERROR : FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            NetworkStream stream;
            lock (_rx)
            {
                FT_STATUS status = State();
                if (status != FT_STATUS.FT_OK)
                    return status;
                stream = _stream;
            }
            try
            {
                // The write goes straight to the socket and never uses _writeTimeout, while the
                // real Write is bounded by the write timeout set with SetTimeouts.
                stream.Write(dataBuffer, 0, numBytesToWrite);
            }
            catch (Exception)
            {
                lock (_rx) _lost = true;
                return FT_STATUS.FT_IO_ERROR;
            }
            numBytesWritten = (uint)numBytesToWrite;
            return FT_STATUS.FT_OK;
        }

        // Waits until numBytesToRead bytes have arrived or the read timeout (0: none) has passed.
        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            lock (_rx)
            {
                DateTime end = DateTime.UtcNow.AddMilliseconds(_readTimeout);
                while (State() == FT_STATUS.FT_OK && _rx.Count < numBytesToRead)
                {
                    if (_readTimeout == 0)
                        Monitor.Wait(_rx);
                    else
                    {
                        TimeSpan left = end - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero || !Monitor.Wait(_rx, left))
                            break;
                    }
                }
                FT_STATUS status = State();
                if (status != FT_STATUS.FT_OK)
                    return status;
                int count = (int)Math.Min(numBytesToRead, (uint)_rx.Count);
                _rx.CopyTo(0, dataBuffer, 0, count);
                _rx.RemoveRange(0, count);
                numBytesRead = (uint)count;
            }
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint rxQueue)
        {
            lock (_rx)
            {
                rxQueue = (uint)_rx.Count;
                return State();
            }
        }

        public FT_STATUS Purge(uint purgemask)
        {
            lock (_rx)
            {
                // The TX flag is ignored: written bytes have already gone to the endpoint, so
                // there is no transmit queue to purge as the chip has.
                if ((purgemask & FT_PURGE.FT_PURGE_RX) != 0)
                    _rx.Clear();
                return State();
            }
        }

        public FT_STATUS SetBaudRate(uint BaudRate)
        {
            _baudRate = BaudRate;
            return State();
        }

        public FT_STATUS SetDataCharacteristics(byte DataBits, byte StopBits, byte Parity)
        {
            _dataBits = DataBits;
            _stopBits = StopBits;
            _parity = Parity;
            return State();
        }

        public FT_STATUS SetFlowControl(ushort FlowControl, byte Xon, byte Xoff)
        {
            _flowControl = FlowControl;
            return State();
        }

        public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout)
        {
            lock (_rx)
            {
                _readTimeout = ReadTimeout;
                _writeTimeout = WriteTimeout;
                return State();
            }
        }

        public FT_STATUS SetLatency(byte Latency)
        {
            _latency = Latency;
            return State();
        }

        // The bit mode drives the CBUS pins of the chip: kept, it changes nothing here.
        public FT_STATUS SetBitMode(byte ucMask, byte ucBitMode)
        {
            _bitMask = ucMask;
            _bitMode = ucBitMode;
            return State();
        }

        // The endpoint where the device is played stands for its COM port.
        public FT_STATUS GetCOMPort(out string ComPortName)
        {
            ComPortName = string.Empty;
            lock (_rx)
            {
                FT_STATUS status = State();
                if (status == FT_STATUS.FT_OK)
                    ComPortName = _entry.Host + ":" + _entry.Port;
                return status;
            }
        }

        public FT_STATUS GetDescription(out string Description)
        {
            Description = string.Empty;
            lock (_rx)
            {
                FT_STATUS status = State();
                if (status == FT_STATUS.FT_OK)
                    Description = _entry.Description;
                return status;
            }
        }

        // The stand-in's devices use the D2XX driver, not a virtual COM port.
        public FT_STATUS ReadXSeriesEEPROM(FT_XSERIES_EEPROM_STRUCTURE ee232x)
        {
            ee232x.IsVCP = 0;
            return State();
        }
    }
}
