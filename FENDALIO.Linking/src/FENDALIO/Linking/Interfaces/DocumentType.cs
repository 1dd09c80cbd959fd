/*
 * Three document kinds; PowerPoint and Powerpoint are the same value.
 */
namespace FENDALIO.Linking.Interfaces
{
    public enum DocumentType
    {
        Powerpoint,
        Word,
        Unsupported,
        PowerPoint = Powerpoint
    }
}
