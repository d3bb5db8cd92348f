namespace STM32_Flasher
{
	/// <summary>
	/// Exit codes for STBootCommHelper class
	/// </summary>
	public enum STBootCommExitCodes
	{
		SUCCESS = 0,
		WRITE = 1,
		READ = 2,
		TIMEOUT = 3
	}
}
