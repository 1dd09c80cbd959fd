// Stand-in for Office's drawing formats (colour, fill, line, shadow, glow, reflection, text) and
// theme colours: plain objects that hold what is set on them, shared by the host stand-ins' shapes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core.StandIn
{
    public class ColorFormatStandIn : OfficeObject, ColorFormat
    {
        private int rgb;
        private int schemeColor;
        private MsoThemeColorIndex themeColor;

        public ColorFormatStandIn(object application) : base(application)
        {
            this.Type = MsoColorType.msoColorTypeRGB;
        }

        public int RGB
        {
            get { return this.rgb; }
            set { this.rgb = value; this.themeColor = MsoThemeColorIndex.msoNotThemeColor; this.Type = MsoColorType.msoColorTypeRGB; }
        }

        public int SchemeColor
        {
            get { return this.schemeColor; }
            set { this.schemeColor = value; this.Type = MsoColorType.msoColorTypeScheme; }
        }

        public MsoThemeColorIndex ObjectThemeColor
        {
            get { return this.themeColor; }
            set { this.themeColor = value; this.Type = MsoColorType.msoColorTypeScheme; }
        }

        public float TintAndShade { get; set; }
        public float Brightness { get; set; }
        public MsoColorType Type { get; private set; }
    }

    public class GradientStopStandIn : OfficeObject, GradientStop
    {
        public GradientStopStandIn(object application) : base(application)
        {
            this.Color = new ColorFormatStandIn(application);
        }

        public ColorFormat Color { get; private set; }
        public float Position { get; set; }
        public float Transparency { get; set; }
    }

    public class GradientStopsStandIn : OfficeObject, GradientStops
    {
        private readonly List<GradientStop> stops = new List<GradientStop>();

        public GradientStopsStandIn(object application) : base(application)
        {
        }

        public int Count { get { return this.stops.Count; } }

        public GradientStop this[int Index] { get { return this.stops[Index - 1]; } }

        public void Insert(int RGB, float Position, float Transparency, int Index)
        {
            this.Insert2(RGB, Position, Transparency, Index, 0f);
        }

        public void Insert2(int RGB, float Position, float Transparency, int Index, float Brightness)
        {
            GradientStopStandIn stop = new GradientStopStandIn(this.Application) { Position = Position, Transparency = Transparency };
            stop.Color.RGB = RGB;
            stop.Color.Brightness = Brightness;
            if (Index >= 1 && Index <= this.stops.Count)
            {
                this.stops.Insert(Index - 1, stop);
            }
            else
            {
                this.stops.Add(stop);
            }
        }

        public void Delete(int Index)
        {
            this.stops.RemoveAt(Index - 1);
        }

        public IEnumerator GetEnumerator()
        {
            return this.stops.ToList().GetEnumerator();
        }
    }

    public class FillFormatStandIn : OfficeObject, FillFormat
    {
        public FillFormatStandIn(object application) : base(application)
        {
            this.BackColor = new ColorFormatStandIn(application);
            this.ForeColor = new ColorFormatStandIn(application);
            this.GradientStops = new GradientStopsStandIn(application);
            this.Type = MsoFillType.msoFillSolid;
            this.Visible = MsoTriState.msoTrue;
        }

        public ColorFormat BackColor { get; set; }
        public ColorFormat ForeColor { get; set; }
        public float GradientAngle { get; set; }
        public MsoGradientColorType GradientColorType { get; private set; }
        public float GradientDegree { get; private set; }
        public GradientStops GradientStops { get; private set; }
        public MsoGradientStyle GradientStyle { get; private set; }
        public int GradientVariant { get; private set; }
        public MsoPatternType Pattern { get; private set; }
        public MsoPresetGradientType PresetGradientType { get; private set; }
        public MsoPresetTexture PresetTexture { get; private set; }
        public MsoTriState RotateWithObject { get; set; }
        public MsoTextureAlignment TextureAlignment { get; set; }
        public float TextureHorizontalScale { get; set; }
        public string TextureName { get; private set; }
        public float TextureOffsetX { get; set; }
        public float TextureOffsetY { get; set; }
        public MsoTextureType TextureType { get; private set; }
        public float Transparency { get; set; }
        public MsoFillType Type { get; private set; }
        public MsoTriState Visible { get; set; }

        /// <summary>The picture file a UserPicture fill shows.</summary>
        public string PictureFile { get; private set; }

        public void Solid()
        {
            this.Type = MsoFillType.msoFillSolid;
        }

        public void Patterned(MsoPatternType Pattern)
        {
            this.Pattern = Pattern;
            this.Type = MsoFillType.msoFillPatterned;
        }

        public void PresetGradient(MsoGradientStyle Style, int Variant, MsoPresetGradientType PresetGradientType)
        {
            this.GradientStyle = Style;
            this.GradientVariant = Variant;
            this.PresetGradientType = PresetGradientType;
            this.GradientColorType = MsoGradientColorType.msoGradientPresetColors;
            this.Type = MsoFillType.msoFillGradient;
        }

        public void PresetTextured(MsoPresetTexture PresetTexture)
        {
            this.PresetTexture = PresetTexture;
            this.TextureType = MsoTextureType.msoTexturePreset;
            this.Type = MsoFillType.msoFillTextured;
        }

        /// <summary>
        /// Only the path is kept and the file is never read, so a missing or unreadable file passes
        /// here, while Office loads the picture and fails on it.
        /// </summary>
        public void UserPicture(string PictureFile)
        {
            this.PictureFile = PictureFile;
            this.Type = MsoFillType.msoFillPicture;
        }

        /// <summary>
        /// As with UserPicture, the file is never read here, unlike Office, which loads the
        /// texture.
        /// </summary>
        public void UserTextured(string TextureFile)
        {
            this.TextureName = TextureFile;
            this.TextureType = MsoTextureType.msoTextureUserDefined;
            this.Type = MsoFillType.msoFillTextured;
        }
    }

    public class LineFormatStandIn : OfficeObject, LineFormat
    {
        public LineFormatStandIn(object application) : base(application)
        {
            this.BackColor = new ColorFormatStandIn(application);
            this.ForeColor = new ColorFormatStandIn(application);
            this.DashStyle = MsoLineDashStyle.msoLineSolid;
            this.Style = MsoLineStyle.msoLineSingle;
            this.Visible = MsoTriState.msoTrue;
            this.Weight = 0.75f;
        }

        public ColorFormat BackColor { get; set; }
        public ColorFormat ForeColor { get; set; }
        public MsoLineDashStyle DashStyle { get; set; }
        public MsoLineStyle Style { get; set; }
        public float Transparency { get; set; }
        public MsoTriState Visible { get; set; }
        public float Weight { get; set; }
    }

    public class ShadowFormatStandIn : OfficeObject, ShadowFormat
    {
        public ShadowFormatStandIn(object application) : base(application)
        {
            this.ForeColor = new ColorFormatStandIn(application);
            this.Visible = MsoTriState.msoFalse;
        }

        public float Blur { get; set; }
        public ColorFormat ForeColor { get; set; }
        public MsoTriState Obscured { get; set; }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public MsoTriState RotateWithShape { get; set; }
        public float Size { get; set; }
        public MsoShadowStyle Style { get; set; }
        public float Transparency { get; set; }
        public MsoShadowType Type { get; set; }
        public MsoTriState Visible { get; set; }

        public void IncrementOffsetX(float Increment)
        {
            this.OffsetX += Increment;
        }

        public void IncrementOffsetY(float Increment)
        {
            this.OffsetY += Increment;
        }
    }

    public class GlowFormatStandIn : GlowFormat
    {
        public GlowFormatStandIn(object application)
        {
            this.Color = new ColorFormatStandIn(application);
        }

        public ColorFormat Color { get; private set; }
        public float Radius { get; set; }
        public float Transparency { get; set; }
    }

    public class ReflectionFormatStandIn : ReflectionFormat
    {
        public float Blur { get; set; }
        public float Offset { get; set; }
        public float Size { get; set; }
        public float Transparency { get; set; }
        public MsoReflectionType Type { get; set; }
    }

    public class Font2StandIn : OfficeObject, Font2
    {
        public Font2StandIn(object application) : base(application)
        {
            this.Fill = new FillFormatStandIn(application);
            this.Glow = new GlowFormatStandIn(application);
            this.Line = new LineFormatStandIn(application) { Visible = MsoTriState.msoFalse };
            this.Reflection = new ReflectionFormatStandIn();
            this.Shadow = new ShadowFormatStandIn(application);
            this.Size = 11f;
        }

        public FillFormat Fill { get; private set; }
        public GlowFormat Glow { get; private set; }
        public LineFormat Line { get; private set; }
        public ReflectionFormat Reflection { get; private set; }
        public ShadowFormat Shadow { get; private set; }
        public float Size { get; set; }
        public MsoTextUnderlineType UnderlineStyle { get; set; }
    }

    public class ParagraphFormat2StandIn : OfficeObject, ParagraphFormat2
    {
        public ParagraphFormat2StandIn(object application) : base(application)
        {
            this.Alignment = MsoParagraphAlignment.msoAlignLeft;
            this.TextDirection = MsoTextDirection.msoTextDirectionLeftToRight;
            this.WordWrap = MsoTriState.msoTrue;
            this.SpaceWithin = 1f;
            this.LineRuleWithin = MsoTriState.msoTrue;
        }

        public MsoParagraphAlignment Alignment { get; set; }
        public MsoTriState LineRuleWithin { get; set; }
        public float SpaceWithin { get; set; }
        public MsoTextDirection TextDirection { get; set; }
        public MsoTriState WordWrap { get; set; }
    }

    public class TextRange2StandIn : OfficeObject, TextRange2
    {
        public TextRange2StandIn(object application) : base(application)
        {
            this.Text = string.Empty;
            this.Font = new Font2StandIn(application);
            this.ParagraphFormat = new ParagraphFormat2StandIn(application);
        }

        public string Text { get; set; }
        public Font2 Font { get; private set; }
        public ParagraphFormat2 ParagraphFormat { get; private set; }
    }

    public class TextColumn2StandIn : OfficeObject, TextColumn2
    {
        public TextColumn2StandIn(object application) : base(application)
        {
            this.Number = 1;
        }

        public int Number { get; set; }
        public float Spacing { get; set; }
    }

    public class TextFrame2StandIn : OfficeObject, TextFrame2
    {
        public TextFrame2StandIn(object application) : base(application)
        {
            this.TextRange = new TextRange2StandIn(application);
            this.Column = new TextColumn2StandIn(application);
        }

        public TextRange2 TextRange { get; private set; }
        public TextColumn2 Column { get; private set; }
    }

    public class ThemeColorStandIn : OfficeObject, ThemeColor
    {
        public ThemeColorStandIn(object application, MsoThemeColorSchemeIndex index, int rgb) : base(application)
        {
            this.ThemeColorSchemeIndex = index;
            this.RGB = rgb;
        }

        public int RGB { get; set; }
        public MsoThemeColorSchemeIndex ThemeColorSchemeIndex { get; private set; }
    }

    /// <summary>A theme's twelve colours (RGB as Office stores them: 0x00BBGGRR) and its custom colours.</summary>
    public class ThemeColorSchemeStandIn : OfficeObject, ThemeColorScheme
    {
        private readonly List<ThemeColor> colors = new List<ThemeColor>();

        /// <summary>
        /// The scheme holds only as many colours as are passed, and Colors fails above that count,
        /// while Office's scheme always holds twelve.
        /// </summary>
        public ThemeColorSchemeStandIn(object application, params int[] rgbs) : base(application)
        {
            for (int i = 0; i < rgbs.Length; i++)
            {
                this.colors.Add(new ThemeColorStandIn(application, (MsoThemeColorSchemeIndex)(i + 1), rgbs[i]));
            }
        }

        public Dictionary<string, int> CustomColors { get; } = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public int Count { get { return this.colors.Count; } }

        public ThemeColor Colors(MsoThemeColorSchemeIndex Index)
        {
            return this.colors[(int)Index - 1];
        }

        public int GetCustomColor(string Name)
        {
            int rgb;
            if (!this.CustomColors.TryGetValue(Name, out rgb))
            {
                throw new ArgumentException("The theme has no custom colour " + Name);
            }

            return rgb;
        }

        public IEnumerator GetEnumerator()
        {
            return this.colors.ToList().GetEnumerator();
        }
    }

    public class OfficeThemeStandIn : OfficeObject, OfficeTheme
    {
        public OfficeThemeStandIn(object application, ThemeColorScheme scheme) : base(application)
        {
            this.ThemeColorScheme = scheme;
        }

        public ThemeColorScheme ThemeColorScheme { get; private set; }
    }
}
