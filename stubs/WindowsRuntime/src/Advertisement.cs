// Part of the plain Windows Runtime Bluetooth LE stand-in (see BluetoothLEDevice.cs): a running watcher
// advertises every entry of BLE_DEVICES, once a second.
using System.Threading;
using Windows.Foundation;

namespace Windows.Devices.Bluetooth.Advertisement
{
    public enum BluetoothLEScanningMode { Passive, Active }

    public sealed class BluetoothLEAdvertisement
    {
        public string LocalName { get; internal set; }
    }

    public sealed class BluetoothLEAdvertisementReceivedEventArgs
    {
        public ulong BluetoothAddress { get; internal set; }
        public BluetoothLEAdvertisement Advertisement { get; internal set; }
    }

    public sealed class BluetoothLEAdvertisementWatcher
    {
        bool running;

        public BluetoothLEScanningMode ScanningMode { get; set; }
        public BluetoothSignalStrengthFilter SignalStrengthFilter { get; set; } = new BluetoothSignalStrengthFilter();

        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;

        public void Start()
        {
            lock (this)
            {
                if (running) return;
                running = true;
            }
            new Thread(() => { while (advertise()) Thread.Sleep(1000); }) { IsBackground = true }.Start();
        }

        /// <summary>No advertisement is raised once Stop returns (a Received handler may call it too).</summary>
        public void Stop()
        {
            lock (this) running = false;
        }

        /// <summary>
        /// Each pass raises Received for every entry, whatever ScanningMode and
        /// SignalStrengthFilter say, while Windows drops advertisements that the filter rejects.
        /// </summary>
        bool advertise()
        {
            lock (this)
            {
                foreach (var device in AdvertisedDevice.FromEnvironment())
                {
                    if (!running) break;
                    Received?.Invoke(this, new BluetoothLEAdvertisementReceivedEventArgs
                    {
                        BluetoothAddress = device.Address,
                        Advertisement = new BluetoothLEAdvertisement { LocalName = device.LocalName },
                    });
                }
                return running;
            }
        }
    }
}
