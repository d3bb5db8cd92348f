/*
 * Holds a log file's FullName together with a HourGroup text.
 */
namespace ZendaLor.DataEntities
{
    public class LogfileInfo
    {
        public string FullName { get; set; }
        public string HourGroup { get; set; }
    }
}
