namespace STM32_Flasher.DataEntities
{
	/// <summary>
	/// Carries basic info about a specific USB-drive.
	/// </summary>
	public class USBDriveInfo
	{
		public string VolumeLetter { get; set; }
		public string DisplayName { get; set; }
		public string VolumeFS { get; set; }
		public long VolumeSize { get; set; }
	}
}
