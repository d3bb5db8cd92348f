using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// Devices are played here: the stand-ins in stubs/ connect to this peer, and the test decides what it answers.
// Tests share process-wide settings (FTD2XX_DEVICES, BLE_DEVICES), so they run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.Helpers
{
    /// <summary>A TCP listener on 127.0.0.1 that hands every accepted connection to <c>serve</c> on its own thread.</summary>
    public sealed class LoopbackPeer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly Action<NetworkStream> serve;

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;
        public string Endpoint => "127.0.0.1:" + Port;
        /// <summary>Connections accepted so far; it grows on the accept thread, so wait for it (SpinWait.SpinUntil).</summary>
        public int Accepted { get; private set; }

        public LoopbackPeer(Action<NetworkStream> serve)
        {
            this.serve = serve;
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    lock (clients) { clients.Add(client); Accepted++; }
                    new Thread(() =>
                    {
                        try { serve(client.GetStream()); }
                        catch (Exception) { } // the device side ends when the connection goes
                    }) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { } // listener stopped
            catch (ObjectDisposedException) { }
        }

        /// <summary>Drops every open connection, as if the device was unplugged; the listener stays.</summary>
        public void DropConnections()
        {
            lock (clients) { foreach (var c in clients) c.Close(); clients.Clear(); }
        }

        public void Dispose()
        {
            listener.Stop();
            DropConnections();
        }

        /// <summary>Reads exactly count bytes, or fewer when the connection ends.</summary>
        public static byte[] ReadExactly(NetworkStream s, int count)
        {
            var buf = new byte[count];
            int got = 0;
            while (got < count)
            {
                int n = s.Read(buf, got, count - got);
                if (n <= 0) break;
                got += n;
            }
            if (got < count) Array.Resize(ref buf, got);
            return buf;
        }
    }
}
