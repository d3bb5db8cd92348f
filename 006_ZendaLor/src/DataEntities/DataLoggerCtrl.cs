/*
 * Pairs a DataLoggerState with the CallerMethod that goes with it.
 */
namespace ZendaLor.DataEntities
{
    public class DataLoggerCtrl
    {
        public DataLoggerState  State { get; set; }
        public CallerMethod     Caller { get; set; }
    }
}
