/*
 * Exposes one read-only string, LastPortName.
 */
namespace ZendaLor.Managers
{
    public interface ISerialPort
    {
        string LastPortName { get; }
    }
}
