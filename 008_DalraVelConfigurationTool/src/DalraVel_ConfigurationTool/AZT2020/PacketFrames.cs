/*
 * Holds framing byte constants: ReadFileData cuts configuration buffers into lines at LineHeader
 * and LineTrailer, and both trailer arrays are fixed eight-byte sequences that begin with
 * LineHeader's value and end with LineTrailer's.
 */
namespace DalraVel_ConfigurationTool.AZT2020
{

    class PacketFrames
    {
        public const byte DataloggerOnHeaderReq = 0xF5;
        public const byte DataloggerOffHeaderReq = 0xF6;
        public const byte DatenLoggerOffHeaderResp = 0xF1;

        public const byte LineHeader = 0xF1;
        public const byte LineTrailer = 0x0A;
        public static readonly byte[] ConfigTrailerResp = { 0xF1, 0x4B, 0x45, 0x4F, 0x4B, 0x46, 0x42, 0x0A }; //F1<KEOKFB(LF) - loggerOn/OffResp, ConfigFrameReady
        public static readonly byte[] MonitoringTrailerResp = { 0xF1, 0x4D, 0x45, 0x4F, 0x4B, 0x46, 0x44, 0x0A }; //F1<MEOKFD(LF)loggerOn/OffResp, MonitoringFrameReady
    }
}
