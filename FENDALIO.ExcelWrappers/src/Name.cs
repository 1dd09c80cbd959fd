using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using Microsoft.Office.Interop.Excel;
using FENDALIO.OfficeWrappers;
using System;

using System.Runtime.InteropServices;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Wraps an Excel::Name object.
    /// </summary>
    public class Name : ComWrapper<Microsoft.Office.Interop.Excel.Name>
    {
        /// <summary>
        /// Create a wrapper for the Microsoft.Office.Interop.Excel.Name object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static Name CreateWrapper(Microsoft.Office.Interop.Excel.Name wrappedObject)
        {
            // A pooled wrapper is reused when one is free, otherwise a new one is created.
            Name wrapper = WrapperPoolsManager.GetWrapper(typeof(Name)) as Name;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Name(wrappedObject);
            }

            return wrapper;
        }

        private Name(Microsoft.Office.Interop.Excel.Name wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Returns or sets the name of this range.
        /// </summary>
        public String NameString
        {
            get { return WrappedObject.Name; }
            set { WrappedObject.Name = value; }
        }

        public String Comment
        {
            get { return WrappedObject.Comment; }
            set { WrappedObject.Comment = value; }
        }

        /// <summary>
        /// Returns the range to which the name refers. Read/write String.
        /// </summary>
        public String RefersTo
        {
            get
            {
                return (string)WrappedObject.RefersTo;
            }
            set
            {
                WrappedObject.RefersTo = value;
            }
        }

        /// <summary>
        /// Used for the visible state of Excel::Name. If you set it to False, the name won't show in the Name Manager dialog box.  
        ///The visible state doesn't have a bearing on whether the name is hidden. For example, you can set a hidden defined name 
        ///to be visible (True), however it still won't show in the Name Manager dialog box. The Excel programming model doesn't 
        ///provide a way to get or change this setting.
        /// </summary>
        public bool Visible
        {
            get { return WrappedObject.Visible; }
            set { WrappedObject.Visible = value; }
        }
        /// <summary>
        /// Index over the Name collection.
        /// </summary>
        public int Index
        {
            // The collection index is one-based, and it is reported zero-based to match this
            // library's indexers, so the first name gives 0.
            get { return WrappedObject.Index - 1; }
        }

        /// <summary>
        /// Determines if the named range refers to range
        /// </summary>
        public Boolean HasRangeValue
        {
            get
            {
                try
                {
                    // Reading RefersToRange either returns a range or throws, and disposing it
                    // here keeps the check from holding a COM reference.
                    using (ComWrapper<Microsoft.Office.Interop.Excel.Range> checkForRange = this.RefersToRange)
                    {
                        return checkForRange != null;
                    }
                }
                catch (NotNamedRangeException)
                {
                    // Only the not-a-range exception means false; any other error still
                    // propagates.
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the range object to which the name refers
        /// </summary>
        public Range RefersToRange
        {
            get
            {
                try
                {
                    // A range is wrapped before the merge check because the check needs the
                    // wrapper's helpers.
                    Range wrapper = Range.CreateWrapper(WrappedObject.RefersToRange);
                    // Named Range to a cell get created into a 1 by 1 range that is merged together
                    if (wrapper.CountLarge == 1 && wrapper.MergeCells.Value)
                    {
                        // The single-cell wrapper is disposed once its merge area has been taken,
                        // and the merge area is returned in its place.
                        using (wrapper)
                        {
                            return wrapper.MergeArea;
                        }
                    }
                    // A range that is not a single merged cell is returned as it is, and the
                    // caller owns it.
                    return wrapper;
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    // named range does not point to a cell or range
                    if (e.ErrorCode != -2146827284)
                    {
                        throw;
                    }
                    throw new NotNamedRangeException(String.Format("The name \"{0}\" doesn't refer to a range.", NameString));
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the name
        /// </summary>
        public String StringValue
        {
            get
            {
                // RefersTo is returned as its formula text, for example "=5" or "=Sheet1!$A$1".
                return WrappedObject.RefersTo.ToString();
            }
            set
            {
                WrappedObject.RefersTo = value;
            }
        }

        /// <summary>
        /// Returns value of named range...This returns -1 if the conversion could not succeed.
        /// </summary>
        public int IntValue
        {
            get
            {
                int returnVal = -1;
                String refersToValue = StringValue;
                // The leading '=' is trimmed before parsing, so "=42" yields 42. An empty value or
                // a non-integer yields -1, which cannot be told apart from a stored value of -1.
                if (!String.IsNullOrEmpty(refersToValue) && int.TryParse(refersToValue.TrimStart('='), out returnVal))
                {
                    return returnVal;
                }
                return -1;
            }
            set
            {
                // Setting an int stores it as the RefersTo formula value.
                WrappedObject.RefersTo = value;
            }
        }

        /// <summary>
        /// Returns the value of the name in the language of the macro.
        /// </summary>
        public String Value
        {
            get
            {
                return WrappedObject.Value;
            }
            set
            {
                WrappedObject.Value = value;
            }
        }

        /// <summary>
        /// Returns the name, as displayed in the language of the user's version of Microsoft Excel.
        /// </summary>
        public String NameLocal
        {
            get
            {
                return WrappedObject.NameLocal;
            }
            set
            {
                WrappedObject.NameLocal = value;
            }
        }

        /// <summary>
        /// Returns the type of macro for a name that's being used as a macro.
        /// </summary>
        public ExcelXLMMacroType MacroType
        {
            get
            {
                return (OfficeWrapperEnums.ExcelXLMMacroType)WrappedObject.MacroType;
            }
            set
            {
                WrappedObject.MacroType = (Microsoft.Office.Interop.Excel.XlXLMMacroType)value;
            }
        }

        /// <summary>
        /// Returns a reference to the object referred to by the name in the language of the user's version of Excel, or sets a name to refer to the specified range.
        /// </summary>
        public object RefersToLocal
        {
            get
            {
                return WrappedObject.RefersToLocal;
            }
            set
            {
                WrappedObject.RefersToLocal = value;
            }
        }

        /// <summary>
        /// Returns an object that refers to the range using R1C1-style notation, or sets the range to use R1C1-style notation to refer to the specified range.
        /// </summary>
        public object RefersToR1C1
        {
            get
            {
                return WrappedObject.RefersToR1C1;
            }
            set
            {
                WrappedObject.RefersToR1C1 = value;
            }
        }

        /// <summary>
        /// Returns an object that refers to the range in R1C1-style notation in the language of the user, or sets the range to use R1C1-style notation in the language of the user to refer to the specified ranges.
        /// </summary>
        public object RefersToR1C1Local
        {
            get
            {
                return WrappedObject.RefersToR1C1Local;
            }
            set
            {
                WrappedObject.RefersToR1C1Local = value;
            }
        }

        public string ShortcutKey
        {
            get
            {
                return WrappedObject.ShortcutKey;
            }
            set
            {
                WrappedObject.ShortcutKey = value;
            }
        }

        /// <summary>
        /// Delete a named range...Takes care of the condition where attempting to delete a named range that is hdden by a multilevel range column name in SS (i.e. (COM exception)
        /// </summary>
        public void Delete()
        {
            try
            {
                WrappedObject.Delete();
            }
            catch (COMException e)
            {
                //Name currently refers to a deleted range...
                if (e.ErrorCode != -2146827284)
                {
                    throw;
                }

                throw new CannotDeleteNamedRangeException(MITEZA.Localization.ResourceStrings.CannotDeleteThisNamedRange);
            }
        }

        /// <summary>
        /// UDS Based
        /// </summary>
        public Boolean IsDynamicNamedRange
        {
            get
            {
                // The test is a case-sensitive prefix match on the formula text, so it recognises
                // only formulas that begin exactly with "=OFFSET".
                return this.RefersTo.StartsWith("=OFFSET");
            }
        }

        /// <summary>
        ///  Gets a boolean indicating if this instance is workbook scoped.  A named range is workbook-scoped if it's name does not contain a '!'.
        ///  Any named range in a worksheet will be named like "<Sheet Name>!<Named Range Name>" and thus contain a '!'.
        /// </summary>
        public Boolean IsWorkbookScope
        {
            get
            {
                // Scope is inferred only from a '!' in the name. A sheet-scoped name reads like
                // "Sheet1!Total", while a workbook name reads like "Total".
                return !this.NameString.Contains("!");
            }
        }

        /// <summary>
        /// Get the associated sheet name
        /// </summary>
        /// <returns></returns>
        public String GetSheet()
        {
            String returnSheetValue = "";
            // This throws NotNamedRangeException when the name is not a range, and both wrappers
            // are disposed before returning.
            using (Range rangeReference = this.RefersToRange)
            {
                using (Worksheet sheetWrapper = rangeReference.Worksheet)
                {
                    returnSheetValue = sheetWrapper.Name;
                }
            }

            return returnSheetValue;
        }

        /// <summary>
        /// Name without sheet name
        /// </summary>
        /// <returns></returns>
        public String GetNameStringWithoutSheetName()
        {
            if (IsWorkbookScope)
            {
                return NameString;
            }

            // Everything after the first '!' is kept, so "Sheet1!Total" gives "Total".
            return NameString.Substring(NameString.IndexOf("!", System.StringComparison.Ordinal) + 1);
        }
    }
}
