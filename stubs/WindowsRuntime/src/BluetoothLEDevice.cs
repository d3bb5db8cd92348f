// Plain stand-in for the Windows Runtime Bluetooth LE API (Windows.Devices.Bluetooth and the namespaces beside it),
// which is not available under Mono: only the types and members that 001_BluetoothLE calls.
// The advertised devices come from the environment variable BLE_DEVICES: entries separated by ';', each
//     LocalName,Address(12 hex digits),ServiceUuid,TxUuid,RxUuid,host:port
// A device's link is a TCP connection to its host:port on this machine; whatever listens there plays the device.
// A write to TX sends the bytes, bytes that arrive raise ValueChanged on RX in pieces of at most 20 bytes once
// notifications are on. It answers no protocol itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth.GenericAttributeProfile;

namespace Windows.Devices.Bluetooth
{
    public enum BluetoothConnectionStatus { Disconnected, Connected }

    public enum BluetoothCacheMode { Cached, Uncached }

    public sealed class BluetoothSignalStrengthFilter
    {
        public short? InRangeThresholdInDBm { get; set; }
        public short? OutOfRangeThresholdInDBm { get; set; }
        public TimeSpan? OutOfRangeTimeout { get; set; }
        public TimeSpan? SamplingInterval { get; set; }
    }

    /// <summary>One entry of BLE_DEVICES.</summary>
    internal sealed class AdvertisedDevice
    {
        public string LocalName, Host;
        public ulong Address;
        public Guid Service, Tx, Rx;
        public int Port;

        public static List<AdvertisedDevice> FromEnvironment()
        {
            var devices = new List<AdvertisedDevice>();
            foreach (var entry in (Environment.GetEnvironmentVariable("BLE_DEVICES") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var f = entry.Split(',');
                int colon = f[5].LastIndexOf(':');
                devices.Add(new AdvertisedDevice
                {
                    LocalName = f[0],
                    Address = Convert.ToUInt64(f[1].Replace(":", ""), 16),
                    Service = Guid.Parse(f[2]),
                    Tx = Guid.Parse(f[3]),
                    Rx = Guid.Parse(f[4]),
                    Host = f[5].Substring(0, colon),
                    Port = int.Parse(f[5].Substring(colon + 1)),
                });
            }
            return devices;
        }
    }

    public sealed class BluetoothLEDevice : IDisposable
    {
        // as on Windows, every caller of one address shares the one link while it lasts
        static readonly Dictionary<ulong, BluetoothLEDevice> links = new Dictionary<ulong, BluetoothLEDevice>();

        readonly AdvertisedDevice device;
        readonly TcpClient client;
        readonly GattDeviceService service;
        volatile bool connected = true;
        Thread notifier;

        BluetoothLEDevice(AdvertisedDevice device, TcpClient client)
        {
            this.device = device;
            this.client = client;
            service = new GattDeviceService(device.Service,
                new GattCharacteristic(this, device.Tx), new GattCharacteristic(this, device.Rx));
        }

        public string DeviceId => "BluetoothLE#BluetoothLE00:00:00:00:00:00-" + Regex.Replace(device.Address.ToString("x12"), "(..)(?!$)", "$1:");

        public BluetoothConnectionStatus ConnectionStatus => connected ? BluetoothConnectionStatus.Connected : BluetoothConnectionStatus.Disconnected;

        /// <summary>Connects to the advertised device of that address; null when there is none or it does not answer.</summary>
        public static Task<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            lock (links)
            {
                if (links.TryGetValue(bluetoothAddress, out var link) && link.connected)
                    return Task.FromResult(link);
                var device = AdvertisedDevice.FromEnvironment().FirstOrDefault(d => d.Address == bluetoothAddress);
                if (device == null)
                    return Task.FromResult<BluetoothLEDevice>(null);
                try
                {
                    link = new BluetoothLEDevice(device, new TcpClient(device.Host, device.Port));
                }
                catch (SocketException)
                {
                    return Task.FromResult<BluetoothLEDevice>(null);
                }
                links[bluetoothAddress] = link;
                return Task.FromResult(link);
            }
        }

        /// <summary>The id ends with the device's address ("...-aa:bb:cc:dd:ee:ff").</summary>
        public static Task<BluetoothLEDevice> FromIdAsync(string deviceId)
            => FromBluetoothAddressAsync(Convert.ToUInt64(deviceId.Substring(deviceId.LastIndexOf('-') + 1).Replace(":", ""), 16));

        public Task<GattDeviceServicesResult> GetGattServicesAsync(BluetoothCacheMode cacheMode)
            => Task.FromResult(new GattDeviceServicesResult(connected ? new[] { service } : new GattDeviceService[0]));

        /// <summary>False when the link is gone.</summary>
        internal bool Send(byte[] data)
        {
            try
            {
                lock (client) client.GetStream().Write(data, 0, data.Length);
            }
            catch (Exception)
            {
                connected = false;
                return false;
            }
            return true;
        }

        /// <summary>From now on, the bytes that arrive are notified on rx.</summary>
        internal void Notify(GattCharacteristic rx)
        {
            if (notifier != null) return;
            notifier = new Thread(() =>
            {
                var piece = new byte[20];
                try
                {
                    int n;
                    while ((n = client.GetStream().Read(piece, 0, piece.Length)) > 0)
                        rx.OnValueChanged(piece.Take(n).ToArray());
                }
                catch (Exception) { } // the link is gone
                connected = false;
            }) { IsBackground = true };
            notifier.Start();
        }

        public void Dispose()
        {
            connected = false;
            client.Close();
        }
    }
}
