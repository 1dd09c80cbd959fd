// Stand-in for the PowerPoint primary interop assembly (Microsoft.Office.Interop.PowerPoint): fill, line,
// colour, shadow, 3-D and picture formats, text frames, text ranges and fonts, with the members the callers use.
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public interface ColorFormat
    {
        float Brightness { get; set; }
        MsoThemeColorIndex ObjectThemeColor { get; set; }
        int RGB { get; set; }
        PpColorSchemeIndex SchemeColor { get; set; }
        float TintAndShade { get; set; }
        MsoColorType Type { get; }
    }

    public interface FillFormat
    {
        ColorFormat BackColor { get; set; }
        void Background();
        ColorFormat ForeColor { get; set; }
        MsoGradientColorType GradientColorType { get; }
        MsoGradientStyle GradientStyle { get; }
        int GradientVariant { get; }
        MsoPatternType Pattern { get; }
        void Patterned(MsoPatternType Pattern);
        void PresetGradient(MsoGradientStyle Style, int Variant, MsoPresetGradientType PresetGradientType);
        MsoPresetGradientType PresetGradientType { get; }
        void Solid();
        float Transparency { get; set; }
        MsoFillType Type { get; }
        MsoTriState Visible { get; set; }
    }

    public interface LineFormat
    {
        MsoLineDashStyle DashStyle { get; set; }
        ColorFormat ForeColor { get; set; }
        MsoLineStyle Style { get; set; }
        float Transparency { get; set; }
        MsoTriState Visible { get; set; }
        float Weight { get; set; }
    }

    public interface ShadowFormat
    {
        float Blur { get; set; }
        ColorFormat ForeColor { get; set; }
        float OffsetX { get; set; }
        float OffsetY { get; set; }
        float Size { get; set; }
        float Transparency { get; set; }
        MsoShadowType Type { get; set; }
        MsoTriState Visible { get; set; }
    }

    public interface PictureFormat
    {
        float Brightness { get; set; }
        MsoPictureColorType ColorType { get; set; }
        float Contrast { get; set; }
    }

    public interface ThreeDFormat
    {
        float BevelBottomDepth { get; set; }
        float BevelBottomInset { get; set; }
        MsoBevelType BevelBottomType { get; set; }
        float BevelTopDepth { get; set; }
        float BevelTopInset { get; set; }
        MsoBevelType BevelTopType { get; set; }
        ColorFormat ContourColor { get; }
        float ContourWidth { get; set; }
        float Depth { get; set; }
        ColorFormat ExtrusionColor { get; }
        MsoExtrusionColorType ExtrusionColorType { get; set; }
        float FieldOfView { get; set; }
        void IncrementRotationHorizontal(float Increment);
        void IncrementRotationVertical(float Increment);
        void IncrementRotationX(float Increment);
        void IncrementRotationY(float Increment);
        void IncrementRotationZ(float Increment);
        float LightAngle { get; set; }
        MsoTriState Perspective { get; set; }
        MsoPresetCamera PresetCamera { get; }
        MsoPresetExtrusionDirection PresetExtrusionDirection { get; }
        MsoLightRigType PresetLighting { get; set; }
        MsoPresetLightingDirection PresetLightingDirection { get; set; }
        MsoPresetLightingSoftness PresetLightingSoftness { get; set; }
        MsoPresetMaterial PresetMaterial { get; set; }
        MsoPresetThreeDFormat PresetThreeDFormat { get; }
        MsoTriState ProjectText { get; set; }
        float RotationX { get; set; }
        float RotationY { get; set; }
        float RotationZ { get; set; }
        void SetExtrusionDirection(MsoPresetExtrusionDirection PresetExtrusionDirection);
        void SetPresetCamera(MsoPresetCamera PresetCamera);
        void SetThreeDFormat(MsoPresetThreeDFormat PresetThreeDFormat);
        MsoTriState Visible { get; set; }
        float Z { get; set; }
    }

    public interface TextFrame
    {
        PpAutoSize AutoSize { get; set; }
        MsoTriState HasText { get; }
        object Parent { get; }
        TextRange TextRange { get; }
        MsoTriState WordWrap { get; set; }
    }

    public interface TextFrame2
    {
        MsoAutoSize AutoSize { get; set; }
        TextColumn2 Column { get; }
        MsoTriState HasText { get; }
        MsoHorizontalAnchor HorizontalAnchor { get; set; }
        float MarginBottom { get; set; }
        float MarginLeft { get; set; }
        float MarginRight { get; set; }
        float MarginTop { get; set; }
        MsoTextOrientation Orientation { get; set; }
        object Parent { get; }
        TextRange2 TextRange { get; }
        ThreeDFormat ThreeD { get; }
        MsoVerticalAnchor VerticalAnchor { get; set; }
        MsoPresetTextEffect WordArtFormat { get; set; }
        MsoTriState WordWrap { get; set; }
    }

    public interface TextRange : System.Collections.IEnumerable
    {
        ActionSettings ActionSettings { get; }
        TextRange Characters(int Start = -1, int Length = -1);
        void Copy();
        int Count { get; }
        Font Font { get; }
        int IndentLevel { get; set; }
        int Length { get; }
        TextRange Lines(int Start = -1, int Length = -1);
        ParagraphFormat ParagraphFormat { get; }
        TextRange Paragraphs(int Start = -1, int Length = -1);
        object Parent { get; }
        void Select();
        int Start { get; }
        string Text { get; set; }
    }

    public interface ActionSettings
    {
        ActionSetting this[PpMouseActivation Index] { get; }
    }

    public interface Font
    {
        MsoTriState Bold { get; set; }
        ColorFormat Color { get; }
        MsoTriState Emboss { get; set; }
        MsoTriState Italic { get; set; }
        string Name { get; set; }
        MsoTriState Shadow { get; set; }
        float Size { get; set; }
        MsoTriState Subscript { get; set; }
        MsoTriState Superscript { get; set; }
        MsoTriState Underline { get; set; }
    }

    public interface ParagraphFormat
    {
        PpParagraphAlignment Alignment { get; set; }
        BulletFormat Bullet { get; }
        MsoTriState LineRuleWithin { get; set; }
        float SpaceWithin { get; set; }
    }

    public interface BulletFormat
    {
        int Character { get; set; }
        Font Font { get; }
        int Number { get; }
        float RelativeSize { get; set; }
        int StartValue { get; set; }
        PpNumberedBulletStyle Style { get; set; }
        PpBulletType Type { get; set; }
        MsoTriState UseTextColor { get; set; }
        MsoTriState UseTextFont { get; set; }
    }
}
