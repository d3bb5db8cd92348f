/*
 * Declares a payload type with no members, for a body that carries no data.
 */
namespace DalraVel.DalraVel_Proto.SEND_PAYLOAD
{
    internal class EmptyPayload
    {
    }

}
