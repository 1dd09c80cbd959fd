namespace FENDALIO.OfficeWrappers
{
    using System.Drawing;

    #region Using Directives
    #endregion

    /// <summary>
    /// Polygon rectangle type. Rectangle coordinates are always 
    /// relative to its parent. That means if a rectangle is in a dialog,
    /// its coordinates are retrieved (x,y) from the upper left corner point of the dialog.
    /// For this reason a dialog's rectangle always starts at position zero (0,0).
    /// All coordinates values are in points.
    /// </summary>
    public interface IRectangle
    {
        #region Public Properties
        /// <summary>
        /// x coordinate, in PointF, position of the current rectangle from its parent visual
        /// provider's origin which is always the upper left corner
        /// </summary>
        float X
        {
            get;
        }
        /// <summary>
        /// y coordinate, in PointF, position of the current rectangle from its parent visual
        /// provider's origin which is always the upper left corner
        /// </summary>
        float Y
        {
            get;
        }
        /// <summary>
        /// Width of the rectangle in propr office units
        /// </summary>
        float Width
        {
            get;
        }
        /// <summary>
        /// Height of the rectangle in proper office units
        /// </summary>
        float Height
        {
            get;
        }
        /// <summary>
        /// Is the rectangle Focusable
        /// </summary>
        bool Focusable
        {
            get;
            set;
        }
        #endregion
    }
}
