/*
 * Drives the BLE class with a LoopbackPeer playing the device over TCP. Connect advertises the
 * peer beside a second device, connects by id and waits for the Connected status. The first test
 * then follows bytes both ways, reads and purges what has arrived, and disconnects. The second
 * drops the peer's connection and expects writes to fail.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BluetoothLE;
using BluetoothLE.DataEntities;
using Tests.Helpers;
using Xunit;

namespace Tests.BluetoothLE
{
    public class BleTests
    {
        [Fact]
        public void ConnectByIdWritesReadsPurgesAndDisconnects()
        {
            NetworkStream device = null;
            var attached = new ManualResetEventSlim();
            // The handler hands the device's stream to the test and never returns.
            using var peer = new LoopbackPeer(s => { device = s; attached.Set(); Thread.Sleep(Timeout.Infinite); });
            var ble = Connect(peer);
            var received = new SemaphoreSlim(0);
            ble.DataReceived += (s, e) => received.Release();
            Assert.True(attached.Wait(1000));
            Assert.True(ble.IsTargetConnected);
            Assert.EndsWith("-a0:b1:c2:d3:e4:f5", ble.ConnectedMAC);

            Assert.Equal(BLE_STATUS.BLE_OK, ble.Write(Encoding.ASCII.GetBytes("hello")));
            Assert.Equal("hello", Encoding.ASCII.GetString(LoopbackPeer.ReadExactly(device, 5)));

            byte[] sent = Enumerable.Range(0, 30).Select(i => (byte)i).ToArray();
            device.Write(sent, 0, sent.Length);
            // The 30 bytes arrive as notifications of at most 20 bytes each, so the test waits for
            // the full count rather than for a single event.
            Assert.True(SpinWait.SpinUntil(() => ble.RxBytesAvailable == 30, 2000));
            Assert.True(received.Wait(2000)); // raised on a task of its own
            var buffer = new byte[30];
            int read = 0;
            Assert.Equal(BLE_STATUS.BLE_OK, ble.Read(buffer, 10, ref read));
            Assert.Equal(sent.Take(10), buffer.Take(read));
            // Reading 10 of the 30 bytes leaves 20.
            Assert.Equal(20, ble.RxBytesAvailable);
            ble.Purge();
            Assert.Equal(0, ble.RxBytesAvailable);
            // Purge emptied the store, so this read must still succeed, with no bytes.
            Assert.Equal(BLE_STATUS.BLE_OK, ble.Read(buffer, 10, ref read));
            Assert.Equal(0, read); // not the count of the read before

            ble.Disconnect();
            Assert.False(ble.IsTargetConnected);
            Assert.Equal(BLE_STATUS.BLE_NOTCONNECTED, ble.Write(new byte[] { 1 }));
            // Read returns 0 only once the other end has closed its side of the TCP connection.
            Assert.Equal(0, device.Read(new byte[1], 0, 1)); // the device was let go
        }

        [Fact]
        public void WriteFailsWhenTheLinkIsGone()
        {
            using var peer = new LoopbackPeer(s => Thread.Sleep(Timeout.Infinite));
            var ble = Connect(peer);
            // Waiting for the accept makes sure there is a connection to drop.
            Assert.True(SpinWait.SpinUntil(() => peer.Accepted == 1, 1000));
            peer.DropConnections();
            // No write happens before this, so the loss has to be noticed without one.
            Assert.True(SpinWait.SpinUntil(() => !ble.IsTargetConnected, 2000));
            Assert.Equal(BLE_STATUS.BLE_IO_ERROR, ble.Write(new byte[] { 1 }));
        }

        /// <summary>Connects by id to the device played by peer, advertised beside another one.</summary>
        static BLE Connect(LoopbackPeer peer)
        {
            // The first entry differs in address and UUIDs, so the connection must find its device
            // by address rather than take the first one advertised.
            Environment.SetEnvironmentVariable("BLE_DEVICES",
                "Other,0000000000AA,6E400001-0000-0000-0000-000000000000,6E400002-0000-0000-0000-000000000000,6E400003-0000-0000-0000-000000000000,127.0.0.1:1;" +
                "DalraVel,A0B1C2D3E4F5,6E400001-B5A3-F393-E0A9-E50E24DCCA9E,6E400002-B5A3-F393-E0A9-E50E24DCCA9E,6E400003-B5A3-F393-E0A9-E50E24DCCA9E," + peer.Endpoint);
            var ble = new BLE(new BleEndPointInfo
            {
                MAC_Src = "00:00:00:00:00:00", MAC_Dst = "a0:b1:c2:d3:e4:f5", GAT_UUID = "6E400001-B5A3-F393-E0A9-E50E24DCCA9E",
                Characteristics_TX = "6E400002-B5A3-F393-E0A9-E50E24DCCA9E", Characteristics_RX = "6E400003-B5A3-F393-E0A9-E50E24DCCA9E"
            });
            var connected = new ManualResetEventSlim();
            // Only the Connected state sets the event, and other status changes are passed over.
            ble.ConnectionStatusChanged += (s, e) => { if (e.ConnectionState == BLE_ConnectionState.Connected) connected.Set(); };
            ble.Connect();
            Assert.True(connected.Wait(3000));
            return ble;
        }
    }
}
