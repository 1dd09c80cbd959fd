/*
 * Wraps a placeholder's format so code can tell what kind of placeholder a shape is. The one
 * property reads the COM PlaceholderFormat.Type and casts it into EnumsWrapper.PPTPlaceholderType.
 * Instances come from CreateWrapper's pool-or-construct path.
 */
using System;

using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

using MITEZA.Utilities;

using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
    public class PlaceholderFormatWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.PlaceholderFormat>
    {
        public static PlaceholderFormatWrapper CreateWrapper(PlaceholderFormat wrappedObject)
        {
            PlaceholderFormatWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PlaceholderFormatWrapper)) as PlaceholderFormatWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PlaceholderFormatWrapper(wrappedObject);
            }

            return wrapper;
        }

        private PlaceholderFormatWrapper(PlaceholderFormat wrappedObject) : base(wrappedObject)
        {
        }

        public FENDALIO.PowerPointWrappers.EnumsWrapper.PPTPlaceholderType Type
        {
            get
            {
                // Read-only. The cast keeps the numeric value of the interop placeholder type, so
                // the two enums must agree by number.
                return (EnumsWrapper.PPTPlaceholderType)this.WrappedObject.Type;
            }
        }
    }
}
