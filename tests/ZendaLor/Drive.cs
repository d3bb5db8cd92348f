using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Tests.ZendaLor
{
    /// <summary>
    /// Plays the drive's data logger on a byte stream: answers the logger-on request (0xF5) with the acknowledge
    /// frame, then sends the given lines, run by run (or all in one write), and after them a live cycle every 20 ms; the logger-off request (0xF6)
    /// stops the lines and is acknowledged too.
    /// </summary>
    sealed class Drive
    {
        public byte[] Ack = { 0xF1, (byte)'K', (byte)'E', (byte)'O', (byte)'K', (byte)'F', (byte)'B', 0x0A };
        public const string Cycle = "M1:T-ist,25\nM1:Pos-ist,300.0\nM1:IEnd-mA,250\nM1:V-ist,12.5\nM1:D-ist,4\n";
        readonly string lines;
        public bool OneWrite;
        public readonly List<byte> Requests = new List<byte>();
        volatile bool streaming;

        public Drive(string lines) { this.lines = lines; }

        public void Serve(Stream s)
        {
            var writeLock = new object();
            while (true)
            {
                int b = s.ReadByte();
                if (b < 0) return;
                lock (Requests) Requests.Add((byte)b);
                if (b == 0xF6) streaming = false;
                lock (writeLock) s.Write(Ack, 0, Ack.Length);
                if (b != 0xF5 || streaming) continue;
                streaming = true;
                new Thread(() =>
                {
                    try
                    {
                        Thread.Sleep(300);
                        byte[] data;
                        // the runs one after the other, as a drive sends them seconds apart
                        foreach (var run in OneWrite ? new[] { lines } : Regex.Split(lines, "(?=AufA,)"))
                        {
                            data = Encoding.ASCII.GetBytes(run);
                            lock (writeLock) s.Write(data, 0, data.Length);
                            if (run.Length > 0) Thread.Sleep(200);
                        }
                        while (streaming)
                        {
                            data = Encoding.ASCII.GetBytes(Cycle);
                            lock (writeLock) s.Write(data, 0, data.Length);
                            Thread.Sleep(20);
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }
        }

        public bool Got(byte request) { lock (Requests) return Requests.Contains(request); }
        public int Count(byte request) { lock (Requests) return Requests.FindAll(b => b == request).Count; }
    }
}
