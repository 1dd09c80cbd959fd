/*
 * Wraps an Office theme colour scheme as an enumerable of ThemeColor wrappers. Colours can be read
 * through Colors with an enum index, through the 1-based indexer, or by enumeration, which hands
 * this scheme to ComWrapperEnumerator. Colors and the indexer wrap the colour anew through
 * ThemeColor.CreateWrapper on each call.
 */
namespace FENDALIO.OfficeWrappers
{
	using System;
	using Microsoft.Office.Core;
	using FENDALIO.ComWrappers;
	using System.Collections;
	using System.Collections.Generic;

	public class ThemeColorScheme : ComWrapper<Microsoft.Office.Core.ThemeColorScheme>, IEnumerable<ThemeColor>, IEnumerableComWrapper<ThemeColor>
	{
		#region Constructors

		public static ThemeColorScheme CreateWrapper(Microsoft.Office.Core.ThemeColorScheme wrappedObject)
		{
			ThemeColorScheme wrapper = WrapperPoolsManager.GetWrapper(typeof(ThemeColorScheme)) as ThemeColorScheme;
			if (wrapper != null)
			{
				// Very fast. Will just use a pooled wrapper
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ThemeColorScheme(wrappedObject);
			}
			return wrapper;
		}

		private ThemeColorScheme(Microsoft.Office.Core.ThemeColorScheme wrappedObject) : base(wrappedObject) { }
		#endregion
		#region Accessors

		/// <summary>
		/// Returns the color of the color scheme at the given index.
		/// </summary>
		public ThemeColor Colors(OfficeWrapperEnums.MsoThemeColorSchemeIndex index)
		{
			// Unlike the indexer, this has no range check, and the index goes straight to Office.
			return ThemeColor.CreateWrapper(this.WrappedObject.Colors((MsoThemeColorSchemeIndex)index));
		}
		#endregion

		#region Properties

		public int Count
		{
			get { return this.WrappedObject.Count; }
		}

		public int Creator
		{
			get { return this.WrappedObject.Creator; }
		}

		public int GetCustomColor(string name)
		{
			return this.WrappedObject.GetCustomColor(name);
		}
		#endregion
		#region IEnumerable Members

		IEnumerator<ThemeColor> IEnumerable<ThemeColor>.GetEnumerator()
		{
			return new ComWrapperEnumerator<ThemeColor>(this);
		}

		/// <summary>
		/// The non-generic enumerator delegates to the explicit generic one, so both enumerate the
		/// same way.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return ((IEnumerable<ThemeColor>)this).GetEnumerator();
		}
		#endregion
		#region IEnumerableComWrapper Members

		public ThemeColor this[int i]
		{
			get
			{
				// Valid indexes run from 1 to Count. With Count 12, i = 12 passes, while i = 0 or
				// i = 13 throws before Office is called.
				if ((i <= 0) || (i > this.Count))
					throw new IndexOutOfRangeException();
				return ThemeColor.CreateWrapper(this.WrappedObject.Colors((MsoThemeColorSchemeIndex)i));
			}
		}
		#endregion
	}
}
