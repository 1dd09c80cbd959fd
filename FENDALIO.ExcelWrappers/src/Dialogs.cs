/*
 * Wraps Excel's Dialogs collection so it can be counted, read by zero-based position and
 * enumerated as Dialog wrappers through ComWrapperEnumerator.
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
	public class Dialogs: ComWrapper<Excel.Dialogs>, System.Collections.Generic.IEnumerable<Dialog>, System.Collections.IEnumerable, IEnumerableComWrapper<Dialog>
	{
		public static Dialogs CreateWrapper(Excel.Dialogs wrappedObject)
		{
			Dialogs wrapper = WrapperPoolsManager.GetWrapper(typeof(Dialogs)) as Dialogs;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
				return wrapper;
			}
			
			return new Dialogs(wrappedObject);
		}
		
        private Dialogs(Excel.Dialogs wrappedObject): base(wrappedObject) { }

        public int Count
		{
			get { return WrappedObject.Count; }
		}

		public Dialog this[int index]
		{
			get
			{
				// With Count 3, indices 0 to 2 pass. Index 3 throws before any enumeration starts.
				if(index < 0 || index > Count-1)
					throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Dialogs));

				// The wrapped collection is keyed by XlBuiltInDialog, so the dialog at the
				// zero-based position is found by enumerating the collection.
				int position = 0;
				foreach (Excel.Dialog dialog in WrappedObject)
				{
					if (position++ == index)
						return Dialog.CreateWrapper(dialog);
					// Each dialog passed over is released before the next is fetched. The matched
					// dialog is not released here, because it is handed to its wrapper.
					dialog.SafeComRelease();
				}
				// This is reached only if the enumeration yields fewer items than Count reported.
				throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Dialogs));
			}
		}

        public IEnumerator<Dialog> GetEnumerator()
        {
            return new ComWrapperEnumerator<Dialog>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
	}
}
