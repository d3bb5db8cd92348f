using System.Linq;

namespace STM32_Flasher
{
	/// <summary>
	/// Possible responses from the MCU.
	/// </summary>
	public enum STResps
	{
		ACK = 0x79,
		NACK = 0x1F
	}
}
