/*
 * Tests DalraVel_D2XX over the USB device list and DalraVel_BLE over the Bluetooth LE list against
 * one DrivePeer, which answers each request with the frames a test sets through drive.Answer. Each
 * test connects through Connect, which waits for the connection event, then calls CMD_ methods and
 * checks both their results and the exact bytes the drive received. Expected requests are built
 * with Sent, so header, command, the two 0x80 bytes, data, XOR checksum and line feed must all
 * match. Dispose disconnects and closes whichever object was connected before the peer is stopped.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using BluetoothLE;
using BluetoothLE.DataEntities;
using DalraVel;
using DalraVel.DalraVel_Proto;
using DalraVel.DalraVel_Proto.RECV_PAYLOAD;
using DalraVel.Enums;
using DalraVel.Interfaces;
using FTDI_Handler;
using Xunit;
using Tests.Helpers;
using static Tests.Helpers.DrivePeer;

namespace Tests.DalraVel
{
    public class DalraVelTests : IDisposable
    {
        const string Service = "6E400001-B5A3-F393-E0A9-E50E24DCCA9E", Tx = "6E400002-B5A3-F393-E0A9-E50E24DCCA9E", Rx = "6E400003-B5A3-F393-E0A9-E50E24DCCA9E";

        readonly DrivePeer drive = new DrivePeer();
        IDalraVel dalravel;

        public DalraVelTests()
        {
            // Both variables point at the same peer endpoint, so the USB object and the BLE object
            // reach the same DrivePeer and the same Answers.
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "DV000123,DalraVel USB," + drive.Peer.Endpoint);
            Environment.SetEnvironmentVariable("BLE_DEVICES", $"AZT2020,0A1B2C3D4E5F,{Service},{Tx},{Rx},{drive.Peer.Endpoint}");
        }

        public void Dispose()
        {
            dalravel?.Disconnect();
            dalravel?.Close();
            drive.Dispose();
        }

        /// <summary>Connects and waits for the event after which the link is ready, as a caller does.</summary>
        T Connect<T>(T target) where T : IDalraVel
        {
            var ready = new ManualResetEventSlim();
            // Events raised while IsConnected is still false are ignored; only an event seen after
            // the link is up releases the wait.
            target.ConnectionStatusChanged += (s, e) => { if (target.IsConnected) ready.Set(); };
            dalravel = target;
            target.Connect();
            // Eight seconds bounds the whole connect; on timeout the test fails with "not
            // connected" instead of hanging.
            Assert.True(ready.Wait(8000), "not connected");
            return target;
        }

        DalraVel_D2XX ConnectUsb() => Connect(new DalraVel_D2XX("DalraVel"));

        DalraVel_BLE ConnectBle() => Connect(new DalraVel_BLE(new BleEndPointInfo
        {
            Name = "AZT2020", MAC_Dst = "0A:1B:2C:3D:4E:5F", GAT_UUID = Service, Characteristics_TX = Tx, Characteristics_RX = Rx
        }));

        [Fact]
        public void UsbConnectTurnsTheDataloggerOffAndDisconnects()
        {
            var usb = ConnectUsb();
            // Connecting over USB first sends the single datalogger-off byte, which DrivePeer
            // answers by default with an OK frame.
            Assert.Equal("\u00F6", drive.Received("\u00F6"));
            Assert.Equal("DalraVel USB", usb.ConnectedTargetInfo);

            var states = new ConcurrentQueue<FTDIHandler_ConnectionState>();
            usb.ConnectionStatusChanged += (s, e) => states.Enqueue(((ConnectionStatusEventArgs)e).ConnectionState);
            usb.Disconnect();
            Assert.False(usb.IsConnected);
            Assert.Equal(new[] { FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED }, states.ToArray());
        }

        [Fact]
        public void UsbConnectFailsWhenTheDataloggerDoesNotStop()
        {
            // With no answer to that byte, the connect is expected to report ErrShutOffDatalogger
            // and stay disconnected.
            drive.Answers.TryRemove("\u00F6", out _);
            var usb = new DalraVel_D2XX("DalraVel");
            var messages = new BlockingCollection<string>();
            usb.ConnectionStatusChanged += (s, e) => messages.Add(((ConnectionStatusEventArgs)e).Message);
            dalravel = usb;
            usb.Connect();

            string message;
            // Status messages are drained until the error arrives; after a three-second gap
            // TryTake leaves message null and the next assertion fails.
            while (messages.TryTake(out message, 3000) && message != "ErrShutOffDatalogger") { }
            Assert.Equal("ErrShutOffDatalogger", message);
            Assert.False(usb.IsConnected);
        }

        [Fact]
        public void BleConnectFindsTheAdvertisedDriveAndDisconnects()
        {
            var ble = ConnectBle();
            Assert.StartsWith("BluetoothLE#BluetoothLE", (string)ble.ConnectedTargetInfo);
            // longer than one 20-byte notification
            drive.Answer("\u00F4RS", Frame("\u00F4RSOKDV-2020-000123-0815-4711"));
            Assert.True(ble.CMD_F4_GetSerialNumber(out string sn), ble.LastError);
            Assert.Equal("DV-2020-000123-0815-4711", sn);

            var states = new ConcurrentQueue<BLE_ConnectionStatusEventArgs>();
            ble.ConnectionStatusChanged += (s, e) => states.Enqueue((BLE_ConnectionStatusEventArgs)e);
            ble.Disconnect();
            Assert.False(ble.IsConnected);
            // Single() also asserts that Disconnect raises exactly one status event.
            Assert.Equal(BLE_ConnectionState.Disconnected, states.Single().ConnectionState);
            Assert.Equal(BLE_DisconnectReason.User, states.Single().DisconnectReason);
        }

        [Fact]
        public void F1CommandsAreSentInTheDriveFramingAndTheirAnswersRead()
        {
            var d = ConnectUsb();
            foreach (var cmd in new[] { "DP", "97", "BL", "BS", "92", "96", "SP", "RP", "GP" })
                drive.Answer("\u00F1" + cmd, Frame("\u00F1" + cmd + "OK"));
            // The answer carries ZI instead of the AI letters of the request, and the test expects
            // it to be read as a performed commissioning.
            drive.Answer("\u00F1AI", Frame("\u00F1ZIIY"));
            // GetConfigStructAndValues collects every frame from the ZK start frame through the KE
            // end frame, so all four are returned, each as received with its checksum and line
            // feed.
            drive.Answer("\u00F1AK", Frame("\u00F1ZKOK"), Frame("\u00F190JA1\u00810\u0081Motor"), Frame("\u00F193JA2\u00811\u0081Speed\u00810\u008150\u0081100\u00815"), Frame("\u00F1KEOK"));
            drive.Answer("\u00F1AM", Frame("\u00F1ZMOK"), Frame("\u00F198JA1?Current"), Frame("\u00F1MEOK"));
            // The monitor values answer uses command 99, and its data after OK is returned raw,
            // without header, command, status, checksum or line feed.
            drive.Answer("\u00F1AW", Frame("\u00F199OK\u0085\u0087" + "1\u0087\u0084\u008B\u0086"));

            Assert.True(d.CMD_F1_SendDummyPacket(), d.LastError);
            // Worked example: 0xF1 ^ 'D' (0x44) ^ 'P' (0x50) ^ 0x80 ^ 0x80 = 0xE5, so the drive
            // must receive the body followed by "E5" and a line feed.
            Assert.Equal(Sent("\u00F1DP\u0080\u0080"), drive.Received("\u00F1DP"));
            Assert.True(d.CMD_F1_GetCommissioningState(out bool performed), d.LastError);
            Assert.True(performed);
            Assert.True(d.CMD_F1_SendOrderNumber("4711-0815"), d.LastError);
            Assert.Equal(Sent("\u00F197\u0080\u0080" + "4711-0815"), drive.Received("\u00F197"));
            Assert.True(d.CMD_F1_SendQRcode("QR:AZT2020"), d.LastError);
            // The QR code goes out with the same command 97 as the order number, with its data
            // after the two 0x80 bytes.
            Assert.Equal(Sent("\u00F197\u0080\u0080QR:AZT2020"), drive.Received("\u00F197"));
            Assert.True(d.CMD_F1_PerformQRlernrun(), d.LastError);
            Assert.True(d.CMD_F1_SetLangugage(ContentLanguage.English), d.LastError);
            // English is sent as the two-digit text 02.
            Assert.Equal(Sent("\u00F1" + "BS\u0080\u0080" + "02"), drive.Received("\u00F1" + "BS"));
            Assert.True(d.CMD_F1_SendConfigParameter(DalraVel_Cmd.CMD_F1_CFG_ComboItem, 12, 3), d.LastError);
            // A combo item sends its id and its value as decimal text separated by 0x81.
            Assert.Equal(Sent("\u00F192\u0080\u0080" + "12\u0081" + "3"), drive.Received("\u00F192"));
            Assert.True(d.CMD_F1_SendConfigParameter(DalraVel_Cmd.CMD_F1_CFG_ToggleOption, 7, 1), d.LastError);
            // A toggle option sends its value as the raw byte 0x01, not as the digit 1.
            Assert.Equal(Sent("\u00F196\u0080\u0080" + "7\u0081\u0001"), drive.Received("\u00F196"));

            Assert.True(d.CMD_F1_GetConfigStructAndValues(out var config), d.LastError);
            // Characters 1 and 2 of each line are its command, after the one-byte header.
            Assert.Equal(new[] { "ZK", "90", "93", "KE" }, config.Select(l => Bytes.GetString(l, 1, 2)));
            Assert.Equal(Frame("\u00F193JA2\u00811\u0081Speed\u00810\u008150\u0081100\u00815"), config[2]);
            Assert.True(d.CMD_F1_GetMonitorStruct(out var monitor), d.LastError);
            Assert.Equal(new[] { "ZM", "98", "ME" }, monitor.Select(l => Bytes.GetString(l, 1, 2)));
            Assert.True(d.CMD_F1_GetMonitorValues(out byte[] values), d.LastError);
            Assert.Equal("\u0085\u0087" + "1\u0087\u0084\u008B\u0086", Bytes.GetString(values));

            Assert.True(d.CMD_F1_PushMessagesEnable(), d.LastError);
            Assert.True(d.CMD_F1_PushMessagesDisable(), d.LastError);
            Assert.True(d.CMD_F1_PushMessagesQuery(), d.LastError);
        }

        /// <summary>a request as the drive receives it: body, checksum and line feed</summary>
        static string Sent(string body) => Bytes.GetString(Frame(body));

        [Fact]
        public void F2HardwareVersionIsTheAnswersPayload()
        {
            var d = ConnectUsb();
            // This answer is not built with Frame, so it has no checksum; the hardware version is
            // the text between MAH and the line feed.
            drive.Answer("\u00F2MH", Bytes.GetBytes("\u00F2MAH" + "2.1\n"));
            Assert.True(d.CMD_F2_GetHardwareVersion_Main(out byte[] hwver), d.LastError);
            Assert.Equal("2.1", Bytes.GetString(hwver));
            Assert.Equal(Sent("\u00F2MH\u0080\u0080"), drive.Received("\u00F2"));
        }

        [Fact]
        public void F4ManufacturingInfoIsTheAnswersText()
        {
            var d = ConnectUsb();
            // Each F4 answer echoes its command with status OK, and the out string is the text
            // after OK without the checksum.
            drive.Answer("\u00F4RS", Frame("\u00F4RSOK000123"));
            drive.Answer("\u00F4RZ", Frame("\u00F4RZOK2026-12-18 10:15"));
            drive.Answer("\u00F4M1", Frame("\u00F4M1OKM1 24V 40W"));
            drive.Answer("\u00F4M2", Frame("\u00F4M2OKM2 24V 60W"));

            Assert.True(d.CMD_F4_GetSerialNumber(out string sn), d.LastError);
            Assert.True(d.CMD_F4_GetProductionTimestamp(out string time), d.LastError);
            Assert.True(d.CMD_F4_GetMotor1Info(out string motor1), d.LastError);
            Assert.True(d.CMD_F4_GetMotor2Info(out string motor2), d.LastError);
            Assert.Equal(new[] { "000123", "2026-12-18 10:15", "M1 24V 40W", "M2 24V 60W" }, new[] { sn, time, motor1, motor2 });
        }

        [Fact]
        public void DataloggerOnDeliversTheDriveLinesUntilItIsOff()
        {
            var d = ConnectUsb();
            var lines = new BlockingCollection<string>();
            d.DataLoggerDataReceived += (s, line) => lines.Add(line);
            // The drive acknowledges with an F1 frame and then sends a raw datalogger line, which
            // DataLoggerDataReceived passes on together with its line feed.
            drive.Answer("\u00F5\u0080\u0080", Frame("\u00F1\u0080\u0080OK"), Bytes.GetBytes("R_AUF0;1234;56\n"));

            Assert.True(d.DataLoggerOn(), d.LastError);
            Assert.Equal(Sent("\u00F5\u0080\u0080"), drive.Received("\u00F5"));
            Assert.True(lines.TryTake(out string line, 2000));
            Assert.Equal("R_AUF0;1234;56\n", line);
            Assert.True(d.CMD_F6_DataLoggerOff(), d.LastError);
        }

        [Fact]
        public void PushedStatusMessageIsRaisedWithItsFields()
        {
            var d = ConnectUsb();
            var pushed = new BlockingCollection<DalraVel_PACKET>();
            d.PushMessageReceived += (s, p) => pushed.Add(p);
            // Right after the acknowledgement the drive pushes an F9 SM frame: priority 02, then
            // ID, colour, display time and text separated by 0x81.
            drive.Answer("\u00F1SP", Frame("\u00F1SPOK"), Frame("\u00F9SM02" + "4711\u0081FF8000\u00813000\u0081Motor warm"));

            Assert.True(d.CMD_F1_PushMessagesEnable(), d.LastError);
            Assert.True(pushed.TryTake(out var packet, 2000));
            Assert.Equal(DalraVel_Cmd.CMD_F9_PushMsg_StatusInfo, packet.Command);
            var message = (PushStatusMessagePayload)packet.Payload;
            Assert.Equal(4711u, message.ID);
            Assert.Equal(2, message.Priority);
            // The six hex digits FF8000 are expected back as the int 0xFFFF8000, with the top byte
            // set.
            Assert.Equal(unchecked((int)0xFFFF8000), message.CollorCode);
            Assert.Equal(3000, message.DisplayTime);
            Assert.Equal("Motor warm", message.Text);
        }

        [Fact]
        public void WriteErrorWhenTheBleLinkIsGone()
        {
            var ble = ConnectBle();
            // DropConnections closes the link from the drive's side; the wait for IsConnected to
            // turn false is bounded at two seconds, and its result is not checked.
            drive.Peer.DropConnections();
            SpinWait.SpinUntil(() => !ble.IsConnected, 2000);

            Assert.False(ble.CMD_F1_SendDummyPacket());
            Assert.Equal("Endpoint write error: CMD_F1_SendDummyPacket", ble.LastError);
        }

        [Fact]
        public void StatusErrorOfTheAnswerIsReported()
        {
            var d = ConnectUsb();
            // Status F3 takes the place of OK, and LastError is expected as the status, a colon,
            // then the rest of the answer.
            drive.Answer("\u00F1" + "BL", Frame("\u00F1" + "BLF3no QR code"));
            Assert.False(d.CMD_F1_PerformQRlernrun());
            Assert.Equal("F3:no QR code", d.LastError);
        }

        [Fact]
        public void UnknownAnswerIsAReceiveErrorAndTheCommandTimesOut()
        {
            var d = ConnectUsb();
            var errors = new BlockingCollection<string>();
            d.ReceiveQueueErrorOccurs += (s, e) => errors.Add(e);
            // The echoed command XY matches no request, so the receive queue reports it and the
            // pending command waits until its timeout.
            drive.Answer("\u00F4M1", Frame("\u00F4XYOK"));

            Assert.False(d.CMD_F4_GetMotor1Info(out _));
            Assert.Equal("CMD_F4_GetMotor1Info: endpoint timeout", d.LastError);
            // With a zero timeout, the error must already be queued by the time the command has
            // returned.
            Assert.True(errors.TryTake(out string error, 0));
            Assert.Contains("Unknown recv packet cmd", error);
        }
    }
}
