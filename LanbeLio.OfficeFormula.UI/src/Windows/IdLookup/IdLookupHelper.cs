using System;
using System.Threading;

namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
	/// <summary>
	/// Process-wide facade over an IIdLookupHelper; Initialize must run before Default is read, and
	/// only the first Initialize call takes effect.
	/// </summary>
	public class IdLookupHelper
	{
		/// <summary>
		/// Gets a singleton instance of IdLookupHelper
		/// </summary>
		public static IdLookupHelper Default
		{
			get
			{
				if (_default == null)
				{
					throw new InvalidOperationException("IdLookupHelper must be initialized before using it");
				}
				return _default;
			}
		}

		public static void Initialize(IIdLookupHelper helper)
		{
			EnsureDefault(helper);
		}

		/// <summary>
		/// Double-checked lock: the outer test skips the lock once set, the inner test stops two
		/// racing callers from both creating an instance.
		/// </summary>
		private static void EnsureDefault(IIdLookupHelper helper)
		{
			if (_default == null)
			{
				lock (_sync)
				{
					if (_default == null)
					{
						IdLookupHelper value = new IdLookupHelper(helper);
						// Keeps the constructor's write of _helper from being reordered after
						// publication, so a reader on another thread never sees a half-built
						// instance.
						Thread.MemoryBarrier();
						_default = value;
					}
				}
			}
		}

		private IdLookupHelper(IIdLookupHelper helper)
		{
			_helper = helper;
		}

		/// <summary>
		/// Shows the id lookup dialog to search for objects
		/// </summary>
		public void ShowIdLookup()
		{
			ShowIdLookup(null, IdLookupMode.WriteResultsToSheet);
		}

		/// <summary>
		/// Shows the id lookup dialog to search for objects
		/// </summary>
		/// <param name="searchTerm">Initial search term for the dialog</param>
		/// <param name="mode">Mode to open the dialog in</param>
		public void ShowIdLookup(string searchTerm, IdLookupMode mode)
		{
			_helper.ShowIdLookup(searchTerm, mode);
		}

		private static IdLookupHelper _default;
		private static object _sync = new object();
		private IIdLookupHelper _helper;
	}
}
