/*
 * Annotation kinds with fixed integer values; zero means Disabled.
 */
namespace ZendaLor.DataEntities
{
    public enum AnnotEntryType
    {
        Disabled = 0,
        SM_Motor = 1,
        SM_DalraVel = 2,
        Enabled = SM_DalraVel,
        BothSMs = SM_Motor | SM_DalraVel
    }
}
