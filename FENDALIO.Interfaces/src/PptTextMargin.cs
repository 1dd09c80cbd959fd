/*
 * Four text margin sides, numbered Left 0 through Bottom 3 in order.
 */
namespace FENDALIO.Interfaces
{
    public enum PptTextMargin
    {
        Left,
        Right,
        Top,
        Bottom
    }
}
