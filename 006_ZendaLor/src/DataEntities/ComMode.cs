/*
 * Three communication choices; DirectD2XX, value zero, is the default.
 */
namespace ZendaLor.DataEntities
{
    public enum ComMode
    {
        DirectD2XX,
        VirtualCOM,
        Simulation
    }
}
