using System;

namespace STM32_Flasher
{
	/// <summary>
	/// Raised by the flasher when the FTDI chip or the STM32 bootloader fails; its message reaches
	/// the caller as the UploadStatus message.
	/// </summary>
	public class STBootException : Exception
	{
		public STBootException(string message) : base(message)
		{
		}
	}
}
