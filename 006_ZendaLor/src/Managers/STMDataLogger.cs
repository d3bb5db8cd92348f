/*
 * Turns the drive's data logger on and off over whatever link the caller hands in (FTDI or serial
 * port): sends the one-byte request of PacketFrames and reads the reply between LineHeader and
 * LineTrailer, which carries StatusReply.ACK when the drive accepts.
 */
using System;
using System.Text;
using ZendaLor.DataEntities;

namespace ZendaLor.Managers
{
    static class STMDataLogger
    {
        public delegate void ioExchangeData(byte[] tx, int txlen, out byte[] rx, byte[] startpattern, byte[] endpattern);

        public static bool DataLoggerOn(ioExchangeData exchange)
        {
            return request(exchange, PacketFrames.DataloggerOnHeaderReq);
        }

        public static bool DataLoggerOff(ioExchangeData exchange)
        {
            return request(exchange, PacketFrames.DataloggerOffHeaderReq);
        }

        /// <summary>false on a refusal, a timeout or a link error, so that the callers can retry.</summary>
        private static bool request(ioExchangeData exchange, byte header)
        {
            try
            {
                exchange(new byte[] { header }, 1, out byte[] rx, new byte[] { PacketFrames.LineHeader }, new byte[] { PacketFrames.LineTrailer });
                int start = Array.IndexOf(rx, PacketFrames.LineHeader);
                int end = start < 0 ? -1 : Array.IndexOf(rx, PacketFrames.LineTrailer, start);
                return end > start && Encoding.ASCII.GetString(rx, start + 1, end - start - 1).Contains(StatusReply.ACK);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
