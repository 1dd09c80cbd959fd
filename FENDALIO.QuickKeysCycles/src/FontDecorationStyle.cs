/*
 * Four font decorations; Regular is 0 and so is the enum's default value.
 */
namespace FENDALIO.QuickKeysCycles
{
    public enum FontDecorationStyle
    {
        Regular,
        Italic,
        Bold,
        BoldItalic
    }
}
