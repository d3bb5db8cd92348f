/*
 * Drives an IDalraVel from the command line. After connecting, each remaining argument is taken as
 * a command, and commands that need values take them from the arguments that follow. Events print
 * on whatever thread raises them, while the command loop runs on the calling thread. The exit code
 * is 2 when no connection is made within 15 seconds, 1 when any command failed or was unknown, and
 * 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using BluetoothLE;
using BluetoothLE.DataEntities;
using DalraVel;
using DalraVel.DalraVel_Proto;
using DalraVel.DalraVel_Proto.RECV_PAYLOAD;
using DalraVel.Enums;
using DalraVel.Interfaces;
using FTDI_Handler;

namespace Examples
{
    /// <summary>
    /// IDalraVel (003, over 001 for Bluetooth LE): connects to the drive over USB (FTD2XX_DEVICES, description
    /// "DalraVel") or, with --ble, over Bluetooth LE (BLE_DEVICES, device "AZT2020" as the configuration tool uses),
    /// runs the commands named on the command line in order, printing each result or LastError, and prints the
    /// push messages and datalogger lines that arrive.
    /// Commands: dummy commissioning order N qrcode C learnrun language German|English|XML param CMD_F1_CFG_... INDEX VALUE
    /// config monitor monvalues pushon pushoff pushquery hwver serial prodtime motor1 motor2 loggeron loggeroff
    /// </summary>
    static class DalraVelExample
    {
        public static int Run(string[] args)
        {
            // --ble may stand anywhere and the other arguments keep their order. For example,
            // "order 123 hwver --ble" runs order with 123 and then hwver, over Bluetooth LE.
            var queue = new Queue<string>(args.Where(a => a != "--ble"));
            IDalraVel dalravel = args.Contains("--ble")
                ? new DalraVel_BLE(new BleEndPointInfo
                {
                    Name = "AZT2020",
                    GAT_UUID = "6E400001-B5A3-F393-E0A9-E50E24DCCA9E",
                    Characteristics_TX = "6E400002-B5A3-F393-E0A9-E50E24DCCA9E",
                    Characteristics_RX = "6E400003-B5A3-F393-E0A9-E50E24DCCA9E"
                })
                : new DalraVel_D2XX("DalraVel");

            var settled = new ManualResetEventSlim(); // connected, or given up
            // FTDI and Bluetooth LE raise different argument types. A disconnected state from
            // either, or IsConnected being true after any event, releases the wait.
            dalravel.ConnectionStatusChanged += (s, e) =>
            {
                if (e is BLE_ConnectionStatusEventArgs b)
                {
                    Console.WriteLine($"connection: {b.ConnectionState} {b.DisconnectReason} {b.Message}");
                    if (b.ConnectionState == BLE_ConnectionState.Disconnected) settled.Set();
                }
                else if (e is ConnectionStatusEventArgs c)
                {
                    Console.WriteLine($"connection: {c.ConnectionState} {c.Message}");
                    if (c.ConnectionState == FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED) settled.Set();
                }
                if (dalravel.IsConnected) settled.Set();
            };
            dalravel.PushMessageReceived += (s, p) =>
            {
                // Payloads of other types print with empty fields, because the cast yields null.
                // The colour prints as eight hex digits.
                var m = p.Payload as PushStatusMessagePayload;
                Console.WriteLine($"push message: {p.Command} id {m?.ID} priority {m?.Priority} colour {m?.CollorCode:X8} time {m?.DisplayTime} text {m?.Text}");
            };
            dalravel.DataLoggerDataReceived += (s, line) => Console.WriteLine("datalogger: " + line.TrimEnd());
            dalravel.ReceiveQueueErrorOccurs += (s, error) => Console.WriteLine("receive error: " + error);

            dalravel.Connect();
            // A timeout and a wait that settled without a connection both lead to exit code 2.
            if (!settled.Wait(TimeSpan.FromSeconds(15)) || !dalravel.IsConnected)
            {
                Console.WriteLine("not connected");
                dalravel.Disconnect();
                return 2;
            }
            Console.WriteLine("connected to " + dalravel.ConnectedTargetInfo);

            // Counts unknown commands as well as commands that returned false.
            int failed = 0;
            while (queue.Count > 0)
            {
                string command = queue.Dequeue();
                string result = null;
                bool ok;
                switch (command)
                {
                    case "dummy": ok = dalravel.CMD_F1_SendDummyPacket(); break;
                    case "commissioning": ok = dalravel.CMD_F1_GetCommissioningState(out bool performed); result = "performed: " + performed; break;
                    // The next argument is taken as the value. If none is left, Dequeue on the
                    // empty queue throws InvalidOperationException.
                    case "order": ok = dalravel.CMD_F1_SendOrderNumber(queue.Dequeue()); break;
                    case "qrcode": ok = dalravel.CMD_F1_SendQRcode(queue.Dequeue()); break;
                    case "learnrun": ok = dalravel.CMD_F1_PerformQRlernrun(); break;
                    // The next argument must name a ContentLanguage member with matching case,
                    // because Enum.Parse is called without ignoring case.
                    case "language": ok = dalravel.CMD_F1_SetLangugage((ContentLanguage)Enum.Parse(typeof(ContentLanguage), queue.Dequeue())); break;
                    case "param":
                        // Takes three arguments in order: a DalraVel_Cmd name, an index and a
                        // value, with the last two parsed as int.
                        ok = dalravel.CMD_F1_SendConfigParameter((DalraVel_Cmd)Enum.Parse(typeof(DalraVel_Cmd), queue.Dequeue()), int.Parse(queue.Dequeue()), int.Parse(queue.Dequeue()));
                        break;
                    case "config": ok = dalravel.CMD_F1_GetConfigStructAndValues(out var config); result = Lines(config); break;
                    case "monitor": ok = dalravel.CMD_F1_GetMonitorStruct(out var monitor); result = Lines(monitor); break;
                    case "monvalues": ok = dalravel.CMD_F1_GetMonitorValues(out byte[] values); result = Text(values); break;
                    case "pushon": ok = dalravel.CMD_F1_PushMessagesEnable(); break;
                    case "pushoff": ok = dalravel.CMD_F1_PushMessagesDisable(); break;
                    case "pushquery": ok = dalravel.CMD_F1_PushMessagesQuery(); break;
                    case "hwver": ok = dalravel.CMD_F2_GetHardwareVersion_Main(out byte[] hwver); result = Text(hwver); break;
                    // These write the device's text directly into result.
                    case "serial": ok = dalravel.CMD_F4_GetSerialNumber(out result); break;
                    case "prodtime": ok = dalravel.CMD_F4_GetProductionTimestamp(out result); break;
                    case "motor1": ok = dalravel.CMD_F4_GetMotor1Info(out result); break;
                    case "motor2": ok = dalravel.CMD_F4_GetMotor2Info(out result); break;
                    case "loggeron": ok = dalravel.DataLoggerOn(); break;
                    case "loggeroff": ok = dalravel.CMD_F6_DataLoggerOff(); break;
                    // continue skips the result line, and the argument after this one is then read
                    // as a command.
                    default: Console.WriteLine("unknown command: " + command); failed++; continue;
                }
                // On failure, LastError is printed instead of OK.
                Console.WriteLine(ok ? $"{command}: OK {result}" : $"{command}: {dalravel.LastError}");
                if (!ok) failed++;
            }

            Thread.Sleep(1000); // push messages and datalogger lines that are still on their way
            dalravel.Disconnect();
            dalravel.Close();
            return failed == 0 ? 0 : 1;
        }

        /// <summary>
        /// Null data prints as an empty string.
        /// </summary>
        static string Text(byte[] data) => Encoding.Default.GetString(data ?? new byte[0]);

        /// <summary>
        /// For example, two entries give "2 lines", followed by each entry on its own line,
        /// indented two spaces, with trailing whitespace removed.
        /// </summary>
        static string Lines(List<byte[]> lines) => $"{lines.Count} lines" + string.Concat(lines.Select(l => Environment.NewLine + "  " + Text(l).TrimEnd()));
    }
}
