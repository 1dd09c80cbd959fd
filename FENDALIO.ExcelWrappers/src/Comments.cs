/*
 * Exposes Excel's comment collection as a zero-based, enumerable list of Comment wrappers.
 * CreateWrapper takes a pooled wrapper from WrapperPoolsManager and re-initializes it when one is
 * available, otherwise it builds a new one; the constructor is private, so outside code gets
 * instances only through CreateWrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MITEZA.Localization;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	public class Comments: ComWrapper<Excel.Comments>, System.Collections.Generic.IEnumerable<Comment>, System.Collections.IEnumerable, IEnumerableComWrapper<Comment>
	{
		public static Comments CreateWrapper(Excel.Comments wrappedObject)
		{
			Comments wrapper = WrapperPoolsManager.GetWrapper(typeof(Comments)) as Comments;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
				return wrapper;
			}
			
			return new Comments(wrappedObject);
		}
		
        private Comments(Excel.Comments wrappedObject): base(wrappedObject) { }

        public int Count
		{
			get { return WrappedObject.Count; }
		}

		public Comment this[int index]
		{
			get
			{
				if(index < 0 || index > Count-1)
					throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Comments));

				// Excel's collection counts from 1, so index 0 reads item 1; with Count 3, indices
				// 0 to 2 are valid and 3 throws above.
				return Comment.CreateWrapper(WrappedObject[index + 1]);
			}
		}

        public IEnumerator<Comment> GetEnumerator()
        {
            return new ComWrapperEnumerator<Comment>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
	}
}
