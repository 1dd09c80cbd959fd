/*
 * Lists nine text anchor positions numbered 1 to 9, with separate markers for no choice (0) and
 * unknown (10), plus alias names.
 */
namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Nine positions ordered row by column. 0 (Null) means no alignment was chosen.
    /// </summary>
    public enum PptTextAlignmentOptions
    {
        Null = 0,
        /// <summary>
        /// Numbers run down each column: left is 1 to 3, centre 4 to 6, right 7 to 9.
        /// </summary>
        TopLeft = 1,
        MiddleLeft = 2,
        BottomLeft = 3,
        TopCentered = 4,
        MiddleCentered = 5,
        BottomCentered = 6,
        TopRight = 7,
        MiddleRight = 8,
        BottomRight = 9,
        none = Null,
        TextTopLeft = TopLeft,
        TextMiddleLeft = MiddleLeft,
        TextBottomLeft = BottomLeft,
        TextTopCenter = TopCentered,
        TextMiddleCenter = MiddleCentered,
        TextBottomCenter = BottomCentered,
        TextTopRight = TopRight,
        TextMiddleRight = MiddleRight,
        TextBottomRight = BottomRight,
        NoValue = 10,
        Unknown = NoValue
    }
}
