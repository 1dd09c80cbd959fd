/*
 * Lists line styles by pattern and weight, ending with None.
 */
namespace MITEZA.StylesAndCyclesUi.Shared
{
    public enum LineStyle
    {
        ContinuousHairLine,
        ContinuousMedium,
        ContinuousThick,
        ContinuousThin,
        DashDotDotMedium,
        DashDotDotThin,
        DashDotMedium,
        DashDotThin,
        DashMedium,
        DashThin,
        DotThin,
        DoubleThick,
        SlantDashDotMedium,
        /// <summary>
        /// None takes the implicit value 13, after every patterned style.
        /// </summary>
        None
    }
}
