/*
 * Logger run states; Undefined is first, so it is the default value.
 */
namespace ZendaLor.DataEntities
{
    public enum DataLoggerState
    {
        Undefined,
        Stopped,
        Started
    }
}
