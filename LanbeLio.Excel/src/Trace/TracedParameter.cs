using System.Windows.Media;
using FENDALIO.ExcelWrappers;

namespace LanbeLio.Excel.Trace
{
    /// <summary>
    /// One entry of the basic trace window: the range it stands for (null when it could not be
    /// resolved), the text shown and where that text sits in the traced formula.
    /// </summary>
    public class TracedParameter
    {
        public TracedParameter(Range targetRange)
        {
            TargetRange = targetRange;
        }

        public Range TargetRange { get; protected set; }

        public string Text { get; set; }

        public int StartPosition { get; set; }

        public int Length { get; set; }

        public Brush HighlightBrush { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
