using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Excel;
using System;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Warpper for ListObject class
    /// </summary>
    public class ListObject : ComWrapper<Microsoft.Office.Interop.Excel.ListObject>
    {
        /// <summary>
        /// Null table style(value = "\0")
        /// </summary>
        public const String NULL_TABLE_STYLE = "\0";

        /// <summary>
        /// Create a wrapper for the Microsoft.Office.Interop.Excel.ListObject object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static ListObject CreateWrapper(Microsoft.Office.Interop.Excel.ListObject wrappedObject)
        {
            // A pooled wrapper is reused when available, otherwise a new one is created.
            ListObject wrapper = WrapperPoolsManager.GetWrapper(typeof(ListObject)) as ListObject;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ListObject(wrappedObject);
            }

            return wrapper;
        }

        private ListObject(Microsoft.Office.Interop.Excel.ListObject wrappedObject) : base(wrappedObject) { }


        /// <summary>
        /// Get alternative text
        /// </summary>
        public String AlternativeText
        {
            get
            {
                return WrappedObject.AlternativeText;
            }
            set
            {
                WrappedObject.AlternativeText = value;
            }
        }
        /// <summary>
        /// Specifies or returns the table style that is applied to the table.
        /// </summary>
        public string TableStyle
        {
            get
            {
                // The style arrives as an object and is cast to string, so a style value of
                // another type throws InvalidCastException here.
                return (string)WrappedObject.TableStyle;
            }
            set
            {
                WrappedObject.TableStyle = value;
            }
        }

        /// <summary>
        /// Specifies the name of this list
        /// </summary>
        public string Name
        {
            get
            {
                return WrappedObject.Name;
            }
            set
            {
                WrappedObject.Name = value;
            }
        }

        /// <summary>
        /// Returns the range that contains the list, including the header row(s) and all total row(s) if they are shown. (Recorder/C# analogous macro)
        /// </summary>
        public Range Range
        {
            get
            {
                // A new range wrapper is created on each read, and the caller must dispose it.
                return Range.CreateWrapper(WrappedObject.Range);
            }
        }

        /// <summary>
        /// The arrows that allow you to sort and filter table columns appear in the header when this property is True. 
        /// If the list does not already have a header when you first set the property to True, clicking on a list arrow without a row header selected 
        /// will create a header and push your data down. 
        /// We recommend setting up the headers manually when you create the list to avoid this occurrence.
        /// </summary>
        public Boolean ShowAutoFilter
        {
            get
            {
                return WrappedObject.ShowAutoFilter;
            }
            set
            {
                WrappedObject.ShowAutoFilter = value;
            }
        }

        /// <summary>
        /// Deletes the linked list object but not the data.
        /// </summary>
        public void Delete()
        {
            // Per this method's summary, the table is removed while the cell data is kept.
            WrappedObject.Delete();
        }
    }
}
