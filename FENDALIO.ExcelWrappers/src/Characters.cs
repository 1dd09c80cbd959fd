using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Represents a COM Wrapper for a Microsoft.Office.Interop.Excel.Characters object
    /// </summary>
    public class Characters : ComWrapper<Microsoft.Office.Interop.Excel.Characters>
    {
        /// <summary>
        /// Creates or re-acquires a Characters from its COM Wrapper pool
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Excel.Characters that wraps a COM Object</param>
        public static Characters CreateWrapper(Microsoft.Office.Interop.Excel.Characters wrappedObject)
        {
            // The pool may hand back a previously used wrapper, which Initialize rebinds to the
            // new COM object.
            Characters characterValue = WrapperPoolsManager.GetWrapper(typeof (Characters)) as Characters;
            if (characterValue != null)
            {
                characterValue.Initialize(wrappedObject);
            }
            else
            {
                characterValue = new Characters(wrappedObject);

            }
            return characterValue;
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="wrappedObject">Microsoft.Office.Interop.Excel.Characters that wraps a COM Object</param>
        private Characters(Microsoft.Office.Interop.Excel.Characters wrappedObject)
                    : base(wrappedObject)
        {
        }



        /// <summary>
        /// Returns an object representing the font of the object referenced by the wrapped object's Characters property
        /// </summary>
        public Font Font
        {
            get
            {
                // Each call creates a new Font wrapper that the caller must dispose.
                return ExcelWrappers.Font.CreateWrapper(this.WrappedObject.Font);
            }
        }
    }

}
