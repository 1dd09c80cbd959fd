/*
 * Gives read and write access to the page size, the margins and two header/footer layout flags of
 * a Word page setup. Sizes and margins pass straight through to Word, and the two flags are
 * converted between Word's integers and the TriState enum. Instances come from the wrapper pool
 * through CreateWrapper.
 */
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
    public class PageSetupWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.PageSetup>
    {
        #region Methods
        /// <summary>
        /// Reuses and re-initializes a pooled PageSetupWrapper if one is returned, and otherwise
        /// creates one.
        /// </summary>
        public static PageSetupWrapper CreateWrapper(Microsoft.Office.Interop.Word.PageSetup wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(PageSetupWrapper)) as PageSetupWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PageSetupWrapper(wrappedObject);
            }
            return wrapper;
        }

        private PageSetupWrapper(Microsoft.Office.Interop.Word.PageSetup wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Width, height and all four margins are forwarded as Word's float point values, with no
        /// validation or unit conversion in this wrapper.
        /// </summary>
        public float PageWidth
        {
            get { return WrappedObject.PageWidth; }
            set { WrappedObject.PageWidth = value; }
        }

        public float LeftMargin
        {
            get { return WrappedObject.LeftMargin; }
            set { WrappedObject.LeftMargin = value; }
        }

        public float RightMargin
        {
            get { return WrappedObject.RightMargin; }
            set { WrappedObject.RightMargin = value; }
        }

        public float PageHeight
        {
            get { return WrappedObject.PageHeight; }
            set { WrappedObject.PageHeight = value; }
        }

        public float TopMargin
        {
            get { return WrappedObject.TopMargin; }
            set { WrappedObject.TopMargin = value; }
        }

        public float BottomMargin
        {
            get { return WrappedObject.BottomMargin; }
            set { WrappedObject.BottomMargin = value; }
        }

        /// <summary>
        /// Word types this setting as an int. The getter casts it to TriState by number and the
        /// setter casts it back, so each TriState member must equal the integer Word uses.
        /// </summary>
        public OfficeWrappers.OfficeWrapperEnums.TriState OddAndEvenPagesHeaderFooter
        {
            get { return (OfficeWrappers.OfficeWrapperEnums.TriState)WrappedObject.OddAndEvenPagesHeaderFooter; }
            set { WrappedObject.OddAndEvenPagesHeaderFooter = (int)value; }
        }

        /// <summary>
        /// Uses the same numeric cast in both directions as OddAndEvenPagesHeaderFooter.
        /// </summary>
        public OfficeWrappers.OfficeWrapperEnums.TriState DifferentFirstPageHeaderFooter
        {
            get { return (OfficeWrappers.OfficeWrapperEnums.TriState)WrappedObject.DifferentFirstPageHeaderFooter; }
            set { WrappedObject.DifferentFirstPageHeaderFooter = (int)value; }
        }
        #endregion
    }
}
