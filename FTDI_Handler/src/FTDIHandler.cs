/*
 * Tracks one FTDI device through a single FTDI instance. GetTargets lists the attached devices,
 * and open and close change the handle together with ConnectedSN and ConnectedDescription.
 * Failures to find or open a device leave their text in LastError. Connect and Disconnect work on
 * the calling thread. AutoConnect starts a background thread that polls every 500 ms, first to
 * open the single matching device and then to notice that it was removed. The handle, the watcher
 * token and the connection properties are changed under _sync, and the status event is raised
 * after the lock is released.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using FTD2XX_NET;

namespace FTDI_Handler
{
    /// <summary>
    /// Lists the attached FTDI targets, opens one by serial number or, in the background,
    /// the one whose description contains TargetDescrFilter, and reports the connection state.
    /// The line settings (baud rate, data characteristics) stay with the caller.
    /// </summary>
    public class FTDIHandler
    {
        /// <summary>
        /// Pause between polls, in milliseconds. With n = 3 the thread gives up after its third
        /// failed try, about 1000 ms after starting, because it sleeps only between tries.
        /// </summary>
        private const int AutoConnectInterval = 500;

        /// <summary>
        /// Guards the device handle, the watcher token and the connection properties between
        /// callers and the background thread.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Token of the running watcher, or null when none runs. Each thread keeps its own object
        /// and exits once this field no longer holds it, so setting the field to null stops the
        /// thread at its next poll.
        /// </summary>
        private object _watcher = null;
        /// <summary>
        /// Serial number of the last opened device. close leaves it set, so Connect without an
        /// argument can reopen that device.
        /// </summary>
        private string _lastSN = null;

        public FTDI Ftdi { get; } = new FTDI();

        /// <summary>
        /// This and ConnectedSN are empty whenever close has run, because close resets both.
        /// </summary>
        public string ConnectedDescription { get; private set; } = string.Empty;
        public string ConnectedSN { get; private set; } = string.Empty;

        /// <summary>part of the description of the target that AutoConnect opens</summary>
        public string TargetDescrFilter { get; set; } = string.Empty;

        /// <summary>
        /// A successful open stores a new empty error. A failure stores its message and, where the
        /// device list can be read, the list of attached targets.
        /// </summary>
        public FTDIHandler_Error LastError { get; private set; } = new FTDIHandler_Error();

        /// <summary>
        /// Raised with CONNECTING when a watcher starts, with CONNECTED after an open, and with
        /// DISCONNECTED carrying USER, DEVICE_REMOVED or DEVICE_NOT_FOUND.
        /// </summary>
        public event EventHandler<FTDIHandler_ConnectionStatusEventArgs> FTDIHandler_ConnectionStatusChanged;

        /// <summary>true while the opened device is still there</summary>
        public bool IsTargetConnected
        {
            get
            {
                string description;
                // An opened device counts as gone once asking it for its description no longer
                // returns FT_OK.
                return Ftdi.IsOpen && Ftdi.GetDescription(out description) == FTDI.FT_STATUS.FT_OK;
            }
        }

        public bool GetTargets(out List<TargetInfo> targets)
        {
            targets = new List<TargetInfo>();
            UInt32 numFtDevices = 0;
            // A count of zero skips the device-list call and returns true with an empty list.
            if (Ftdi.GetNumberOfDevices(ref numFtDevices) != FTDI.FT_STATUS.FT_OK)
            {
                return false;
            }

            FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTDI.FT_DEVICE_INFO_NODE[numFtDevices];
            if (numFtDevices > 0 && Ftdi.GetDeviceList(ftdiDeviceList) != FTDI.FT_STATUS.FT_OK)
            {
                return false;
            }

            for (int i = 0; i < numFtDevices; i++)
            {
                // ID is the position in the driver's list, so skipped null entries leave gaps in
                // the IDs.
                if (ftdiDeviceList[i] != null)
                {
                    targets.Add(new TargetInfo() { ID = i, Description = ftdiDeviceList[i].Description, SN = ftdiDeviceList[i].SerialNumber });
                }
            }
            return true;
        }

        /// <summary>
        /// Opens the device with the given serial number, or without one the last device again.
        /// </summary>
        public bool Connect(string sn = null)
        {
            lock (_sync)
            {
                // Without a serial number, the last opened device is tried again.
                if (!open(sn ?? _lastSN))
                {
                    return false;
                }
            }
            // The event is raised outside the lock, so handlers run without _sync held.
            OnConnectionStatusChanged(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTED, FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN);
            return true;
        }

        public void Disconnect()
        {
            lock (_sync)
            {
                // Clearing the token stops a running watcher at its next poll, so it neither
                // reopens the device nor reports a removal.
                _watcher = null;
                close();
            }
            OnConnectionStatusChanged(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_USER);
        }

        /// <summary>
        /// Starts (or stops) watching in the background for the one target whose description
        /// contains TargetDescrFilter: it is opened when found, and its removal is reported.
        /// After n tries without success LastError is set and DISCONNECTED is raised.
        /// </summary>
        public void AutoConnect(bool enable, int n)
        {
            lock (_sync)
            {
                if (!enable)
                {
                    _watcher = null;
                    return;
                }
                // A watcher is already running, so the n of this call is ignored.
                if (_watcher != null)
                {
                    return;
                }
                object watcher = new object();
                _watcher = watcher;
                // A background thread does not keep the process alive.
                new Thread(() => autoConnect(watcher, n)) { IsBackground = true, Name = "FTDIHandler AutoConnect" }.Start();
            }
        }

        private void autoConnect(object watcher, int n)
        {
            // Sent once per watcher, before its first try.
            OnConnectionStatusChanged(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTING, FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN);

            bool connected = false;
            int tries = 0;
            while (true)
            {
                // reason doubles as the stop signal: it stays UNKNOWN for as long as the loop
                // should go on.
                bool justConnected = false;
                FTDIHandler_DisconnectReason reason = FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN;
                lock (_sync)
                {
                    // Another call has stopped this watcher, so the thread ends without raising
                    // any event.
                    if (_watcher != watcher)
                    {
                        return;
                    }

                    // Once a device is connected, the loop only watches for its removal and no
                    // longer counts tries.
                    if (connected)
                    {
                        // the opened target went away
                        if (!IsTargetConnected)
                        {
                            LastError = new FTDIHandler_Error() { ErrMessage = "FTDI target " + ConnectedSN + " was removed", FTDIList = listTargets() };
                            close();
                            reason = FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_DEVICE_REMOVED;
                        }
                    }
                    else if (connectTarget())
                    {
                        connected = justConnected = true;
                    }
                    else if (++tries >= n)
                    {
                        // Only failed opens are counted. With n of 0 or less, the first failure
                        // already ends the watcher.
                        reason = FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_DEVICE_NOT_FOUND;
                    }

                    if (reason != FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN)
                    {
                        // The watcher clears its own token before reporting, so a later
                        // AutoConnect can start a new one.
                        _watcher = null;
                    }
                }

                if (reason != FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN)
                {
                    // Each ending path raises one DISCONNECTED event, after the lock has been
                    // left.
                    OnConnectionStatusChanged(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, reason);
                    return;
                }
                if (justConnected)
                {
                    OnConnectionStatusChanged(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTED, FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_UNKNOWN);
                }

                // The thread sleeps without the lock, so Connect, Disconnect and AutoConnect are
                // not blocked between polls.
                Thread.Sleep(AutoConnectInterval);
            }
        }

        /// <summary>
        /// Opens the one attached target whose description contains TargetDescrFilter.
        /// </summary>
        private bool connectTarget()
        {
            List<TargetInfo> targets;
            if (!GetTargets(out targets))
            {
                LastError = new FTDIHandler_Error() { ErrMessage = "Error getting FTDI devices" };
                return false;
            }

            // An empty filter matches every description, so then exactly one device may be
            // attached.
            List<TargetInfo> filtered = targets.FindAll(t => t.Description.Contains(TargetDescrFilter));
            // Zero matches or several matches are refused, so only a unique device gets opened.
            if (filtered.Count != 1)
            {
                LastError = new FTDIHandler_Error()
                {
                    ErrMessage = (filtered.Count == 0 ? "No FTDI target attached with description " : "Too many FTDI targets attached with description ") + TargetDescrFilter,
                    FTDIList = listTargets()
                };
                return false;
            }
            return open(filtered[0].SN);
        }

        private bool open(string sn)
        {
            if (Ftdi.OpenBySerialNumber(sn) != FTDI.FT_STATUS.FT_OK)
            {
                LastError = new FTDIHandler_Error() { ErrMessage = "Cannot open FTDI target " + sn, FTDIList = listTargets() };
                return false;
            }

            string description;
            // The description is read back from the opened handle to fill ConnectedDescription.
            Ftdi.GetDescription(out description);
            ConnectedSN = sn;
            ConnectedDescription = description;
            _lastSN = sn;
            LastError = new FTDIHandler_Error();
            return true;
        }

        private void close()
        {
            Ftdi.Close();
            ConnectedSN = string.Empty;
            ConnectedDescription = string.Empty;
        }

        private string listTargets()
        {
            StringBuilder msg = new StringBuilder();
            List<TargetInfo> targets;
            if (GetTargets(out targets))
            {
                foreach (TargetInfo target in targets)
                {
                    // Writes one line per target in the form ID - description (serial). The result
                    // is an empty string when listing fails.
                    msg.AppendLine(target.ID + " - " + target.Description + " (" + target.SN + ")");
                }
            }
            return msg.ToString();
        }

        protected virtual void OnConnectionStatusChanged(FTDIHandler_ConnectionState state, FTDIHandler_DisconnectReason reason)
        {
            // Handlers run on the calling thread, which for AutoConnect is the background thread.
            FTDIHandler_ConnectionStatusChanged?.Invoke(this, new FTDIHandler_ConnectionStatusEventArgs() { ConnectionState = state, DisconnectReason = reason });
        }
    }
}
