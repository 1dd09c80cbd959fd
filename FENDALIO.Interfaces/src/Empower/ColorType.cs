/*
 * Picks one of three color kinds a format applies to: font, fill or line.
 */
namespace FENDALIO.Interfaces.Empower
{
    public enum ColorType
    {
        Font,

        Fill,

        Line,
    }
}
