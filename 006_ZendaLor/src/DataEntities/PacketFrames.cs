/*
 * Fixed bytes for logger packets; LineHeader and DatenLoggerOffHeaderResp share one value, and
 * ConfigTrailerResp begins with that value and ends with LineTrailer.
 */
namespace ZendaLor.DataEntities
{
    class PacketFrames
    {
        public const byte DataloggerOnHeaderReq = 0xF5;
        public const byte DataloggerOffHeaderReq = 0xF6;

        public const byte LineHeader = 0xF1;
        public const byte LineTrailer = 0x0A;

        public const byte DatenLoggerOffHeaderResp = 0xF1;

        public static readonly byte[] ConfigTrailerResp = { 0xF1, (byte)'K', (byte)'E', (byte)'O', (byte)'K', (byte)'F', (byte)'B', 0x0A };
    }
}
