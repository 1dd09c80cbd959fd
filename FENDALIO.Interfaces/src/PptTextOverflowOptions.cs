/*
 * Overflow options 0 to 4; none, ClipTextOnOverflow, ResizeShapeToFitText and Unknown reuse values
 * 0, 1, 3 and 4.
 */
namespace FENDALIO.Interfaces
{
    public enum PptTextOverflowOptions
    {
        Null = 0,
        DoNotAutofit = 1,
        ShrinkTextOnOverflow = 2,
        ResizeShapeOnOverflow = 3,
        none = Null,
        ClipTextOnOverflow = DoNotAutofit,
        ResizeShapeToFitText = ResizeShapeOnOverflow,
        NoValue = 4,
        Unknown = NoValue
    }
}
