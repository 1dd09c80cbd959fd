// Stand-in for Word's formats (Microsoft.Office.Interop.Word): the methods of a fill format set the state that
// its properties then read.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public partial class FillFormatImpl
    {
        public void Solid()
        {
            Set(nameof(Type), MsoFillType.msoFillSolid);
            Visible = MsoTriState.msoTrue;
        }

        public void Patterned(MsoPatternType Pattern)
        {
            Set(nameof(Type), MsoFillType.msoFillPatterned);
            Set(nameof(this.Pattern), Pattern);
            Visible = MsoTriState.msoTrue;
        }
    }
}
