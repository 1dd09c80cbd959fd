/*
 * Wraps an Office fill-format COM object so callers can read and change a shape's fill through
 * FENDALIO.ComWrappers. Every member forwards to WrappedObject. Properties that yield nested
 * formats, such as the colors and gradient stops, wrap those COM objects through their own
 * CreateWrapper each time they are read. Instances come only from CreateWrapper, which may hand
 * back an instance obtained from WrapperPoolsManager rather than a new one.
 */
using Microsoft.Office.Core;
using System;


namespace FENDALIO.OfficeWrappers
{
    public class FillFormat : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Core.FillFormat>
    {

        /// <summary>
        /// Asks WrapperPoolsManager for a wrapper of this type. If the as cast yields a FillFormat,
        /// that instance is bound to the given COM object through Initialize. Otherwise, when the
        /// pool returns null or an object of another type, the private constructor builds a fresh
        /// wrapper.
        /// </summary>
        public new static FillFormat CreateWrapper(Microsoft.Office.Core.FillFormat wrappedObject)
        {
            var fillFormat = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(FillFormat)) as FillFormat;
            if (fillFormat != null)
                fillFormat.Initialize(wrappedObject);
            else
                fillFormat = new FillFormat(wrappedObject);

            return fillFormat;
        }

        /// <summary>
        /// Private, so construction always goes through CreateWrapper and its pool check.
        /// </summary>
        private FillFormat(Microsoft.Office.Core.FillFormat wrappedObject) :
        base(wrappedObject) { }

        public ColorFormat BackColor
        {
            // Each read builds or fetches a separate ColorFormat wrapper for the current COM back
            // color, and ForeColor below does the same for the fore color.
            get { return  ColorFormat.CreateWrapper(WrappedObject.BackColor);}
        }

        public ColorFormat ForeColor
        {
            get { return ColorFormat.CreateWrapper(WrappedObject.ForeColor);}
        }

        public float? GradientAngle
        {
            // Any exception from the COM read is swallowed and reported as null, so callers must
            // treat null as "angle unavailable" rather than as zero.
            get
            {
                try
                {
                    return WrappedObject.GradientAngle;
                }
                catch
                {
                    return null;
                }

            }
            set
            {
                // Assigning null throws InvalidOperationException from Nullable.Value before the
                // COM object is touched, so only a real value is ever forwarded.
                WrappedObject.GradientAngle = value.Value;
            }
        }

        public Microsoft.Office.Core.MsoGradientColorType GradientColorType
        {
            get { return WrappedObject.GradientColorType; }
        }

        public float GradientDegree
        {
            get { return WrappedObject.GradientDegree; }
        }

        public GradientStopsWrapper GradientStops
        {
            get { return GradientStopsWrapper.CreateWrapper(WrappedObject.GradientStops); }
        }

        public Microsoft.Office.Core.MsoGradientStyle GradientStyle
        {
            get { return WrappedObject.GradientStyle; }
        }

        public int GradientVariant
        {
            get { return WrappedObject.GradientVariant; }
        }

        public Microsoft.Office.Core.MsoPatternType Pattern
        {
            get { return WrappedObject.Pattern; }
        }

        /// <summary>
        /// Applies the given pattern on the COM object; the Pattern property above reads the result
        /// back.
        /// </summary>
        public void  Patterned(Microsoft.Office.Core.MsoPatternType Pattern)
        {
            WrappedObject.Patterned(Pattern);
        }

        public void  PresetGradient(Microsoft.Office.Core.MsoGradientStyle Style, int Variant, Microsoft.Office.Core.MsoPresetGradientType PresetGradientType)
        {
            WrappedObject.PresetGradient(Style, Variant, PresetGradientType);
        }

        public Microsoft.Office.Core.MsoPresetGradientType PresetGradientType
        {
            get { return WrappedObject.PresetGradientType; }
        }

        public Microsoft.Office.Core.MsoPresetTexture PresetTexture
        {
            get { return WrappedObject.PresetTexture; }
        }

        public void PresetTextured(Microsoft.Office.Core.MsoPresetTexture PresetTexture)
        {
            WrappedObject.PresetTextured(PresetTexture);
        }

        public Microsoft.Office.Core.MsoTriState RotateWithObject
        {
            get { return WrappedObject.RotateWithObject; }
            set { WrappedObject.RotateWithObject = value; }
        }

        public Microsoft.Office.Core.MsoTextureAlignment TextureAlignment
        {
            get { return WrappedObject.TextureAlignment; }
            set { WrappedObject.TextureAlignment = value; }
        }

        public float TextureHorizontalScale
        {
            get { return WrappedObject.TextureHorizontalScale; }
            set { WrappedObject.TextureHorizontalScale = value; }
        }

        public string TextureName
        {
            get { return WrappedObject.TextureName; }
        }

        public float TextureOffsetX
        {
            get { return WrappedObject.TextureOffsetX; }
            set { WrappedObject.TextureOffsetX = value; }
        }

        public float TextureOffsetY
        {
            get { return WrappedObject.TextureOffsetY; }
            set { WrappedObject.TextureOffsetY = value; }
        }

        public Microsoft.Office.Core.MsoTextureType TextureType
        {
            get { return WrappedObject.TextureType; }
        }

        public float Transparency
        {
            get { return WrappedObject.Transparency; }
            set { WrappedObject.Transparency = value; }
        }

        public Microsoft.Office.Core.MsoFillType Type
        {
            get { return WrappedObject.Type; }
        }

        public void UserPicture(string PictureFile)
        {
            WrappedObject.UserPicture(PictureFile);
        }

        public void UserTextured(string TextureFile)
        {
            WrappedObject.UserTextured(TextureFile);
        }


        /// <summary>
        /// The casts convert by underlying integer, so each TriState member maps to the MsoTriState
        /// member with the same numeric value, in both directions.
        /// </summary>
        public OfficeWrapperEnums.TriState Visible
        {
            get { return (OfficeWrapperEnums.TriState)WrappedObject.Visible; }
            set { WrappedObject.Visible = (MsoTriState)value; }
        }

        /// <summary>
        /// Returns another wrapper over the same COM object, not a copy of the fill. A change made
        /// through the clone changes the fill seen by this wrapper too.
        /// </summary>
        public FillFormat Clone()
        {
            return FillFormat.CreateWrapper(this.WrappedObject);
        }
    }
}
