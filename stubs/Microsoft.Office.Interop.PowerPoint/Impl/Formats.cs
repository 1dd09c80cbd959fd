// Stand-in for PowerPoint's formats (Microsoft.Office.Interop.PowerPoint): the methods of fill and 3-D formats
// set the state that their properties then read; text styles keep one object per style and level; print
// ranges are kept in a list.
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public partial class FillFormatImpl
    {
        public void Solid()
        {
            Set(nameof(Type), MsoFillType.msoFillSolid);
            Visible = MsoTriState.msoTrue;
        }

        public void Background()
        {
            Set(nameof(Type), MsoFillType.msoFillBackground);
        }

        public void Patterned(MsoPatternType Pattern)
        {
            Set(nameof(Type), MsoFillType.msoFillPatterned);
            Set(nameof(this.Pattern), Pattern);
            Visible = MsoTriState.msoTrue;
        }

        public void PresetGradient(MsoGradientStyle Style, int Variant, MsoPresetGradientType PresetGradientType)
        {
            Set(nameof(Type), MsoFillType.msoFillGradient);
            Set(nameof(GradientStyle), Style);
            Set(nameof(GradientVariant), Variant);
            Set(nameof(this.PresetGradientType), PresetGradientType);
            Set(nameof(GradientColorType), MsoGradientColorType.msoGradientPresetColors);
            Visible = MsoTriState.msoTrue;
        }
    }

    public partial class ThreeDFormatImpl
    {
        public void IncrementRotationX(float Increment) => RotationX += Increment;

        public void IncrementRotationY(float Increment) => RotationY += Increment;

        public void IncrementRotationZ(float Increment) => RotationZ += Increment;

        // Turning horizontally is about the y-axis, vertically about the x-axis.
        public void IncrementRotationHorizontal(float Increment) => RotationY += Increment;

        public void IncrementRotationVertical(float Increment) => RotationX += Increment;

        public void SetExtrusionDirection(MsoPresetExtrusionDirection PresetExtrusionDirection) => Set(nameof(this.PresetExtrusionDirection), PresetExtrusionDirection);

        public void SetPresetCamera(MsoPresetCamera PresetCamera) => Set(nameof(this.PresetCamera), PresetCamera);

        public void SetThreeDFormat(MsoPresetThreeDFormat PresetThreeDFormat)
        {
            Set(nameof(this.PresetThreeDFormat), PresetThreeDFormat);
            Visible = MsoTriState.msoTrue;
        }
    }

    public partial class TextStylesImpl
    {
        public TextStyle this[PpTextStyleType Type] => (TextStyle)Child<TextStyleImpl>(Type.ToString());
    }

    public partial class TextStyleLevelsImpl
    {
        public TextStyleLevel this[int Level] => Level >= 1 && Level <= 5 ? (TextStyleLevel)Child<TextStyleLevelImpl>("Level " + Level) : throw Fail("TextStyleLevels.Item : Integer out of range.");
    }

    public partial class PrintRangesImpl
    {
        private readonly List<PrintRangeImpl> items = new List<PrintRangeImpl>();

        public int Count => items.Count;

        public PrintRange Add(int Start, int End)
        {
            PrintRangeImpl range = New<PrintRangeImpl>();
            range.Set(nameof(PrintRange.Start), Start);
            range.Set(nameof(PrintRange.End), End);
            items.Add(range);
            return range;
        }

        public void ClearAll() => items.Clear();
    }

    public partial class PresentationImpl
    {
        /// <summary>The stand-in draws no design, so applying a template only names it.</summary>
        public void ApplyTemplate(string FileName)
        {
            if (!System.IO.File.Exists(FileName))
            {
                throw Fail("Presentation.ApplyTemplate : PowerPoint could not open the file.");
            }
            Set(nameof(TemplateName), System.IO.Path.GetFileName(FileName));
        }
    }
}
