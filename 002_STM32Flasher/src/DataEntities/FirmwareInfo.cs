/*
 * Groups version details for the main and io firmware images, each kept as a nested Content record
 * with code, text and links.
 */
namespace STM32_Flasher.DataEntities
{
    public class FirmwareInfo
    {
        public Content main { get; set; }
        public Content io { get; set; }

        public class Content
        {
            public int versionCode { get; set; }
            public string version { get; set; }
            public string download { get; set; }
            public string changelog { get; set; }
        }
    }
}
