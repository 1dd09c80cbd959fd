/*
 * Wraps an Office Font2 COM object, exposing size and underline style directly and its fill, line,
 * shadow, reflection and glow as wrapper objects. CreateWrapper follows the same pool-or-construct
 * path as the other wrappers here. Each format property wraps the COM sub-object it reads on every
 * access.
 */
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Core;

namespace FENDALIO.OfficeWrappers
{
    public class Font2 : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Core.Font2>
    {

        public new static Font2 CreateWrapper(Microsoft.Office.Core.Font2 wrappedObject)
        {
            var thefont2 = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(Font2)) as Font2;
            if (thefont2 != null)
                thefont2.Initialize(wrappedObject);
            else
                thefont2 = new Font2(wrappedObject);

            return thefont2;
        }

        private Font2(Microsoft.Office.Core.Font2 wrappedObject) :
        base(wrappedObject) { }



        public float Size
        {
            get { return WrappedObject.Size; }
            set { WrappedObject.Size = value; }
        }

        public MsoTextUnderlineType UnderlineStyle
        {
            get { return WrappedObject.UnderlineStyle; }
            set { WrappedObject.UnderlineStyle = value; }
        }

        public FillFormat Fill
        {
            get { return FillFormat.CreateWrapper(WrappedObject.Fill); }
        }


        /// <summary>
        /// Named LineFormat here, but it reads the COM object's Line member. Likewise ShadowFormat,
        /// ReflectionFormat and GlowFormat read Shadow, Reflection and Glow.
        /// </summary>
        public LineFormatWrapper LineFormat
        {
            get { return LineFormatWrapper.CreateWrapper(WrappedObject.Line); }
        }

        public ShadowFormatWrapper ShadowFormat
        {
            get { return ShadowFormatWrapper.CreateWrapper(WrappedObject.Shadow); }
        }

        public ReflectionFormatWrapper ReflectionFormat
        {
            get { return ReflectionFormatWrapper.CreateWrapper(WrappedObject.Reflection); }
        }

        public GlowFormatWrapper GlowFormat
        {
            get { return GlowFormatWrapper.CreateWrapper(WrappedObject.Glow); }
        }


    }
}
