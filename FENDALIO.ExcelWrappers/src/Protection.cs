/*
 * Reports, read-only, which actions Excel permits on a protected worksheet, such as deleting or
 * inserting rows and columns, formatting, filtering, sorting, hyperlinks and pivot tables. Every
 * getter asks the Excel Protection object afresh and passes the answer through Convert.ToBoolean;
 * the wrapper stores no flags, and instances come from the wrapper pool when one is free.
 */
using System;

using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	public class Protection : ComWrapper<Microsoft.Office.Interop.Excel.Protection>
	{
		/// <summary>
		/// A pooled instance is rebound with Initialize; otherwise the private constructor makes a
		/// new wrapper.
		/// </summary>
		public static Protection CreateWrapper(Microsoft.Office.Interop.Excel.Protection wrappedObject)
		{
			Protection p = WrapperPoolsManager.GetWrapper(typeof(Protection)) as Protection;
			if (p != null)
			{
				p.Initialize(wrappedObject);
			}
			else
			{
				p = new Protection(wrappedObject);
			}

			return p;
		}

		private Protection(Microsoft.Office.Interop.Excel.Protection wrappedObject) : base(wrappedObject){}

		/// <summary>
		/// No setters exist, so these permissions can only be read through this wrapper.
		/// </summary>
		public bool AllowDeletingColumns { get { return Convert.ToBoolean(WrappedObject.AllowDeletingColumns); } }

		public bool AllowDeletingRows { get { return Convert.ToBoolean(WrappedObject.AllowDeletingRows); } }

		public bool AllowFiltering { get { return Convert.ToBoolean(WrappedObject.AllowFiltering); } }

		public bool AllowFormattingCells { get { return Convert.ToBoolean(WrappedObject.AllowFormattingCells); } }

		public bool AllowFormattingColumns { get { return Convert.ToBoolean(WrappedObject.AllowFormattingColumns); } }

		public bool AllowFormattingRows { get { return Convert.ToBoolean(WrappedObject.AllowFormattingRows); } }

		public bool AllowInsertingColumns { get { return Convert.ToBoolean(WrappedObject.AllowInsertingColumns); } }

		public bool AllowInsertingHyperlinks { get { return Convert.ToBoolean(WrappedObject.AllowInsertingHyperlinks); } }

		public bool AllowInsertingRows { get { return Convert.ToBoolean(WrappedObject.AllowInsertingRows); } }

		public bool AllowSorting { get { return Convert.ToBoolean(WrappedObject.AllowSorting); } }

		public bool AllowUsingPivotTables { get { return Convert.ToBoolean(WrappedObject.AllowUsingPivotTables); } }
	}
}
