/*
 * The member order gives the values 0 to 2, which ContentLanguages uses as array indices.
 */
namespace DalraVel.Enums
{
    public enum ContentLanguage
    {
        German,
        English, 
        XML,
    }
}
