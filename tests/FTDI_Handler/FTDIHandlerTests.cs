/*
 * Tests FTDIHandler against two loopback peers listed in FTD2XX_DEVICES: listing targets,
 * connecting by serial number, reconnecting to the last device, refusing a device that is not
 * attached, and AutoConnect with a description filter. Every connection status event goes into a
 * queue that NextEvent takes from, waiting up to four seconds, so the tests check the exact order
 * and number of events. The peers only count accepted connections, which shows whether a device
 * was really opened. Dispose disconnects, clears the variable and stops both peers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Tests.Helpers;
using Xunit;

namespace Tests.FTDI_Handler
{
    using global::FTDI_Handler;

    // The FTDI targets are loopback peers listed in FTD2XX_DEVICES, as the FTD2XX_NET stand-in reads them.
    public class FTDIHandlerTests : IDisposable
    {
        /// <summary>
        /// Each peer serves with an empty handler; only its Accepted count matters here.
        /// </summary>
        readonly LoopbackPeer drive = new LoopbackPeer(s => { });
        readonly LoopbackPeer other = new LoopbackPeer(s => { });
        readonly FTDIHandler handler = new FTDIHandler();
        readonly BlockingCollection<FTDIHandler_ConnectionStatusEventArgs> events = new BlockingCollection<FTDIHandler_ConnectionStatusEventArgs>();

        public FTDIHandlerTests()
        {
            // Entries are separated by ';', and each entry holds a serial number, a description
            // and an endpoint.
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES",
                "FT1,DalraVel Drive," + drive.Endpoint + ";FT2,USB Serial," + other.Endpoint);
            handler.FTDIHandler_ConnectionStatusChanged += (s, e) => events.Add(e);
        }

        public void Dispose()
        {
            handler.Disconnect();
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", null);
            drive.Dispose();
            other.Dispose();
        }

        FTDIHandler_ConnectionStatusEventArgs NextEvent()
        {
            Assert.True(events.TryTake(out var e, 4000), "no connection event");
            return e;
        }

        [Fact]
        public void GetTargets_lists_every_attached_device()
        {
            Assert.True(handler.GetTargets(out List<TargetInfo> targets));

            // Targets come back in the order of the variable, as the description followed by the
            // serial number in brackets.
            Assert.Equal(new[] { "DalraVel Drive (FT1)", "USB Serial (FT2)" },
                targets.ConvertAll(t => t.Description + " (" + t.SN + ")"));
        }

        [Fact]
        public void Connect_opens_the_device_by_serial_number_and_Disconnect_closes_it()
        {
            Assert.True(handler.Connect("FT2"));

            Assert.Equal(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTED, NextEvent().ConnectionState);
            Assert.True(handler.IsTargetConnected);
            Assert.Equal("FT2", handler.ConnectedSN);
            Assert.Equal("USB Serial", handler.ConnectedDescription);
            // Accepted reaching 1 shows the handler opened FT2's endpoint and not FT1's.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => other.Accepted == 1, 2000));

            handler.Disconnect();

            Assert.Equal(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, NextEvent().ConnectionState);
            Assert.False(handler.IsTargetConnected);
            Assert.Equal(string.Empty, handler.ConnectedSN);

            // without a serial number the last device is opened again
            Assert.True(handler.Connect());
            // Accepted reaching 2 shows a second, new connection to the same endpoint.
            Assert.Equal("FT2", handler.ConnectedSN);
            Assert.True(System.Threading.SpinWait.SpinUntil(() => other.Accepted == 2, 2000));
        }

        [Fact]
        public void Connect_to_a_device_that_is_not_attached_fails_with_LastError()
        {
            Assert.False(handler.Connect("FT9"));

            Assert.False(handler.IsTargetConnected);
            Assert.Contains("FT9", handler.LastError.ErrMessage);
            // A failed Connect raises no status event at all.
            Assert.Empty(events);
        }

        [Fact]
        public void AutoConnect_opens_the_filtered_device_and_notices_its_removal()
        {
            // this handler runs after the one that hands the event to the test, so the test waits for its answer
            var connectedAtEvent = new System.Threading.Tasks.TaskCompletionSource<bool>();
            // This handler records IsTargetConnected at the moment the CONNECTED event fires, so
            // the test can check that the flag is already set when the event is raised.
            handler.FTDIHandler_ConnectionStatusChanged += (s, e) =>
            {
                if (e.ConnectionState == FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTED)
                    connectedAtEvent.TrySetResult(handler.IsTargetConnected);
            };
            handler.TargetDescrFilter = "DalraVel";

            // The second call must not start another attempt: only one CONNECTING event, one
            // CONNECTED event and one accepted connection may follow.
            handler.AutoConnect(true, 5);
            handler.AutoConnect(true, 5);

            Assert.Equal(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTING, NextEvent().ConnectionState);
            Assert.Equal(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTED, NextEvent().ConnectionState);
            Assert.True(connectedAtEvent.Task.Wait(4000) && connectedAtEvent.Task.Result);
            Assert.Equal("FT1", handler.ConnectedSN);
            Assert.True(System.Threading.SpinWait.SpinUntil(() => drive.Accepted == 1, 2000));
            Assert.Equal(0, other.Accepted);

            // Closing the link from the peer's side is expected to be reported as DEVICE_REMOVED,
            // with no further events.
            drive.DropConnections();

            var removed = NextEvent();
            Assert.Equal(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, removed.ConnectionState);
            Assert.Equal(FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_DEVICE_REMOVED, removed.DisconnectReason);
            Assert.False(handler.IsTargetConnected);
            Assert.Empty(events);
        }

        [Fact]
        public void AutoConnect_gives_up_after_n_tries_with_LastError_and_the_device_list()
        {
            handler.TargetDescrFilter = "Firmware Loader";

            // No listed device matches "Firmware Loader", so after two tries the handler is
            // expected to give up with DEVICE_NOT_FOUND, put the filter and the full device list
            // in LastError, and open nothing.
            handler.AutoConnect(true, 2);

            Assert.Equal(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_CONNECTING, NextEvent().ConnectionState);
            var gaveUp = NextEvent();
            Assert.Equal(FTDIHandler_ConnectionState.FTDIHandler_CONNSTATE_DISCONNECTED, gaveUp.ConnectionState);
            Assert.Equal(FTDIHandler_DisconnectReason.FTDIHandler_DISCONREASON_DEVICE_NOT_FOUND, gaveUp.DisconnectReason);
            Assert.Contains("Firmware Loader", handler.LastError.ErrMessage);
            Assert.Contains("DalraVel Drive (FT1)", handler.LastError.FTDIList);
            Assert.Contains("USB Serial (FT2)", handler.LastError.FTDIList);
            Assert.Equal(0, drive.Accepted + other.Accepted);
        }
    }
}
