using System;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using MITEZA.Localization;
using static FENDALIO.WordWrappers.WordEnums;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Text wrapping settings of a shape or frame. The Distance properties pass through Word's
    /// values, which are in points.
    /// </summary>
    public class WrapFormatWrapper : ComWrapper<Microsoft.Office.Interop.Word.WrapFormat>
    {
        /// <summary>
        /// Create or reuse a wrapper for Microsoft.Office.Interop.Word.WrapFormat object
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Word.WrapFormat to initialize the wrapper with</param>
        /// <returns>Instance of a WrapFormatWrapper object</returns>
        public static WrapFormatWrapper CreateWrapper(Microsoft.Office.Interop.Word.WrapFormat wrappedObject)
        {
            WrapFormatWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(WrapFormatWrapper)) as WrapFormatWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new WrapFormatWrapper(wrappedObject);
            }
            return wrapper;
        }

        //--------------------------------------------
        // Constructor
        //--------------------------------------------
        private WrapFormatWrapper(Microsoft.Office.Interop.Word.WrapFormat wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Gets or sets how text is wrapped around all the shapes in a shape range or all the frames in a frame range; 
        /// Read/write WrapType.
        /// </summary>
        public WordWrapType Type
        {
            get { return (WordEnums.WordWrapType)WrappedObject.Type; }
            set { WrappedObject.Type = (Microsoft.Office.Interop.Word.WdWrapType)value; }
        }

        /// <summary>
        /// Gets or sets which side or sides of text wrap around all shapes in a shape range or frames in a frame range; 
        /// Read/write WdWrapSideType.
        /// </summary>
        public WordWrapSideType Side
        {
            get { return (WordEnums.WordWrapSideType)WrappedObject.Side; }
            set { WrappedObject.Side = (Microsoft.Office.Interop.Word.WdWrapSideType)value; }
        }

        public bool AllowOverlap 
        {
            get
            {
                try
                {
                    var allowOverlap = WrappedObject.AllowOverlap;
                    // A DBNull value reads as false rather than throwing.
                    if (!Convert.IsDBNull(allowOverlap))
                    {
                        return Convert.ToBoolean(allowOverlap);
                    }
                }
                catch (COMException)
                {
                    // COM failures surface as InvalidOperationException with a localized message,
                    // so callers only handle one exception type.
                    throw new InvalidOperationException(ResourceStrings.Word_UnableToGetAllowOverLap);
                }
                return false;
            }
            set 
            {
                // Word takes an int here: true is written as 1 and false as 0.
                WrappedObject.AllowOverlap = Convert.ToInt32(value);
            }
        }

        #region Distances

        public float DistanceBottom
        {
            get { return WrappedObject.DistanceBottom; }
            set { WrappedObject.DistanceBottom = value; }
        }

        public float DistanceLeft
        {
            get { return WrappedObject.DistanceLeft; }
            set { WrappedObject.DistanceLeft = value; }
        }

        public float DistanceRight
        {
            get { return WrappedObject.DistanceRight; }
            set { WrappedObject.DistanceRight = value; }
        }

        public float DistanceTop
        {
            get { return WrappedObject.DistanceTop; }
            set { WrappedObject.DistanceTop = value; }
        }
        #endregion
    }
}
