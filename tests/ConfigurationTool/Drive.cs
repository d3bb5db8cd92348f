using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using Tests.Helpers;

namespace Tests.ConfigurationTool
{
    /// <summary>
    /// Plays the DalraVel drive on the far end of the FTD2XX_NET stand-in (or the Bluetooth LE one): answers the
    /// datalogger-off handshake and the configuration tool's F1 requests, and records what it was asked.
    /// </summary>
    sealed class Drive : System.IDisposable
    {
        public readonly LoopbackPeer Peer;
        public readonly List<string> Requests = new List<string>();
        public string LearnRunStatus = "OK";

        public Drive() { Peer = new LoopbackPeer(Serve); }

        /// <summary>Byte for char, so that the protocol's tokens (0x80-0xFF) can be written in a string.</summary>
        public static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        /// <summary>{"1":{"Color":"Green","Value":"150","Unit":"N"}} stuffed with the drive's tokens.</summary>
        public const string MonitorValues = "\u0085\u00871\u0087\u0084\u0085\u0087\u008A\u0087\u0084\u00D0\u0083\u0087\u008B\u0087\u0084\u0087150\u0087\u0083\u0087\u008C\u0087\u0084\u00C3\u0086\u0086";

        public void Dispose() => Peer.Dispose();

        /// <summary>One line as the drive sends it: header, text, fields split by 0x81, checksum, LF.</summary>
        public static byte[] Line(byte header, string text, params string[] fields)
        {
            var b = new List<byte> { header };
            b.AddRange(Encoding.ASCII.GetBytes(text));
            for (int i = 0; i < fields.Length; i++)
            {
                if (i > 0) b.Add(0x81);
                b.AddRange(Encoding.ASCII.GetBytes(fields[i]));
            }
            return Close(b);
        }

        static byte[] Close(List<byte> b)
        {
            byte cs = 0;
            b.ForEach(x => cs ^= x);
            b.AddRange(Encoding.ASCII.GetBytes(cs.ToString("X2")));
            b.Add(0x0A);
            return b.ToArray();
        }

        void Serve(NetworkStream s)
        {
            var req = new List<byte>();
            int c;
            while ((c = s.ReadByte()) >= 0)
            {
                if (req.Count == 0 && c == 0xF6)
                {
                    Send(s, Close(new List<byte> { 0xF6, 0x80, 0x80, 0x80, 0x80 }));
                    continue;
                }
                req.Add((byte)c);
                if (c != 0x0A) continue;

                string cmd = Encoding.ASCII.GetString(req.ToArray(), 1, 2);
                lock (Requests) Requests.Add(cmd + Encoding.ASCII.GetString(req.ToArray(), 5, req.Count - 8));
                req.Clear();
                switch (cmd)
                {
                    case "AK":
                        Send(s, Line(0xF9, "SM01", "42", "FF0000", "0", "Door open"),
                            Line(0xF1, "ZKOK12"), Line(0xF1, "90JA", "1", "0", "Door"),
                            Line(0xF1, "93JA", "2", "1", "Speed", "10", "50", "90", "5"), Line(0xF1, "KEOK"));
                        break;
                    case "AM":
                        Send(s, Line(0xF1, "ZMOK"), Line(0xF1, "98JA", "1", "Force"), Line(0xF1, "98JA", "2", "Speed"), Line(0xF1, "MEOK"));
                        break;
                    case "AW":
                        var v = new List<byte> { 0xF1, (byte)'9', (byte)'9', (byte)'O', (byte)'K' };
                        v.AddRange(Latin1.GetBytes(MonitorValues));
                        Send(s, Close(v));
                        break;
                    case "97":
                        Send(s, Line(0xF1, "97OK"));
                        break;
                    case "BL":
                        Send(s, Line(0xF1, "BL" + LearnRunStatus));
                        break;
                }
            }
        }

        static void Send(NetworkStream s, params byte[][] lines)
        {
            foreach (var line in lines) s.Write(line, 0, line.Length);
        }
    }
}
