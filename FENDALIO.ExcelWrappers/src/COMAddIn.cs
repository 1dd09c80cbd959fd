/*
 * Wraps Office COM add-ins and their collection in pooled wrappers. Each CreateWrapper first asks
 * WrapperPoolsManager for a spare instance of the class. If it gets one, it re-initializes it with
 * the new COM object; otherwise it builds a new one. The collection maps zero-based indexes onto
 * the host's one-based Item calls and looks add-ins up by ProgID, either throwing on failure or,
 * in the Try form, reporting it. The string properties turn null into an empty string.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using Office = Microsoft.Office.Core;

namespace FENDALIO.ExcelWrappers
{
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class COMAddIn : ComWrapper<Office.COMAddIn>
	{
		public static COMAddIn CreateWrapper(Office.COMAddIn wrappedObject)
		{
			// The pool result is cast with as, so anything that is not a COMAddIn counts as no
			// pooled wrapper and a new one is constructed.
			COMAddIn wrapper = WrapperPoolsManager.GetWrapper(typeof(COMAddIn)) as COMAddIn;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new COMAddIn(wrappedObject);
			}

			return wrapper;
		}
		private COMAddIn(Office.COMAddIn addin) : base (addin)
		{
		}

		public string Desciption
		{
			get
			{
				string desc = _wrappedObject.Description;
				// Null and empty both come back as string.Empty, so callers never see null from
				// this property.
				return !string.IsNullOrEmpty(desc) ? desc : string.Empty;
			}
		}

		public string Guid
		{
            get
            {
                string guid = _wrappedObject.Guid;
                return !string.IsNullOrEmpty(guid) ? guid : string.Empty;
            }
		}

		public string Progid
		{
			get
			{
				string progid = _wrappedObject.ProgId;
				return !string.IsNullOrEmpty(progid) ? progid : string.Empty;
			}
		}

		public bool Connected => _wrappedObject.Connect;
	    /// <summary>
	    /// The add-in's exposed object is returned as is, without a wrapper.
	    /// </summary>
	    public object Object => _wrappedObject.Object;
	}

	[SuppressMessage("ReSharper", "InconsistentNaming")]
	[SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Local")]
	public class COMAddIns : ComWrapper<Office.COMAddIns>, System.Collections.Generic.IEnumerable<COMAddIn>, IEnumerableComWrapper<COMAddIn>
	{
		public static COMAddIns CreateWrapper(Office.COMAddIns wrappedObject)
		{
			COMAddIns wrapper = WrapperPoolsManager.GetWrapper(typeof(COMAddIns)) as COMAddIns;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new COMAddIns(wrappedObject);
			}

			return wrapper;
		}
		private COMAddIns(Office.COMAddIns addins) : base (addins)
		{
		}

		public int Count => WrappedObject.Count;

	    public COMAddIn this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count-1; with Count 3, index 3 or -1 throws before
				// the element is read.
				if (index < 0 || index > Count - 1) { throw new IndexOutOfRangeException(string.Format(MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, MITEZA.Localization.ResourceStrings.Addins)); }
				// The host collection is one-based, so index 0 reads Item(1).
				return COMAddIn.CreateWrapper(WrappedObject.Item(index + 1));
			}
		}

		public COMAddIn GetByProgId(string progId)
		{
			// Nothing is caught here, unlike in TryGetByProgId, so a failed lookup propagates to
			// the caller.
			return COMAddIn.CreateWrapper(WrappedObject.Item(progId));
		}

		public bool TryGetByProgId(string progId, out COMAddIn addin)
		{
			// Only a COMException from the lookup is turned into false with a null add-in; any
			// other exception still propagates.
			try
			{
				addin = COMAddIn.CreateWrapper(WrappedObject.Item(progId));
				return true;
			}
			catch (COMException)
			{
				addin = null;
				return false;
			}
		}

		public new System.Collections.Generic.IEnumerator<COMAddIn> GetEnumerator()
		{
			return new ComWrapperEnumerator<COMAddIn>(this);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
