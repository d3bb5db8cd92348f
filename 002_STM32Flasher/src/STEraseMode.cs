using System.Linq;

namespace STM32_Flasher
{
	/// <summary>
	/// Items to be erased from the MCU.
	/// </summary>
	public enum STEraseMode
	{
		GLOBAL = 0xFF,
	}
}
