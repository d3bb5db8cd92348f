/*
 * Result codes returned by the endpoint read and write delegates. Mi_OK is 0, which is also the
 * default value.
 */
namespace DalraVel.Enums
{
    public enum MI_STATUS
    {
        Mi_OK,
        Mi_ERR_NOTOPEN,
        Mi_ERR_READ,
        Mi_ERR_WRITE,
    }
}
