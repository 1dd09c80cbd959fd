/*
 * Values 0 and 1 with short aliases; the long names equal PowerPointCommandNames strings.
 */
namespace FENDALIO.Interfaces
{
    public enum PptResizeAndDistribute
    {
        HorizontalResizeAndDistribute,
        VerticalResizeAndDistribute,
        Horizontal = HorizontalResizeAndDistribute,
        Vertical = VerticalResizeAndDistribute
    }
}
