/*
 * Holds the ten message texts of STBootException as constants: seven are composite format strings
 * with one {0} slot, and three are fixed sentences with none.
 */
namespace STM32_Flasher
{
	/// <summary>
	/// Message texts of STBootException; {0} takes the FTDI status, the exchange exit code or the
	/// command.
	/// </summary>
	public static class STBootExceptionMsgs
	{
		public const string FTDISetDataCharacteristics = "FTDI: setting the data characteristics failed ({0})";
		public const string FTDISetTimeouts = "FTDI: setting the timeouts failed ({0})";
		public const string FTDISetLatency = "FTDI: setting the latency failed ({0})";
		public const string FTDIFlushTxRx = "FTDI: flushing the buffers failed ({0})";
		public const string FTDISetBaudRate = "FTDI: setting the baud rate failed ({0})";
		public const string FTDIExchangeDataFTDI = "FTDI: data exchange failed ({0})";
		/// <summary>
		/// Has no placeholder, so it is used as is; formatting it with an argument returns it
		/// unchanged.
		/// </summary>
		public const string FTDINoAck = "STM32: no acknowledge from the bootloader";
		public const string FTDISetttingCBUS = "FTDI: setting the CBUS pins failed";
		public const string STMEraseNotSupportded = "STM32: the bootloader supports no erase command";
		public const string STMCMDNotSupported = "STM32: command not supported ({0})";
	}
}
