/*
 * Adapts a BLE link to the DalraVel command handler. The constructor plugs write, read and flush
 * delegates into the inherited SerialTransceiver, so the protocol layer talks through the BLE
 * object. Connection changes from the BLE object start the handler when the state is Connected and
 * stop it otherwise, and are then forwarded unchanged to this class's own ConnectionStatusChanged
 * subscribers. A receive buffer overflow on the BLE side is reported to the handler as a
 * receive-queue error.
 */
using System;
using BluetoothLE;
using BluetoothLE.DataEntities;
using DalraVel.DataEntities;
using DalraVel.Enums;
using DalraVel.Interfaces;
using System.IO.Ports;

namespace DalraVel
{
    public class DalraVel_BLE : DalraVel_Proto.DalraVel_CommHandler, IDalraVel
    {
        BLE _ble;

        public bool IsConnected {get => _ble.IsTargetConnected; }

        public object ConnectedTargetInfo { get => _ble.ConnectedMAC; }

        public event EventHandler<EventArgs> ConnectionStatusChanged;

        public DalraVel_BLE(BleEndPointInfo connDetails)
        {
            _ble = new BLE(connDetails);
            this.SerialTransceiver = new SerialTransceiver
            {
                Write = writeBLE,
                ReadAvailable = readBLE,
                Flush = flushBLE
            };
            // Start or Stop is called before the event is forwarded, so subscribers are notified
            // only after the handler has already been moved to the matching state.
            _ble.ConnectionStatusChanged += (s, e) =>
            {
                if (e.ConnectionState == BLE_ConnectionState.Connected)
                    Start();
                else
                    Stop();

                this.ConnectionStatusChanged?.Invoke(this, e);
            };
            _ble.RXBufferOverflow += _ble_RXBufferOverflow;
        }


        public void SetConnectionDetails(object ep_info) => _ble.SetEndPointInfo((BleEndPointInfo)ep_info);
        public void Connect() => _ble.ConnectAsync();
        public void Disconnect() => _ble.Disconnect();
        public void Close() => Stop();
        public bool DataLoggerOn() => CMD_F5_DataLoggerOn();

        private void _ble_RXBufferOverflow(object sender, EventArgs e)
        {
            OnRecvQuErrorOccurs("_ble_RXBufferOverflow");
        }

        /// <summary>
        /// Uses the same path as writeBLE but is public, and returns Mi_ERR_NOTOPEN without
        /// touching the link when no target is connected.
        /// </summary>
        public MI_STATUS SetAdvertisingTime(byte[] data)
        {
            if (!_ble.IsTargetConnected)
                return MI_STATUS.Mi_ERR_NOTOPEN;

            var wr = _ble.Write(data);
            if (wr == BLE_STATUS.BLE_OK)
                return MI_STATUS.Mi_OK;
            else
                return MI_STATUS.Mi_ERR_WRITE;
        }

        private MI_STATUS writeBLE(byte[] data)
        {
            if (!_ble.IsTargetConnected)
                return MI_STATUS.Mi_ERR_NOTOPEN;

            var wr = _ble.Write(data);
            if (wr == BLE_STATUS.BLE_OK)
                return MI_STATUS.Mi_OK;
            else
                return MI_STATUS.Mi_ERR_WRITE;
        }

        private MI_STATUS readBLE(ref byte[] data)
        {
            if (!_ble.IsTargetConnected)
                return MI_STATUS.Mi_ERR_NOTOPEN;

            BLE_STATUS rd_s = BLE_STATUS.BLE_OK;
            int to_rd = 0;
            int rd = 0;

            
            //read
            to_rd = _ble.RxBytesAvailable;
            // Whenever the target is connected, data is replaced with a buffer sized to what is
            // queued, which is an empty array when nothing is waiting.
            data= new byte[to_rd];

            if (to_rd == 0)
                return MI_STATUS.Mi_OK;

            rd_s = _ble.Read(data, to_rd, ref rd);
            if (rd_s != BLE_STATUS.BLE_OK)
            {
                return MI_STATUS.Mi_ERR_READ;
            }
            else
                return MI_STATUS.Mi_OK;
        }

        private void flushBLE()
        {
            _ble.Purge();
        }

    }
}
