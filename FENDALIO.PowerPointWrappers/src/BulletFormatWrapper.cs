/*
 * Wraps a PowerPoint BulletFormat COM object so its bullet and numbering settings can be read, set
 * and copied from one bullet format to another. Wrappers come from the shared wrapper pool through
 * CreateWrapper. The Font setter and CopyFormat transfer values property by property rather than
 * sharing COM objects.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace FENDALIO.PowerPointWrappers
{
    public class BulletFormatWrapper : ComWrapper<BulletFormat>
    {
        #region Constructor

        public static BulletFormatWrapper CreateWrapper(BulletFormat wrappedObject)
        {
            BulletFormatWrapper wrap = WrapperPoolsManager.GetWrapper(typeof(BulletFormatWrapper)) as BulletFormatWrapper;
            // Null means the pool had no free wrapper. A pooled wrapper is instead rebound to the
            // new COM object through Initialize.
            if (null == wrap)
            {
                wrap = new BulletFormatWrapper(wrappedObject);
            }
            else
            {
                wrap.Initialize(wrappedObject);
            }
            return wrap;
        }
        private BulletFormatWrapper(BulletFormat wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion Constructor

        #region Props

        public int Character
        {
            get { return WrappedObject.Character; }
            set { WrappedObject.Character = value; }
        }
        
        public FontWrapper Font
        {
            get { return FontWrapper.CreateWrapper(WrappedObject.Font); }
            // Copies nine attributes from the given wrapper one at a time, reading
            // WrappedObject.Font again for each assignment. Colour carries over only as its RGB
            // value. Attributes not listed here, such as size, keep their current values.
            set
            {
                WrappedObject.Font.Bold = value.Bold;
                WrappedObject.Font.Color.RGB = value.Color.RGB;
                WrappedObject.Font.Emboss = value.Emboss;
                WrappedObject.Font.Italic = value.Italic;
                WrappedObject.Font.Name = value.Name;
                WrappedObject.Font.Shadow = value.Shadow;
                WrappedObject.Font.Subscript = value.Subscript;
                WrappedObject.Font.Superscript = value.Superscript;
                WrappedObject.Font.Underline = value.Underline;
            }
        }
        
        public int Number
        {
            // This property is read-only here, so CopyFormat cannot transfer it.
            get { return WrappedObject.Number; }
        }

        public float RelativeSize
        {
            get { return WrappedObject.RelativeSize; }
            set { WrappedObject.RelativeSize = value; }
        }
        
        public int StartValue
        {
            get { return WrappedObject.StartValue; }
            set { WrappedObject.StartValue = value; }
        }
        
        public PpNumberedBulletStyle Style
        {
            get { return WrappedObject.Style; }
            set { WrappedObject.Style = value; }
        }
        
        public PpBulletType Type
        {
            get { return WrappedObject.Type; }
            set { WrappedObject.Type = value; }
        }
        
        public MsoTriState UseTextColor
        {
            get { return WrappedObject.UseTextColor; }
            set { WrappedObject.UseTextColor = value; }
        }
        
        public MsoTriState UseTextFont
        {
            get { return WrappedObject.UseTextFont; }
            set { WrappedObject.UseTextFont = value; }
        }
        #endregion Props
        #region Methods
        /// <summary>
        /// Copies settings from another wrapper in a fixed order: relative size, start value, type,
        /// the text colour and text font flags, then the font, and last the character. Style and
        /// Number are not transferred. The font goes through the Font setter above, so only the
        /// attributes listed there carry over.
        /// </summary>
        public void CopyFormat(BulletFormatWrapper other)
        {
            this.RelativeSize = other.RelativeSize;
            this.StartValue = other.StartValue;
            this.Type = other.Type;
            this.UseTextColor = other.UseTextColor;
            this.UseTextFont = other.UseTextFont;
            this.Font = other.Font;
            this.Character = other.Character;
        }
        #endregion Methods
    }
}
