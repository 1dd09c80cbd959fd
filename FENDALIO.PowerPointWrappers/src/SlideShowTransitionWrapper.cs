/*
 * Wraps a slide's SlideShowTransition and exposes only its Hidden flag, mapping between the
 * wrapper TriState and Office MsoTriState by numeric value. Instances come from CreateWrapper,
 * which reuses a pooled wrapper from WrapperPoolsManager when one is free and otherwise constructs
 * a new one.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    public class SlideShowTransitionWrapper : ComWrapper<SlideShowTransition>
    {
        public static SlideShowTransitionWrapper CreateWrapper(SlideShowTransition wrappedObject)
        {
            SlideShowTransitionWrapper slideShowTransitionWrapper = WrapperPoolsManager.GetWrapper(typeof(SlideShowTransitionWrapper)) as SlideShowTransitionWrapper;

            if (slideShowTransitionWrapper != null)
            {
                slideShowTransitionWrapper.Initialize(wrappedObject);
            }
            else
            {
                slideShowTransitionWrapper = new SlideShowTransitionWrapper(wrappedObject);
            }

            return slideShowTransitionWrapper;
        }

        private SlideShowTransitionWrapper(SlideShowTransition wrappedObject) : base(wrappedObject)
        {
        }

        public OfficeWrapperEnums.TriState Hidden
        {
            get
            {
                // Both accessors cast by numeric value, so the wrapper TriState must keep the same
                // values as MsoTriState.
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)this.WrappedObject.Hidden;
            }
            set
            {
                this.WrappedObject.Hidden = (Microsoft.Office.Core.MsoTriState)value;
            }
        }
    }
}
