/*
 * Wraps an Office GlowFormat COM object for a glow's radius, transparency and color. CreateWrapper
 * takes the instance WrapperPoolsManager returns when it is of this type and rebinds it with
 * Initialize; otherwise it constructs a new one.
 */
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Core;

namespace FENDALIO.OfficeWrappers
{
    public class GlowFormatWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Core.GlowFormat>
    {
        public new static GlowFormatWrapper CreateWrapper(Microsoft.Office.Core.GlowFormat wrappedObject)
        {
            var glowFormatWrapper = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(GlowFormatWrapper)) as GlowFormatWrapper;
            if (glowFormatWrapper != null)
                glowFormatWrapper.Initialize(wrappedObject);
            else
                glowFormatWrapper = new GlowFormatWrapper(wrappedObject);

            return glowFormatWrapper;
        }

        private GlowFormatWrapper(Microsoft.Office.Core.GlowFormat wrappedObject) :
        base(wrappedObject) { }

        public float Radius
        {
            get { return (float)WrappedObject.Radius; }
            set { WrappedObject.Radius = value; }
        }  
        
        public float Transparency
        {
            get { return (float)WrappedObject.Transparency; }
            set { WrappedObject.Transparency = value; }
        }

        /// <summary>
        /// Each read wraps the COM Color member anew in a ColorFormat wrapper; the property name
        /// differs from that COM member name.
        /// </summary>
        public ColorFormat ColorFormat
        {
            get { return FENDALIO.OfficeWrappers.ColorFormat.CreateWrapper(WrappedObject.Color); }
        }
    }
}
