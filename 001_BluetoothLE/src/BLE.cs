/*
 * Connects a Windows PC to one Bluetooth LE peripheral and exposes it as a byte stream, with a
 * ring buffer on the receive side. ConnectAsync runs connectBLEasync on a background thread, which
 * calls connectEP up to 25 times; connectEP starts five advertisement watchers whose shared
 * handler, OnAdvertisementReceived, sets _bluetoothLeDevice once an advertisement's local name
 * (and optionally its address prefix) matches the endpoint info. Connect instead polls
 * BluetoothLEDevice.FromIdAsync with a built id string. Either path then calls
 * subscribeToCharacteristics, which finds the GATT service and the RX/TX characteristics, enables
 * RX notifications and hooks Characteristic_ValueChanged to fill rxbuffer for Read. Progress and
 * failures are reported through ConnectionStatusChanged, and the shared _cancel flag set by
 * Disconnect ends the polling loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Windows.Devices.Enumeration;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.Security.Cryptography;
using System.Diagnostics;
using BluetoothLE.DataEntities;
using System.Runtime.InteropServices.WindowsRuntime;

namespace BluetoothLE
{
    public class BLE
    {
        //***********Variables**************************

        private GattDeviceService _gattDeviceService = null;
        /// <summary>
        /// Characteristic the peripheral notifies on; its ValueChanged events feed rxbuffer. It
        /// stays null until subscribeToCharacteristics finds a characteristic whose uppercase UUID
        /// string equals Characteristics_RX.
        /// </summary>
        private GattCharacteristic _characteristicsRX = null;
        /// <summary>
        /// Characteristic that Write sends to; while it is null, Write returns BLE_NOTCONNECTED
        /// without touching the radio.
        /// </summary>
        private GattCharacteristic _characteristicsTX = null;
        /// <summary>
        /// Set by OnAdvertisementReceived on the scan path or by connectBLE on the id path; the
        /// polling loops treat a non-null value as the signal that the device was found.
        /// </summary>
        BluetoothLEDevice _bluetoothLeDevice = null;

        /// <summary>
        /// Text log of advertisements seen, appended by OnAdvertisementReceived and emptied
        /// whenever a polling loop republishes it in a status message.
        /// </summary>
        private string advertised_bledevices = string.Empty;
        /// <summary>
        /// Each field initialised from 0x00 boxes its own object, so this lock is a different
        /// object from rx_ble_lck.
        /// </summary>
        private object advertised_bledevices_lck = 0x00;

        /// <summary>
        /// Holds the found device's BluetoothLEDevice.DeviceId rather than a value taken from
        /// MAC_Dst; it is null until the first successful find and is not cleared by Disconnect.
        /// </summary>
        public string ConnectedMAC { get; private set; } = null;

        /// <summary>
        /// True if the target device is  connected
        /// </summary>
        public bool IsTargetConnected
        {
            get {
                // All four checks are needed: a device can be found while subscription fails and
                // leaves a characteristic null, or the link can drop later while the references
                // remain.
                return (_bluetoothLeDevice is not null && _characteristicsTX is not null && _characteristicsRX is not null && _bluetoothLeDevice.ConnectionStatus == BluetoothConnectionStatus.Connected);
            }
            private set 
            {
                // Only false has an effect: it drops the device and both characteristic references
                // so the getter reports false. Assigning true does nothing, and nothing is
                // disposed here.
                if (!value)
                {
                    _bluetoothLeDevice= null;
                    _characteristicsTX = null;
                    _characteristicsRX = null;
                }
            }
        }

        /// <summary>
        /// Matching data read on each use: Name and MAC_Dst in OnAdvertisementReceived, GAT_UUID
        /// and Characteristics_RX/TX in subscribeToCharacteristics, and MAC_Src and MAC_Dst in
        /// Connect.
        /// </summary>
        private BleEndPointInfo _bleEPInfo;

        /// <summary>
        /// Only one attempt runs at a time. ConnectAsync and Connect replace this thread only when
        /// it is not alive, because a Thread that has finished cannot be started again.
        /// </summary>
        private Thread _connectThread;

        /// <summary>
        /// Guards rxbuffer, rx_wr and rx_rd against concurrent use by the notification handler,
        /// Read and Purge.
        /// </summary>
        private object rx_ble_lck = 0x00;
        byte[] rxbuffer = new byte[Constants.BLE_RX_BUFFER_LENGTH];
        /// <summary>
        /// rx_wr is the next slot to fill and rx_rd the next to read, and equal indexes mean empty.
        /// Either index can end at rxbuffer.Length instead of 0 after a copy that stops exactly at
        /// the end; the next wrap then copies a zero-length tail and carries on from 0.
        /// </summary>
        private int rx_wr, rx_rd;

        /// <summary>
        /// Set by Disconnect and cleared by ConnectAsync and Connect; connectBLE, connectBLEasync
        /// and connectEP check it between steps to stop early.
        /// </summary>
        private bool _cancel = false;

        /// <summary>
        /// Available bytes in the receive buffer
        /// </summary>
        public int RxBytesAvailable
        {
            get
            {
                // Counts the bytes between read and write index, allowing for wrap-around. For
                // example, with length 10, rx_rd 7 and rx_wr 3, it returns 3 + (10 - 7) = 6. Read
                // and Characteristic_ValueChanged call it while holding rx_ble_lck.
                if (rx_wr > rx_rd)
                    return rx_wr - rx_rd;
                else if (rx_rd > rx_wr)
                    return rx_wr + (rxbuffer.Length - rx_rd);
                else
                    return 0;
            }
        }
 

        /// <summary>
        /// Event that is raised when connetion status changed
        /// </summary>
        public event EventHandler<BLE_ConnectionStatusEventArgs> ConnectionStatusChanged;

        /// <summary>
        /// Data Received Event
        /// </summary>
        public event EventHandler DataReceived;

        /// <summary>
        /// RX Buffer Overflow
        /// </summary>
        public event EventHandler RXBufferOverflow;

        //***********************************************


        //***********Funtions****************************

        /// <summary>
        /// Constructor.
        /// Init the radio and data structure.
        /// </summary>
        public BLE(BleEndPointInfo bleEPInfo)
        {
            _bleEPInfo = bleEPInfo;
            // The thread is only prepared here; no scanning starts until ConnectAsync or Connect
            // is called.
            _connectThread = new Thread(connectBLEasync);
            _connectThread.IsBackground = true;
        }
        /// <summary>
        /// Later matches see the new value because _bleEPInfo is read fresh each time, including by
        /// an attempt that is already running.
        /// </summary>
        public void SetEndPointInfo(BleEndPointInfo bleEPInfo) => _bleEPInfo = bleEPInfo;



        /// <summary>
        /// Start the connection thread (scan for advertisements) if it is not already running.
        /// </summary>
        public void ConnectAsync()
        {
            // Cleared first so an earlier Disconnect does not stop the new attempt; if an attempt
            // is still alive, this call only lets it continue.
            _cancel = false;
            if (!_connectThread.IsAlive)
            {
                // A new Thread object is needed each time because a finished thread cannot be
                // restarted.
                _connectThread = new Thread(connectBLEasync);
                _connectThread.IsBackground = true;
                _connectThread.Start();
            }
        }

        public void Connect()
        {
            _cancel = false;
            if (!_connectThread.IsAlive)
            {
                // Looks the device up by id instead of scanning. The thread body blocks on
                // connectBLE with Wait, so the thread stays alive until the lookup and the
                // subscription finish.
                _connectThread = new Thread(id => connectBLE(id).Wait());
                _connectThread.IsBackground = true;
                // The id is built from MAC_Src and MAC_Dst, passed as the thread's start argument
                // and cast back to string in connectBLE.
                _connectThread.Start($"BluetoothLE#BluetoothLE{_bleEPInfo.MAC_Src}-{_bleEPInfo.MAC_Dst}");
            }
        }

        /// <summary>
        /// Stop connecting, unsubscribe from RX and let the device go.
        /// </summary>
        public void Disconnect()
        {
            // Set before anything else so running polling loops see it on their next pass and stop
            // retrying.
            _cancel = true;
            if (_characteristicsRX is not null)
                _characteristicsRX.ValueChanged -= Characteristic_ValueChanged;
            _bluetoothLeDevice?.Dispose();
            // Clears the device and characteristic references. The Disconnected/User event below
            // is raised even if nothing was connected.
            IsTargetConnected = false;
            OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
            {
                ConnectionState = BLE_ConnectionState.Disconnected,
                DisconnectReason = BLE_DisconnectReason.User,
                Message = "Disconnected by user",
            });
        }

        /// <summary>
        /// Establish connection with available peripheral device (Asynchronously)
        /// </summary>
        async Task connectBLE(object device_id)
        {            
            // Retries the lookup once a second until it yields a device, _cancel is set or more
            // than Constants.BLE_CONNECTION_TIMEOUT seconds pass. Progress counts the lookups: the
            // first status event carries 0, the next 1, and so on.
            _bluetoothLeDevice = await BluetoothLEDevice.FromIdAsync((string)device_id);
            int retry_num = 0;
            Stopwatch sw = Stopwatch.StartNew();
            while (_bluetoothLeDevice is null && !_cancel)
            {
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Connecting,
                    Message = "Watching for advertisements",
                    Progress = retry_num++,
                });
                // Moves any advertisement text collected by OnAdvertisementReceived into one
                // status event, then resets it. The lock keeps the append and the reset from
                // interleaving.
                lock (advertised_bledevices_lck)
                {
                    if (advertised_bledevices != string.Empty)
                    {
                        OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                        {
                            ConnectionState = BLE_ConnectionState.Connecting,
                            Message = $"Adversted_bledevices:{Environment.NewLine}{advertised_bledevices}",
                            Progress = retry_num,
                        });
                        advertised_bledevices = string.Empty;
                    }
                }
                // On timeout the method returns without subscribing and leaves _bluetoothLeDevice
                // null.
                if (sw.Elapsed.TotalSeconds > Constants.BLE_CONNECTION_TIMEOUT)
                {
                    OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                    {
                        ConnectionState = BLE_ConnectionState.Disconnected,
                        DisconnectReason = BLE_DisconnectReason.Timeout,
                        Message = "Maximum tryes reached",
                        Progress = retry_num,
                    });
                    return;
                }
                // Blocks this dedicated thread for a second between lookups.
                Thread.Sleep(1000);
                _bluetoothLeDevice = await BluetoothLEDevice.FromIdAsync((string)device_id);
            }
            // The loop exits either with a device or with _cancel set; cancellation wins even if
            // the device was also found.
            if (!_cancel)
            {
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Established,
                    Message = $"Adversted_bledevices:{Environment.NewLine}{advertised_bledevices}",
                    Progress = retry_num,
                });
                advertised_bledevices = string.Empty;
                ConnectedMAC = _bluetoothLeDevice.DeviceId;
            }                
            else
            {
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Disconnected,
                    DisconnectReason = BLE_DisconnectReason.User,
                    Message = "Canceled by user",
                    Progress = retry_num,
                });
                return;
            }
            // Runs only after the Established event, so listeners see Established before the
            // subscription outcome.
            await subscribeToCharacteristics();
        }


        /// <summary>
        /// A thread function to start the initialization progress - find device+service+found communication pipe.
        /// </summary>
        void connectBLEasync()
        {

                // The do-while with post-decrement runs connectEP 25 times: retry_num goes 24 down
                // to 0 in the body, so progress goes 0 to 24, and retry_num ends at -1 after all
                // tries fail.
                int retry_total = 24;

                var retry_num = retry_total;
                do
                {

                    // Each call can block up to about 2 s of staggered watcher starts plus
                    // Constants.BLE_CONNECTION_TIMEOUT seconds of polling.
                    connectEP(retry_total - retry_num);
                    if (_cancel)
                    {
                        // connectEP has already raised the cancel event if it saw the flag inside
                        // its own loop.
                        return;
                    }
                    if (_bluetoothLeDevice is not null)
                    {
                        break;
                    }
                } while (retry_num-- > 0);

                if (_cancel)
                    return;
                if (_bluetoothLeDevice is not null)
                {
                    OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                    {
                        ConnectionState = BLE_ConnectionState.Established,
                        Message = "Get TX/RX characteristics",
                        Progress = 50
                    }) ;
                    // Blocks the background thread until subscription succeeds or fails, so the
                    // thread stays alive and another ConnectAsync call cannot start a second
                    // attempt meanwhile.
                    subscribeToCharacteristics().Wait();
                }
                else
                {
                    // When every try fails, retry_num is -1, so Progress is 24 - (-1) = 25, one
                    // more than the last attempt's progress.
                    OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                    {
                        ConnectionState = BLE_ConnectionState.Disconnected,
                        DisconnectReason = BLE_DisconnectReason.Timeout,
                        Message = "Connection timed out",
                        Progress = retry_total - retry_num,
                    }) ;
                }



        }

        /// <summary>
        /// Find correct BLE device (with the target UUID), connect to it  and look for the service.
        /// </summary>
        void connectEP(int retry_num)
        {
            // A device counts as out of range after 5 s below the out-of-range threshold, and 50
            // ms is the signal-strength sampling interval.
            var out_of_range_timeout = TimeSpan.FromMilliseconds(5000);
            var sampling_interval = TimeSpan.FromMilliseconds(50);
            OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
            {
                ConnectionState = BLE_ConnectionState.Connecting,
                Message = "Create bloetooth listener",
                Progress = retry_num,
            });


            // Five watchers are set up identically with active scanning and share
            // OnAdvertisementReceived, so any of them can set _bluetoothLeDevice.
            var watcher = new BluetoothLEAdvertisementWatcher
            {
                ScanningMode = BluetoothLEScanningMode.Active,
            };
            // An advertisement counts as in range at -80 dBm or stronger, and as out of range
            // below -90 dBm.
            watcher.SignalStrengthFilter.InRangeThresholdInDBm = -80;
            watcher.SignalStrengthFilter.OutOfRangeThresholdInDBm = -90;
            watcher.Received += OnAdvertisementReceived;
            watcher.SignalStrengthFilter.OutOfRangeTimeout = out_of_range_timeout;
            watcher.SignalStrengthFilter.SamplingInterval = sampling_interval;

            var watcher1 = new BluetoothLEAdvertisementWatcher
            {
                ScanningMode = BluetoothLEScanningMode.Active,
            };
            watcher1.SignalStrengthFilter.InRangeThresholdInDBm = -80;
            watcher1.SignalStrengthFilter.OutOfRangeThresholdInDBm = -90;
            watcher1.Received += OnAdvertisementReceived;
            watcher1.SignalStrengthFilter.OutOfRangeTimeout = out_of_range_timeout;
            watcher1.SignalStrengthFilter.SamplingInterval = sampling_interval;

            var watcher2 = new BluetoothLEAdvertisementWatcher
            {
                ScanningMode = BluetoothLEScanningMode.Active,
            };
            watcher2.SignalStrengthFilter.InRangeThresholdInDBm = -80;
            watcher2.SignalStrengthFilter.OutOfRangeThresholdInDBm = -90;
            watcher2.Received += OnAdvertisementReceived;
            watcher2.SignalStrengthFilter.OutOfRangeTimeout = out_of_range_timeout;
            watcher2.SignalStrengthFilter.SamplingInterval = sampling_interval;

            var watcher3 = new BluetoothLEAdvertisementWatcher
            {
                ScanningMode = BluetoothLEScanningMode.Active,
            };
            watcher3.SignalStrengthFilter.InRangeThresholdInDBm = -80;
            watcher3.SignalStrengthFilter.OutOfRangeThresholdInDBm = -90;
            watcher3.Received += OnAdvertisementReceived;
            watcher3.SignalStrengthFilter.OutOfRangeTimeout = out_of_range_timeout;
            watcher3.SignalStrengthFilter.SamplingInterval = sampling_interval;

            var watcher4 = new BluetoothLEAdvertisementWatcher
            {
                ScanningMode = BluetoothLEScanningMode.Active,
            };
            watcher4.SignalStrengthFilter.InRangeThresholdInDBm = -80;
            watcher4.SignalStrengthFilter.OutOfRangeThresholdInDBm = -90;
            watcher4.Received += OnAdvertisementReceived;
            watcher4.SignalStrengthFilter.OutOfRangeTimeout = out_of_range_timeout;
            watcher4.SignalStrengthFilter.SamplingInterval = sampling_interval;


            try
            {
                watcher.Start();
                // Starts are staggered by 200, 400, 600 and 800 ms, about 2 s in all before
                // polling begins.
                System.Threading.Thread.Sleep(200);
                watcher1.Start();
                System.Threading.Thread.Sleep(400);
                watcher2.Start();
                System.Threading.Thread.Sleep(600);
                watcher3.Start();
                System.Threading.Thread.Sleep(800);
                watcher4.Start();
            }
            catch (Exception ex)
            {
                // If any Start throws, all five are stopped and a NotReady event carries the
                // exception text. connectBLEasync then moves on to its next attempt because the
                // device is still null.
                watcher.Stop();
                watcher1.Stop();
                watcher2.Stop();
                watcher3.Stop();
                watcher4.Stop();
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs()
                {
                    ConnectionState = BLE_ConnectionState.Disconnected,
                    DisconnectReason = BLE_DisconnectReason.NotReady,
                    Message = ex.Message,
                    Progress = retry_num,
                }) ;
                return;
            }
            // Polls once a second for the handler to set _bluetoothLeDevice, raising a Connecting
            // event each pass so listeners see progress.
            Stopwatch sw = Stopwatch.StartNew();
            while (_bluetoothLeDevice is null && !_cancel)
            {
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Connecting,
                    Message = "Watching for advertisements",
                    Progress = retry_num,
                });
                lock (advertised_bledevices_lck)
                {
                    if (advertised_bledevices != string.Empty)
                    {
                        OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                        {
                            ConnectionState = BLE_ConnectionState.Connecting,
                            Message = $"Adversted_bledevices:{Environment.NewLine}{advertised_bledevices}",
                            Progress = retry_num,
                        });
                        advertised_bledevices = string.Empty;
                    }
                }
                // On timeout the watchers are stopped and the method returns without an event; the
                // caller counts this as one failed attempt.
                if (sw.Elapsed.TotalSeconds > Constants.BLE_CONNECTION_TIMEOUT)
                {
                    
                    watcher.Stop();
                    watcher1.Stop();
                    watcher2.Stop();
                    watcher3.Stop();
                    watcher4.Stop();
                    return;
                }
                Thread.Sleep(1000);
            }
            // All five are stopped on both the found and the cancel paths; the watcher that
            // matched has already stopped itself in the handler.
            watcher.Stop();
            watcher1.Stop();
            watcher2.Stop();
            watcher3.Stop();
            watcher4.Stop();
            if (!_cancel)
            {
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Established,
                    Message = $"Adversted_bledevices:{Environment.NewLine}{advertised_bledevices}",
                    Progress = retry_num,
                });
                advertised_bledevices = string.Empty;
                // Records the id only on success, after the Established event has published the
                // collected advertisements.
                ConnectedMAC = _bluetoothLeDevice.DeviceId;
            }
            else
            {
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Disconnected,
                    DisconnectReason = BLE_DisconnectReason.User,
                    Message = "Canceled by user",
                    Progress = retry_num,
                });
                return;
            }
        }


        /// <summary>
        /// Subscribe to the TX/RX communication pipe of the correct service of our target BLE peripheral.
        /// </summary>
        async Task subscribeToCharacteristics()
        {
            // Progress reported here moves from 60 to 80, and to 100 once subscribed.
            int progress_report = 60;
            // Uncached makes Windows query the device itself rather than reuse stored service
            // data.
            GattDeviceServicesResult result = await _bluetoothLeDevice.GetGattServicesAsync(BluetoothCacheMode.Uncached);
            List<GattDeviceService> gattDeviceServices = new List<GattDeviceService>();
            foreach (GattDeviceService gds in result.Services)
                gattDeviceServices.Add(gds);
            // Guid.ToString gives the hyphenated form, which ToUpper turns to upper case, so
            // GAT_UUID must be written the same way to match.
            _gattDeviceService = gattDeviceServices.FirstOrDefault(x => x.Uuid.ToString().ToUpper().Equals(_bleEPInfo.GAT_UUID));
            
            // No matching service ends the method here with an AccessDenied event.
            if (_gattDeviceService is null)
            {
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Disconnected,
                    DisconnectReason = BLE_DisconnectReason.AccessDenied,
                    Message = "No access to the device",
                    Progress = progress_report
                });
                return;
            }
            
            // Each failure branch below assigns an empty list and does not return. Both lookups
            // then give null, status stays Unreachable, and the method goes on to raise the "Error
            // subscribe to characteristics" event after the Established one at 80.
            IReadOnlyList <GattCharacteristic> gattCharacteristics = null;
            
            try
            {
                // Asks Windows for permission to use the service; only Allowed leads on to reading
                // its characteristics.
                var accessStatus = await _gattDeviceService.RequestAccessAsync();
                if(accessStatus == DeviceAccessStatus.Allowed)
                {
                    var characteristicsResult = await _gattDeviceService.GetCharacteristicsAsync(BluetoothCacheMode.Uncached);
                    if (characteristicsResult.Status == GattCommunicationStatus.Success)
                        gattCharacteristics = characteristicsResult.Characteristics;
                    else
                    {
                        gattCharacteristics = new List<GattCharacteristic>();
                        OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                        {
                            ConnectionState = BLE_ConnectionState.Disconnected,
                            DisconnectReason = BLE_DisconnectReason.AccessDenied,
                            Message = "Error get characteristics",
                            Progress = progress_report
                        });
                    }
                }
                else
                {
                    gattCharacteristics = new List<GattCharacteristic>();
                    OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                    {
                        ConnectionState = BLE_ConnectionState.Disconnected,
                        DisconnectReason = BLE_DisconnectReason.AccessDenied,
                        Message = "No access to the device",
                        Progress = progress_report
                    });
                }
            }
            catch (Exception ex)
            {
                gattCharacteristics = new List<GattCharacteristic>();
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Disconnected,
                    DisconnectReason = BLE_DisconnectReason.AccessDenied,
                    Message = $"Error get TX/RX characteristic {Environment.NewLine}{ex.Message}",
                    Progress = progress_report
                });
            }
            
            
            progress_report = 80;
            OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
            {
                ConnectionState = BLE_ConnectionState.Established,
                Message = "Subscribe to TX/RX characteristics",
                Progress = progress_report
            });
            // Both are matched by uppercase UUID string, like the service, against
            // Characteristics_RX and Characteristics_TX.
            _characteristicsRX = gattCharacteristics.FirstOrDefault(x => x.Uuid.ToString().ToUpper().Equals(_bleEPInfo.Characteristics_RX));
            _characteristicsTX = gattCharacteristics.FirstOrDefault(f => f.Uuid.ToString().ToUpper().Equals(_bleEPInfo.Characteristics_TX));
            // Starts as Unreachable so the success branch runs only when both characteristics
            // exist and the descriptor write succeeds.
            var status = GattCommunicationStatus.Unreachable;
            try
            {
                // Writing Notify to RX's client configuration descriptor makes the peripheral push
                // values, which arrive as ValueChanged events.
                if (_characteristicsRX is not null && _characteristicsTX is not null)
                    status = await _characteristicsRX.WriteClientCharacteristicConfigurationDescriptorAsync(GattClientCharacteristicConfigurationDescriptorValue.Notify);
                if (status == GattCommunicationStatus.Success)
                {
                    // Emptied before the handler is hooked so bytes from an earlier session do not
                    // mix with the new one.
                    Purge();
                    _characteristicsRX.ValueChanged += Characteristic_ValueChanged;
                    OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                    {
                        ConnectionState = BLE_ConnectionState.Connected,
                        Message = "Device communication pipe is ready",
                        Progress = 100
                    });
                }
                else
                {
                    OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                    {
                        ConnectionState = BLE_ConnectionState.Disconnected,
                        DisconnectReason = BLE_DisconnectReason.AccessDenied,
                        Message = "Error subscribe to characteristics",
                        Progress = progress_report
                    });
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Disconnected,
                    DisconnectReason = BLE_DisconnectReason.AccessDenied,
                    Message = $"Error subscribing to TX/RX characteristic {Environment.NewLine}{ex.Message}",
                    Progress = progress_report
                });
            }
            catch (Exception ex)
            {
                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Disconnected,
                    DisconnectReason = BLE_DisconnectReason.AccessDenied,
                    Message = $"Error subscribing to TX/RX characteristic {Environment.NewLine}{ex.Message}",
                    Progress = progress_report
                });
            }
        }


        /// <summary>
        /// Send a block of data to the connected device.
        /// </summary>
        public BLE_STATUS Write(byte[] data)
        {
            // Sends synchronously: the caller blocks until the GATT write with response completes.
            if (_characteristicsTX is null)
                return BLE_STATUS.BLE_NOTCONNECTED;

            var writer = new DataWriter();
            writer.ByteOrder = ByteOrder.LittleEndian;
            writer.WriteBytes(data);
            Console.WriteLine("SEND: " + byteArrayToString(data));

            try
            {
                // A non-success status returns BLE_IO_ERROR but keeps the device, whereas an
                // exception drops the device below.
                var result = _characteristicsTX.WriteValueWithResultAsync(writer.DetachBuffer()).GetAwaiter().GetResult();
                if (result.Status != GattCommunicationStatus.Success)
                    return BLE_STATUS.BLE_IO_ERROR;
            }
            catch (Exception ex)
            {
                // Dropping the device makes IsTargetConnected false, and a Disconnected event
                // reports the error and HResult.
                this._bluetoothLeDevice?.Dispose();
                this._bluetoothLeDevice = null;

                OnConnectionStatusChanged(new BLE_ConnectionStatusEventArgs
                {
                    ConnectionState = BLE_ConnectionState.Disconnected,
                    DisconnectReason = BLE_DisconnectReason.AccessDenied,
                    Message = $"Error: {ex.Message} ({ex.HResult })",
                    Progress = 0
                });
                return BLE_STATUS.BLE_IO_ERROR;
            }
            return BLE_STATUS.BLE_OK;
        }

        /// <summary>
        /// Read a block of data into the provided buffer.
        /// </summary>
        public BLE_STATUS Read(byte[] dataBuffer, int numBytesToRead, ref int numBytesRead)
        {
            try
            {
                lock (rx_ble_lck)
                {
                    // The request is clamped to what is buffered, so asking for more returns fewer
                    // bytes, and an empty buffer returns BLE_OK with 0 read. dataBuffer must hold
                    // at least the clamped count.
                    if (numBytesToRead > RxBytesAvailable)
                        numBytesToRead = RxBytesAvailable;
                    if (numBytesToRead == 0)
                    {
                        numBytesRead = 0;
                        return BLE_STATUS.BLE_OK;
                    }

                    // Wrap example: with length 10, rx_rd 8 and 5 bytes asked for, rdplus is 13,
                    // which becomes 3; 2 bytes come from 8..9, then 3 from 0..2, and rx_rd ends at
                    // 3.
                    int rdplus = rx_rd + numBytesToRead;
                    if (rdplus > rxbuffer.Length)
                    {
                        rdplus %= rxbuffer.Length;
                        int tail_length = rxbuffer.Length - rx_rd;
                        Array.Copy(rxbuffer, rx_rd, dataBuffer, 0, tail_length);
                        Array.Copy(rxbuffer, 0, dataBuffer, tail_length, numBytesToRead - tail_length);
                    }
                    else
                        Array.Copy(rxbuffer, rx_rd, dataBuffer, 0, numBytesToRead);
                    rx_rd = rdplus;
                    Console.WriteLine("rx_rd: " + rx_rd.ToString());
                }
            }
            catch
            {
                // On any exception numBytesRead is left as the caller passed it and rx_rd is
                // unchanged.
                return BLE_STATUS.BLE_IO_ERROR;
            }
            
            numBytesRead = numBytesToRead;
            return BLE_STATUS.BLE_OK;
        }

        /// <summary>
        /// Clear the input buffer
        /// </summary>
        public BLE_STATUS Purge()
        {
            lock (rx_ble_lck)
            {
                // Resets both indexes and swaps in a zeroed buffer under the same lock the handler
                // uses, so no write is half applied.
                rx_rd = rx_wr = 0;
                rxbuffer = new byte[Constants.BLE_RX_BUFFER_LENGTH];
            }
            return BLE_STATUS.BLE_OK;
        }

        protected virtual void OnConnectionStatusChanged(BLE_ConnectionStatusEventArgs e)
        {
            // Copying the delegate to a local means an unsubscribe on another thread between the
            // null check and the call cannot leave it null.
            EventHandler<BLE_ConnectionStatusEventArgs> handler = ConnectionStatusChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnRXBufferOverflow()
        {
            EventHandler handler = RXBufferOverflow;
            if (handler != null)
            {
                // DataReceived and RXBufferOverflow pass null for the event args.
                handler(this, null);
            }
        }

        protected virtual void OnDataReceived()
        {
            EventHandler handler = DataReceived;
            if (handler != null)
            {
                handler(this, null);
            }
        }



        private void Characteristic_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            // Copies the notification's IBuffer into a new array before taking the lock.
            CryptographicBuffer.CopyToByteArray(args.CharacteristicValue, out byte[] data);
            lock(rx_ble_lck)
            {
                // A packet that would make the count reach the buffer length is dropped whole,
                // never stored in part. For example, with length 10, 6 buffered and 4 arriving, 10
                // >= 10, so it is dropped; at most length - 1 bytes are ever held, which keeps
                // full from looking like empty.
                if(RxBytesAvailable + data.Length  >= Constants.BLE_RX_BUFFER_LENGTH)
                {
                    // Raised on the thread pool so handlers run outside rx_ble_lck and off the
                    // notification callback.
                    Task.Run(() =>
                    {
                        OnRXBufferOverflow(); 
                    });
                    return;
                }
                // Wrap example: with length 10, rx_wr 8 and 4 bytes arriving, wrplus is 12, which
                // becomes 2; 2 bytes go to 8..9, 2 to 0..1, and rx_wr ends at 2.
                int wrplus = rx_wr + data.Length;
                if (wrplus > rxbuffer.Length)
                {
                    wrplus %= rxbuffer.Length;
                    int tail_length = rxbuffer.Length - rx_wr;
                    Array.Copy(data, 0, rxbuffer, rx_wr, tail_length);
                    Array.Copy(data, tail_length, rxbuffer, 0, data.Length - tail_length);
                }
                else
                    data.CopyTo(rxbuffer, rx_wr);
                rx_wr = wrplus;
                Console.WriteLine("rx_wr: " + rx_wr.ToString());
            }
            // Each packet queues its own DataReceived on the thread pool, so these may run in any
            // order relative to each other.
            Task.Run(() =>
            {
                OnDataReceived();
            });
            Console.WriteLine("RECEIVED: " + byteArrayToString(data));
            Console.WriteLine("RECEIVED (ASCII): " + Encoding.ASCII.GetString(data));
        }

        /// <summary>
        /// Handler for the bluetooth advertisements
        /// Checks if the needed device is found.
        /// </summary>
        private async void OnAdvertisementReceived(BluetoothLEAdvertisementWatcher watcher, BluetoothLEAdvertisementReceivedEventArgs eventArgs)
        {
            Console.WriteLine(string.Format("Advertisement:"));
            Console.WriteLine(string.Format("  BT_ADDR: {0}", eventArgs.BluetoothAddress));
            Console.WriteLine(string.Format("  FR_NAME: {0}", eventArgs.Advertisement.LocalName));
            Console.WriteLine();

            // Every advertisement is logged, matching or not, for the polling loops to publish.
            lock (advertised_bledevices_lck)
            {
                advertised_bledevices += $"Advertisement:" +
                    $"  BT_ADDR: {eventArgs.BluetoothAddress}" +
                    $"  FR_NAME: {eventArgs.Advertisement.LocalName}" +
                    $"{Environment.NewLine}";
            }

            // The name must equal Name exactly (ordinal, case-sensitive); advertisements from
            // other names are only logged.
            if(eventArgs.Advertisement.LocalName.Equals(_bleEPInfo.Name))
            {
                // ToString("X") gives uppercase hex without leading zeros, so padding to 12 digits
                // restores the full 48-bit form; a 10-digit value gets two leading zeros.
                string BluetoothAddressHex = eventArgs.BluetoothAddress.ToString("X").PadLeft(12, '0');
                if (_bleEPInfo.MAC_Dst != null)
                {
                    // MAC_Dst with colons removed is tested as a prefix, so a partial address also
                    // matches and its hex letters must be upper case.
                    if (BluetoothAddressHex.StartsWith(_bleEPInfo.MAC_Dst.Replace(":","")))
                    {
                        // Only the watcher that saw the match is stopped here; the others keep
                        // running until connectEP's loop sees _bluetoothLeDevice and stops them
                        // all.
                        watcher.Stop();
                        Console.WriteLine("FOUND!");
                        _bluetoothLeDevice = await BluetoothLEDevice.FromBluetoothAddressAsync(eventArgs.BluetoothAddress);
                    }
                    
                }
                else
                {
                    watcher.Stop();
                    Console.WriteLine("FOUND!");
                    _bluetoothLeDevice = await BluetoothLEDevice.FromBluetoothAddressAsync(eventArgs.BluetoothAddress);
                }
                    
            
            }
        }
        //  Helper
        public static string byteArrayToString(byte[] ba)
        {
            // Writes two lowercase hex digits per byte with no separators; for example {0x0A,
            // 0xFF} becomes "0aff".
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }
        //***********************************************
    }

}
