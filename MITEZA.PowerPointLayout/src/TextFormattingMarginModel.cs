/*
 * Holds the four inner text margins of a shape, each of which is optional.
 */
namespace MITEZA.PowerPointLayout
{
    public class TextFormattingMarginModel
    {
        public double? Left;
        public double? Right;
        public double? Top;
        public double? Bottom;

        /// <summary>
        /// Leaves all four sides null, so each side has to be set before it holds a margin.
        /// </summary>
        public TextFormattingMarginModel() {}

        public TextFormattingMarginModel(double? left, double? right, double? top, double? bottom)
        {
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
        }
    }
}
