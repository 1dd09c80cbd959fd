// Stand-in for PowerPoint's formats (Microsoft.Office.Interop.PowerPoint): the methods of fill and 3-D formats
// set the state that their properties then read.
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
        /// <summary>
        /// Adding here has no limit. PowerPoint keeps the x-axis rotation within -90 to 90 degrees
        /// and stops an increment at that limit.
        /// </summary>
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
}
