/*
 * Names the source of a logger action: User, Watchdog or FTError.
 */
namespace ZendaLor.DataEntities
{
    public enum CallerMethod
    {
        User,
        Watchdog,
        FTError
    }
}
