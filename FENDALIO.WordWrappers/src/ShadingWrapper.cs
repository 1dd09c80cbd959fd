/*
 * Wraps a Word Shading object, obtained through the pooled CreateWrapper pattern. It exposes the
 * background colour, foreground colour and texture by casting between the library's WordEnums
 * types and Word's Wd enums, so the numeric values of each pair must line up.
 */
using FENDALIOEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIOWrapperPoolsManager = FENDALIO.ComWrappers.WrapperPoolsManager;
using System.Runtime.InteropServices;


namespace FENDALIO.WordWrappers
{
    public class ShadingWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Shading>
    {
        #region Constructor/Destructors
        private ShadingWrapper(Microsoft.Office.Interop.Word.Shading wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        /// <summary>
        /// Reuses a pooled ShadingWrapper when one is available and re-initializes it; otherwise it
        /// constructs a new one.
        /// </summary>
        public static ShadingWrapper CreateWrapper(Microsoft.Office.Interop.Word.Shading wrappedObject)
        {
            ShadingWrapper wrap = FENDALIOWrapperPoolsManager.GetWrapper(typeof(ShadingWrapper)) as ShadingWrapper;

            if (wrap != null)
                wrap.Initialize(wrappedObject);
            else
                wrap = new ShadingWrapper(wrappedObject);

            return wrap;
        }

        /// <summary>
        /// Returns the wrapped Shading interop object itself, so changes made through it bypass
        /// this wrapper.
        /// </summary>
        public Microsoft.Office.Interop.Word.Shading GetUnsafeSelection()
        {
            return this.WrappedObject;
        }

        #region Properties
        /// <summary>
        /// Values are cast, not checked, so any WordColor number reaches Word unchanged and Word
        /// decides whether it is valid.
        /// </summary>
        public WordEnums.WordColor BackgroundPatternColor
        {
            get
            {
                return (WordEnums.WordColor)this.WrappedObject.BackgroundPatternColor;
            }
            set
            {
                this.WrappedObject.BackgroundPatternColor = (Microsoft.Office.Interop.Word.WdColor)value;
            }
        }

        public WordEnums.WordColor ForegroundPatternColor
        {
            get
            {
                return (WordEnums.WordColor)this.WrappedObject.ForegroundPatternColor;
            }
            set
            {
                this.WrappedObject.ForegroundPatternColor = (Microsoft.Office.Interop.Word.WdColor)value;
            }
        }

        /// <summary>
        /// Casts the texture index between the library's enum and Word's WdTextureIndex in both
        /// directions.
        /// </summary>
        public WordEnums.WordTextureIndex Texture
        {
            get
            {
                return (WordEnums.WordTextureIndex)this.WrappedObject.Texture;
            }
            set
            {
                this.WrappedObject.Texture = (Microsoft.Office.Interop.Word.WdTextureIndex)value;
            }
        }

        #endregion
    }
}
