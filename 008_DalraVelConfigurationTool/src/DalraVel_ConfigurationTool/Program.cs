/*
 * Runs the configuration tool as a console program. Main loads the language and icon files through
 * LoadSettings and SetupXML, chooses a BLE or USB device by the /ble argument, and waits in
 * Connect for the first decisive connection state. It then prints the configuration and monitoring
 * items, runs commissioning in CommissioningForm when an /order: argument is present, and
 * disconnects. Print looks every text up in the shared _ml, so LoadSettings must create it before
 * anything is printed, and Print's constant false lets failure paths return it directly. The exit
 * code is 0 only when configuration, monitoring and any commissioning all succeed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BluetoothLE;
using ContentIcons;
using DalraVel;
using DalraVel.DalraVel_Proto.RECV_PAYLOAD;
using DalraVel.Interfaces;
using DalraVel_ConfigurationTool.DataEntities;
using DalraVel_ConfigurationTool.Helpers;
using FTDI_Handler;
using MultiLanguage;

namespace DalraVel_ConfigurationTool
{
    /// <summary>
    /// Start of the configuration tool: settings, connect (USB, or /ble), configuration, monitoring,
    /// commissioning with /order:&lt;number&gt;, disconnect; the progress goes to the console
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Shared by Print and CommissioningForm; it stays null until LoadSettings assigns it.
        /// </summary>
        internal static MultiLang _ml;
        /// <summary>
        /// Filled by ContIcons.GetIcons from the icon folder once the icon XML is set up.
        /// </summary>
        static readonly ImageList _icons = new ImageList();
        /// <summary>
        /// Kept in a static field, so the listener stays referenced for the whole run; it is
        /// created only on Win32NT.
        /// </summary>
        static NativeWindowListener _nwl;

        [STAThread]
        internal static int Main(string[] args)
        {
            // Runs first because every Print needs _ml; it fails only when the settings or icon
            // folder cannot be created.
            if (!LoadSettings()) return 1;

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                _nwl = new NativeWindowListener(cmdline => Console.WriteLine(cmdline));

            // LINQ Contains on the argument array matches "/ble" exactly and case-sensitively.
            bool ble = args.Contains("/ble");
            IDalraVel dalravel = ble ? new DalraVel_BLE(Constants.BLE_ENDPOINT_INFO)
                                     : new DalraVel_D2XX(Constants.FTDI_PROGRAMMER_USBDESCRIPTION_FLTR);
            // Subscribed before Connect, so status pushes that arrive while connecting are printed
            // too; payloads of any other type are ignored.
            dalravel.PushMessageReceived += (s, packet) =>
            {
                if (packet.Payload is PushStatusMessagePayload psmp)
                {
                    var pm = new PushMessage(psmp);
                    Console.WriteLine("{0} {1} {2}", pm.Paragraph, pm.ID, pm.Text);
                }
            };

            // On failure Connect has already disconnected and closed the device, so Main only
            // returns.
            if (!Connect(dalravel, ble)) return 1;

            // The non-short-circuit & reads monitoring even when reading the configuration failed.
            bool ok = ReadConfiguration(dalravel) & ReadMonitoring(dalravel);

            // "/order:1234" yields the number "1234"; a bare "/order:" still commissions, with an
            // empty number.
            string order = args.FirstOrDefault(x => x.StartsWith("/order:"));
            if (order != null)
                ok &= Commission(dalravel, order.Substring("/order:".Length));

            // Disconnect comes before Close here, in the same order as Connect's failure path.
            Print("DalraVelDisconnecting");
            dalravel.Disconnect();
            dalravel.Close();
            return ok ? 0 : 1;
        }

        /// <summary>
        /// Language.xml and Icons.xml in the settings folder: written when missing or outdated, then read
        /// </summary>
        internal static bool LoadSettings()
        {
            // _ml is created before the folders exist; its file is read only later, through
            // SetupXML.
            string langFile = Path.Combine(Constants.DalraVelSettingDir, Constants.DalraVelLanguageXML);
            _ml = new MultiLang(langFile, Constants.XMLMessages, Constants.XMLMainFormTexts);
            try
            {
                Directory.CreateDirectory(Constants.DalraVelSettingDir);
                Directory.CreateDirectory(Constants.DalraVelIconDir);
            }
            catch (Exception ex)
            {
                // Print returns false, so LoadSettings fails and Main exits with 1.
                return Print("RootFolderACLErr", ex.Message);
            }

            // The language result is ignored; after a failure the run continues with whatever
            // texts _ml holds.
            SetupXML(langFile, "Lang", "LangXMLcannotWrite", Constants.XMLLanguageXMLVersion,
                () => _ml.InitXML(Constants.XMLLanguageXMLVersion, Constants.XMLMainFormMenuLanguages, Constants.XMLMainFormTexts, Constants.XMLMessages),
                _ml.ReadXML, () => _ml.XMLVersion, () => _ml.LastError);

            string iconFile = Path.Combine(Constants.DalraVelSettingDir, Constants.DalraVelIconXML);
            var ci = new ContIcons(iconFile);
            // GetIcons runs only after a successful icon setup; its failure only prints LastError,
            // and LoadSettings still returns true.
            if (SetupXML(iconFile, "Icons", "IconsXMLCannotWrite", Constants.XMLIconXMLVersion,
                () => ci.InitXML(Constants.XMLIconXMLVersion, Constants.XMLIconPathsForm, Constants.XMLIconPathsContent),
                ci.ReadXML, () => ci.XMLVersion, () => ci.LastError) && !ci.GetIcons(Constants.DalraVelIconDir, _icons))
                Console.WriteLine(ci.LastError.Trim());
            return true;
        }

        /// <summary>
        /// Writes the file when it is missing, reads it, and when its XMLVersion differs from the built-in one
        /// keeps the old file as a backup (.bak) and writes and reads a new one
        /// </summary>
        static bool SetupXML(string file, string prefix, string cannotWrite, string version,
            Func<bool> init, Func<bool> read, Func<string> fileVersion, Func<string> lastError)
        {
            // init writes a fresh file, so read always has a file unless writing failed.
            if (!File.Exists(file))
            {
                Print(prefix + "XMLInit");
                if (!init()) return Print(cannotWrite, lastError());
            }

            Print(prefix + "XMLReading");
            if (!read()) return Print(prefix + "XMLCannotRead", lastError());
            // A matching version ends setup here, keeping the user's file unchanged.
            if (fileVersion() == version) return true;

            Print(prefix + "XMLVerDiffers");
            try
            {
                // Passing true replaces any backup left by an earlier version change.
                File.Copy(file, file + ".bak", true);
            }
            catch (Exception ex)
            {
                Print(prefix + "XMLErrBackup", ex.Message);
                // Returning true without rewriting keeps the already-read outdated file in use.
                return true;
            }
            if (!init()) return Print(cannotWrite, lastError());
            // Returns true when the new file reads; otherwise Print reports it and supplies false.
            return read() || Print(prefix + "XMLCannotRead", lastError());
        }

        /// <summary>
        /// Connects and waits for the first connected or disconnected state
        /// </summary>
        static bool Connect(IDalraVel dalravel, bool ble)
        {
            var done = new ManualResetEventSlim();
            bool connected = false;
            dalravel.ConnectionStatusChanged += (s, e) =>
            {
                // The handler stays subscribed after the wait ends; this check stops later events
                // from changing connected or printing.
                if (done.IsSet) return;
                if (e is BLE_ConnectionStatusEventArgs be)
                {
                    switch (be.ConnectionState)
                    {
                        // Progress is passed as the format argument of the message text.
                        case BLE_ConnectionState.Connecting: Print("MiBLEConnecting", null, be.Progress); break;
                        case BLE_ConnectionState.Established: Print("MiBLEConnEstablished", null, be.Progress); break;
                        case BLE_ConnectionState.Connected: Print("MiBLEConnected", null, be.Progress); connected = true; done.Set(); break;
                        case BLE_ConnectionState.Disconnected:
                            // NotReady and Timeout get their own texts; every other reason shares
                            // "MiBLEConnErr".
                            Print(be.DisconnectReason == BLE_DisconnectReason.NotReady ? "MiBLENotEnabled"
                                : be.DisconnectReason == BLE_DisconnectReason.Timeout ? "MiBLEConnTimeout" : "MiBLEConnErr", be.Message);
                            done.Set();
                            break;
                    }
                }
                else if (e is ConnectionStatusEventArgs ue)
                {
                    if (ue.ConnectionState == FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTED)
                        connected = true;
                    else if (ue.ConnectionState == FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED)
                        Print(UsbDisconnectText(ue.DisconnectReason), ue.Message);
                    // Any USB state event ends the wait, but only CONNECTED counts as success.
                    done.Set();
                }
            };

            Print(ble ? "DalraVelConnectingBLE" : "DalraVelConnectingUSB");
            dalravel.Connect();
            // After three minutes without a decisive event, connected is still false and the
            // failure path runs.
            done.Wait(TimeSpan.FromMinutes(3));
            if (!connected)
            {
                Print("ErrConnectDalraVel");
                dalravel.Disconnect();
                dalravel.Close();
            }
            return connected;
        }

        /// <summary>
        /// No target found, the target removed, or closed again because the drive did not answer the handshake
        /// </summary>
        static string UsbDisconnectText(FTDIHandler_DisconnectReason reason)
        {
            // Unlisted reasons map to "MiUSBConnNotReady".
            switch (reason)
            {
                case FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_DEVICE_NOT_FOUND: return "MiUSBConnTimeout";
                case FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_DEVICE_REMOVED: return "MiUSBConnErr";
                default: return "MiUSBConnNotReady";
            }
        }

        /// <summary>
        /// Reads the configuration structure and values and prints its items with their values
        /// </summary>
        static bool ReadConfiguration(IDalraVel dalravel)
        {
            Print("GettingMenuContent");
            if (!dalravel.CMD_F1_GetConfigStructAndValues(out List<byte[]> rawlines))
                return Print("ErrLoadDalraVelMenu", dalravel.LastError);

            Print("VerifyingDalraVelMenu");
            // Parsing validates the raw lines; an error text from the parser is printed below the
            // message.
            if (!DalraVelConfigHelper.ParseConfigStructure(rawlines, out List<MiConfigItem> items, out string error))
                return Print("ErrVerifyDalraVelMenu", error);

            foreach (var item in items)
                Console.WriteLine("{0} {1} {2} {3} {4}{5}", item.Index, item.ParentIdx, item.Type, item.Text, Visibility(item.Visible), Values(item));
            return true;
        }

        static string Visibility(bool visible) => visible ? "visible" : "hidden";

        /// <summary>
        /// The values that ParseConfigStructure reads for the item's type
        /// </summary>
        static string Values(MiConfigItem item)
        {
            switch (item.Type)
            {
                // Every case starts with a space, so the appended text is separated from the
                // visibility word.
                case MiConfigItemType.ComboLabel: return " default " + item.ComboDefaultIdx;
                case MiConfigItemType.ComboItem: return item.IsComboItemSelected ? " selected" : "";
                case MiConfigItemType.Slider: return string.Format(" min {0} value {1} step {2} max {3}", item.SliderMin, item.SliderVal, item.SliderStep, item.SliderMax);
                case MiConfigItemType.ToggleOption:
                case MiConfigItemType.MatrixToggleOption: return string.Format(" {0}/{1} state {2}", item.Toggle1Txt, item.Toggle2Txt, item.ToggleStateIdx);
                // The X format prints the masks in hex, e.g., 255 as "FF".
                case MiConfigItemType.MatrixParameter: return string.Format(" values {0:X} display {1:X} defaults {2:X}", item.MatrixValuesMask, item.MatrixDisplayMask, item.MatrixDefValsMask);
                default: return "";
            }
        }

        /// <summary>
        /// Reads the monitoring structure and values and prints index, text, value, unit, visibility and colour
        /// </summary>
        static bool ReadMonitoring(IDalraVel dalravel)
        {
            // The || stops early, so values are requested only after the structure was read.
            if (!dalravel.CMD_F1_GetMonitorStruct(out List<byte[]> rawlines) || !dalravel.CMD_F1_GetMonitorValues(out byte[] rawdata))
                return Print("ErrSendDataToDalraVel", dalravel.LastError);

            // The results of these two calls are not checked; a bad response surfaces when the
            // merge throws.
            DalraVelConfigHelper.ParseMonitoringStructure(rawlines, out List<MonitoringItem> items);
            DalraVelConfigHelper.UnstuffMonValResponse(rawdata, out string json);
            try
            {
                DalraVelConfigHelper.MergeMonitoringValuesIntoStruct(json, ref items);
            }
            catch (Exception ex)
            {
                return Print("DalraVelrecvDataMismatch", ex.Message);
            }

            foreach (var item in items)
                Console.WriteLine("{0} {1} {2} {3} {4} {5}", item.Index, item.Text, item.Value, item.Unit, Visibility(item.Visible), item.Color.IsEmpty ? "" : item.Color.Name);
            return true;
        }

        /// <summary>
        /// Shows CommissioningForm while the order number is sent and the learn run performed; ends when CommissioningForm is closed
        /// </summary>
        static bool Commission(IDalraVel dalravel, string number)
        {
            // Written by the background task and read only after the form has closed.
            bool ok = false;
            using (var form = new CommissioningForm(_ml))
            {
                // Shown starts the work once the dialog is visible; Task.Run keeps the UI thread
                // free to animate.
                form.Shown += (s, e) => Task.Run(() =>
                {
                    Print("CommissioningPerform");
                    // The learn run starts only if sending the order number succeeded.
                    ok = dalravel.CMD_F1_SendOrderNumber(string.Format(Constants.DalraVelOrderPattern, number))
                         && dalravel.CMD_F1_PerformQRlernrun();
                    Print(ok ? "CommissioningSuccessfull" : "CommissioningFailed", ok ? null : dalravel.LastError);
                    // StopSuccess and StopFailed change controls, so BeginInvoke runs them on the
                    // form's UI thread.
                    form.BeginInvoke(ok ? (Action)form.StopSuccess : form.StopFailed);
                });
                // Blocks until the form closes; with the control box off, only the close button,
                // which appears after the result animation, ends it.
                Application.Run(form);
            }
            return ok;
        }

        /// <summary>
        /// Prints a message text of Constants.XMLMessages (a format with arg), and the detail when there is one; returns false
        /// </summary>
        static bool Print(string key, string detail = null, object arg = null)
        {
            // When arg is null, a {0} in the text formats as empty.
            Console.WriteLine(string.Format(_ml.GetElementTextMsg(key), arg));
            if (!string.IsNullOrEmpty(detail)) Console.WriteLine(detail);
            // The constant false lets callers write "return Print(...)" for failures.
            return false;
        }
    }
}
