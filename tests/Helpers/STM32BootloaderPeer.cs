using System;
using System.Linq;
using System.Net.Sockets;

namespace Tests.Helpers
{
    /// <summary>
    /// Plays an STM32's UART system bootloader on the far end of the FTD2XX_NET stand-in: the 0x7F handshake,
    /// GET, erase or extended erase, write memory and read memory, each answered with ACK or NACK, on a flash that holds
    /// old content until it is erased. Used by the tests of 002 and 007.
    /// </summary>
    public sealed class STM32BootloaderPeer : IDisposable
    {
        public const byte ACK = 0x79, NACK = 0x1F;
        public const uint FlashBase = 0x08000000;
        static readonly byte[] Commands = { 0x00, 0x01, 0x02, 0x11, 0x21, 0x31, 0x44, 0x63, 0x73, 0x82, 0x92 };
        /// <summary>The erase command that GET offers: 0x44 (extended, as an STM32F429) or 0x43 (as an STM32F051).</summary>
        public byte EraseCommand = 0x44;

        public readonly byte[] Flash = new byte[0x4000];
        /// <summary>So many handshakes are refused before one is acknowledged.</summary>
        public int RefusedHandshakes;
        /// <summary>So many read-backs send their first byte inverted.</summary>
        public int SpoiledReads;
        /// <summary>A command that is answered with NACK.</summary>
        public int RefusedCommand = -1;
        readonly LoopbackPeer peer;

        public STM32BootloaderPeer()
        {
            peer = new LoopbackPeer(Serve);
        }

        /// <summary>An FTD2XX_DEVICES entry for this peer.</summary>
        public string Device(string serialNumber, string description) => serialNumber + "," + description + "," + peer.Endpoint;

        void Serve(NetworkStream s)
        {
            int cmd;
            while ((cmd = s.ReadByte()) >= 0)
            {
                if (cmd == 0x7F)
                {
                    s.WriteByte(RefusedHandshakes-- > 0 ? NACK : ACK);
                    continue;
                }
                bool ok = s.ReadByte() == (cmd ^ 0xFF) && cmd != RefusedCommand;
                s.WriteByte(ok ? ACK : NACK);
                if (!ok)
                    continue;
                switch (cmd)
                {
                    case 0x00: // GET: count, version 3.1, commands
                        s.WriteByte((byte)Commands.Length);
                        s.WriteByte(0x31);
                        s.Write(Commands.Select(c => c == 0x44 ? EraseCommand : c).ToArray(), 0, Commands.Length);
                        s.WriteByte(ACK);
                        break;
                    case 0x43: // erase: 0xFF and its complement is the global erase
                    case 0x44: // extended erase: 0xFFFF and its checksum is the global erase
                        byte[] code = LoopbackPeer.ReadExactly(s, cmd == 0x43 ? 2 : 3);
                        ok = cmd == EraseCommand && Xor(code) == (cmd == 0x43 ? 0xFF : 0) && code[0] == 0xFF && code[code.Length - 2] == 0xFF;
                        for (int i = 0; ok && i < Flash.Length; i++)
                            Flash[i] = 0xFF;
                        s.WriteByte(ok ? ACK : NACK);
                        break;
                    case 0x31: // write memory
                        int address = Address(s);
                        if (address < 0)
                            break;
                        int n = s.ReadByte() + 1;
                        byte[] data = LoopbackPeer.ReadExactly(s, n + 1);
                        ok = (Xor(data) ^ (n - 1)) == 0;
                        if (ok)
                            Array.Copy(data, 0, Flash, address, n);
                        s.WriteByte(ok ? ACK : NACK);
                        break;
                    case 0x11: // read memory
                        address = Address(s);
                        if (address < 0)
                            break;
                        byte[] count = LoopbackPeer.ReadExactly(s, 2);
                        ok = Xor(count) == 0xFF;
                        s.WriteByte(ok ? ACK : NACK);
                        byte[] read = new byte[count[0] + 1];
                        Array.Copy(Flash, address, read, 0, read.Length);
                        if (SpoiledReads-- > 0)
                            read[0] ^= 0xFF;
                        if (ok)
                            s.Write(read, 0, read.Length);
                        break;
                }
            }
        }

        // Reads the address with its checksum and answers it; -1 when refused.
        int Address(NetworkStream s)
        {
            byte[] a = LoopbackPeer.ReadExactly(s, 5);
            uint address = (uint)(a[0] << 24 | a[1] << 16 | a[2] << 8 | a[3]);
            bool ok = Xor(a) == 0 && address >= FlashBase && address < FlashBase + Flash.Length;
            s.WriteByte(ok ? ACK : NACK);
            return ok ? (int)(address - FlashBase) : -1;
        }

        static int Xor(byte[] bytes)
        {
            int x = 0;
            foreach (byte b in bytes)
                x ^= b;
            return x;
        }

        public void Dispose() => peer.Dispose();
    }
}
