/*
 * Indexes the four cell borders, and BordersIndexSize equals their count, 4.
 */
namespace FENDALIO.PowerPointLinking
{
    public enum BordersIndex
    {
        Top = 0, Left = 1,
        Right = 2, Bottom = 3, BordersIndexSize
    }
}
