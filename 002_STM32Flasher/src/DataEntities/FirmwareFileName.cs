namespace STM32_Flasher.DataEntities
{
    /// <summary>
    /// Carries info about the hw name and hardware version of a specific firmware.
    /// </summary>
    public class FirmwareFileName
    {
        public string Name
        {
            get { return _hwname; }
        }
        public string HWver
        {
            get { return _hwver; }
        }

        private string _hwname = string.Empty;
        private string _hwver = string.Empty;

        public FirmwareFileName(string filename)
        {
            string[] sp = filename.Split('_');

            if(sp.Length == 2)
            {
                _hwname = sp[0];
                _hwver = sp[1].Substring(0, 1);
            }
        }
    }
}
