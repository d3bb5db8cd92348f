/*
 * Motor identifiers with explicit zero-based values 0 and 1.
 */
namespace ZendaLor.DataEntities
{
    public enum MotorNummer
    {
        Motor1 = 0,
        Motor2 = 1
    }
}
