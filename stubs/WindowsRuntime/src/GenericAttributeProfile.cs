// Part of the plain Windows Runtime Bluetooth LE stand-in (see BluetoothLEDevice.cs): the device's one GATT
// service with its TX and RX characteristics.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Storage.Streams;
using Buffer = Windows.Storage.Streams.Buffer;

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    public enum GattCommunicationStatus { Success, Unreachable }

    public enum GattClientCharacteristicConfigurationDescriptorValue { None, Notify }

    public sealed class GattDeviceServicesResult
    {
        internal GattDeviceServicesResult(IReadOnlyList<GattDeviceService> services) => Services = services;

        public IReadOnlyList<GattDeviceService> Services { get; }
    }

    public sealed class GattCharacteristicsResult
    {
        public GattCommunicationStatus Status { get; internal set; }
        public IReadOnlyList<GattCharacteristic> Characteristics { get; internal set; }
    }

    public sealed class GattWriteResult
    {
        public GattCommunicationStatus Status { get; internal set; }
    }

    public sealed class GattValueChangedEventArgs
    {
        public IBuffer CharacteristicValue { get; internal set; }
    }

    public sealed class GattDeviceService
    {
        readonly GattCharacteristic[] characteristics;

        internal GattDeviceService(Guid uuid, params GattCharacteristic[] characteristics)
        {
            Uuid = uuid;
            this.characteristics = characteristics;
        }

        public Guid Uuid { get; }

        /// <summary>
        /// Always Allowed here, whereas Windows may refuse access.
        /// </summary>
        public Task<DeviceAccessStatus> RequestAccessAsync() => Task.FromResult(DeviceAccessStatus.Allowed);

        /// <summary>
        /// Always Success here, even with the link gone, unlike Windows, which can report
        /// Unreachable.
        /// </summary>
        public Task<GattCharacteristicsResult> GetCharacteristicsAsync(BluetoothCacheMode cacheMode)
            => Task.FromResult(new GattCharacteristicsResult { Status = GattCommunicationStatus.Success, Characteristics = characteristics });
    }

    public sealed class GattCharacteristic
    {
        readonly BluetoothLEDevice device;

        internal GattCharacteristic(BluetoothLEDevice device, Guid uuid)
        {
            this.device = device;
            Uuid = uuid;
        }

        public Guid Uuid { get; }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// The value is ignored: None starts notifications here too, whereas on Windows it stops
        /// them.
        /// </summary>
        public Task<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            if (device.ConnectionStatus != BluetoothConnectionStatus.Connected)
                return Task.FromResult(GattCommunicationStatus.Unreachable);
            device.Notify(this);
            return Task.FromResult(GattCommunicationStatus.Success);
        }

        /// <summary>Sends the bytes; Unreachable when the link is gone.</summary>
        public Task<GattWriteResult> WriteValueWithResultAsync(IBuffer value)
        {
            bool sent = device.ConnectionStatus == BluetoothConnectionStatus.Connected && device.Send(((Buffer)value).Data);
            return Task.FromResult(new GattWriteResult { Status = sent ? GattCommunicationStatus.Success : GattCommunicationStatus.Unreachable });
        }

        internal void OnValueChanged(byte[] data)
            => ValueChanged?.Invoke(this, new GattValueChangedEventArgs { CharacteristicValue = new Buffer(data) });
    }
}
