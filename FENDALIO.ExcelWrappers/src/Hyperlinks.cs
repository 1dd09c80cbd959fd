using System;
using System.Collections;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Excel;
using FENDALIO.Exceptions;
using MITEZA.Localization;
using xl=Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Manages these Excel elements:
    /// 		Hyperlinks Collection
    ///             Represents a collection of all the Hyperlink objects on the specified worksheet.
    /// </summary>
    public class Hyperlinks : ComWrapper<Microsoft.Office.Interop.Excel.Hyperlinks>, IEnumerable<FENDALIO.ExcelWrappers.Hyperlink>, IEnumerableComWrapper<FENDALIO.ExcelWrappers.Hyperlink>
    {
        #region STATIC CONSTRUCTORS

        /// <summary>
        /// Returns a wrapper around the specified xl HyperlinkS object.
        /// </summary>
        public static FENDALIO.ExcelWrappers.Hyperlinks CreateWrapper(Microsoft.Office.Interop.Excel.Hyperlinks wrappedObject)
        {
            // A pooled wrapper is reused and rebound with Initialize; otherwise a new one is
            // constructed.
            FENDALIO.ExcelWrappers.Hyperlinks retWrapper = WrapperPoolsManager.GetWrapper(typeof(Hyperlinks)) as FENDALIO.ExcelWrappers.Hyperlinks;
            if (retWrapper != null)
            {
                retWrapper.Initialize(wrappedObject);
            }
            else
            {
                retWrapper = new FENDALIO.ExcelWrappers.Hyperlinks(wrappedObject);
            }

            return retWrapper;
        }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        private Hyperlinks(Microsoft.Office.Interop.Excel.Hyperlinks wrappedObject)
            : base(wrappedObject)
        { }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Returns a specific Hyperlink object.
        /// </summary>
        public FENDALIO.ExcelWrappers.Hyperlink this[int index]
        {
            get
            {
                // The wrapper takes a zero-based index while Excel collections are one-based; for
                // example index 0 maps to item 1.
                if (index < 0 || index > this.Count - 1)
                {
                    // The message receives the bad index, the current count and the collection
                    // name.
                    throw new IndexOutOfRangeException(
                        string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Hyperlinks));
                }
                return FENDALIO.ExcelWrappers.Hyperlink.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        /// <summary>
        /// The number of items contained in the collection. Read-only.
        /// </summary>
        public int Count
        {
            get
            {
                return this.WrappedObject.Count;
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Adds a hyperlink to the specified range, placeholder, or drawing object.
        /// </summary>
        public FENDALIO.ExcelWrappers.Hyperlink Add(Shape HyperlinkPlaceholder, string Address, string SubAddress = null, string ScreenTip = null, string TextToDisplay = null)
        {
            // Type.Missing stands in for each omitted optional argument, so Excel applies its own
            // default for it.
            object subAddress = System.Type.Missing;
            if (SubAddress != null)
                subAddress = SubAddress;

            object screenTip = System.Type.Missing;
            if (ScreenTip != null)
                screenTip = ScreenTip;

            object textToDisplay = System.Type.Missing;
            if (TextToDisplay != null)
                textToDisplay = TextToDisplay;

            // The placeholder must be non-null because its shape is read before the call.
            return FENDALIO.ExcelWrappers.Hyperlink.CreateWrapper(
                (Microsoft.Office.Interop.Excel.Hyperlink)WrappedObject.Add(HyperlinkPlaceholder.GetUnsafeShape(), Address, subAddress, screenTip, textToDisplay));
        }

        /// <summary>
        /// Deletes the Hyperlinks.
        /// </summary>
        public void Delete()
        {
            this.WrappedObject.Delete();
        }

        #region IEnumerable<FENDALIO.ExcelWrappers.Hyperlink> Members

        /// <summary>
        /// Gets an enumerator that can iterate through a collection of FENDALIO.ExcelWrappers.Hyperlink.
        /// </summary>
        public IEnumerator<FENDALIO.ExcelWrappers.Hyperlink> GetEnumerator()
        {
            // The enumerator goes through this wrapper, so each item is produced by the indexer as
            // a new wrapper.
            return new ComWrapperEnumerator<FENDALIO.ExcelWrappers.Hyperlink>(this);
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Gets an enumerator that can iterate through a collection of FENDALIO.ExcelWrappers.Hyperlink.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #endregion

    } // END class HyperlinkS : ComWrapper
} // END namespace FENDALIO.ExcelWrappers
