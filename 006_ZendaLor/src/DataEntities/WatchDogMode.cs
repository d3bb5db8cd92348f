/*
 * Watchdog reactions; Disabled is first, so it is the default value.
 */
namespace ZendaLor.DataEntities
{
    public enum WatchDogMode
    {
        Disabled,
        Alarm,
        StopLogger
    }
}
