using System.Linq;

namespace STM32_Flasher
{
	/// <summary>
	/// Items to be erased from the MCU.
	/// </summary>
	public enum STExtendedEraseMode
	{
		GLOBAL = 0xFFFF,
		BANK1 = 0xFFFE,
		BANK2 = 0xFFFD,
	}
}
