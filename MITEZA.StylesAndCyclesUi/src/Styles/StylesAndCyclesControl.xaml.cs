/*
 * Border sides are numbered 1 to 4, so the default zero matches no side.
 */
namespace MITEZA.StylesAndCyclesUi.Styles
{
    public enum Border
    {
        Top = 1,
        Left = 2,
        Right = 3,
        Bottom = 4
    }
}
