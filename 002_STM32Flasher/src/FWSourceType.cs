namespace STM32_Flasher
{
	/// <summary>
	/// Types of firmware source files.
	/// </summary>
	public enum FWSourceType
	{
		UNKNOWN = -1,
		HEX = 0,
		HEXX = 1,
		SREC = 2,
		BIN = 3
	}
}
