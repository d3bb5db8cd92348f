using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Tests.Helpers;

namespace Tests.Helpers
{
    /// <summary>
    /// Plays the DalraVel drive on a LoopbackPeer, the far end of the FTD2XX_NET and Bluetooth LE stand-ins: each
    /// request line (or the single datalogger-off byte 0xF6) is looked up by its first three bytes in Answers and
    /// answered with the frames found there. Frames are built like the drive's: header, command, status and data,
    /// the XOR checksum of all that as two hex digits, and the line feed.
    /// </summary>
    public sealed class DrivePeer : IDisposable
    {
        public static readonly Encoding Bytes = Encoding.GetEncoding(28591); // one char per byte

        public readonly LoopbackPeer Peer;
        public readonly ConcurrentDictionary<string, byte[][]> Answers = new ConcurrentDictionary<string, byte[][]>();
        public readonly BlockingCollection<string> Requests = new BlockingCollection<string>();

        public DrivePeer()
        {
            Peer = new LoopbackPeer(Serve);
            Answer("\u00F6", Frame("\u00F1\u0080\u0080OK"));      // datalogger off
            Answer("\u00F5\u0080\u0080", Frame("\u00F1\u0080\u0080OK")); // datalogger on
        }

        /// <summary>header, command and status (and data) as one char per byte, then checksum and line feed</summary>
        public static byte[] Frame(string body)
        {
            byte[] data = Bytes.GetBytes(body);
            byte cs = 0;
            foreach (byte b in data) cs ^= b;
            return data.Concat(Encoding.ASCII.GetBytes(cs.ToString("X2"))).Concat(new byte[] { 10 }).ToArray();
        }

        public void Answer(string request, params byte[][] frames) => Answers[request] = frames;

        void Serve(NetworkStream stream)
        {
            var line = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                line.Add((byte)b);
                if (b != 10 && !(line.Count == 1 && b == 0xF6)) continue;
                string request = Bytes.GetString(line.ToArray());
                line.Clear();
                Requests.Add(request);
                if (Answers.TryGetValue(request.Substring(0, Math.Min(3, request.Length)), out var frames))
                    foreach (var frame in frames) stream.Write(frame, 0, frame.Length);
            }
        }

        /// <summary>The next request that begins with prefix, within two seconds.</summary>
        public string Received(string prefix)
        {
            while (Requests.TryTake(out string request, 2000))
                if (request.StartsWith(prefix)) return request;
            return null;
        }

        public void Dispose() => Peer.Dispose();
    }
}
