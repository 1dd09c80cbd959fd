/*
 * Wraps one Office theme colour, exposing its RGB value for reading and writing and its Creator
 * and scheme index as read-only. ThemeColorScheme creates these through CreateWrapper.
 */
namespace FENDALIO.OfficeWrappers
{
	using Microsoft.Office.Core;
	using FENDALIO.ComWrappers;

	public class ThemeColor : ComWrapper<Microsoft.Office.Core.ThemeColor>
	{
		#region Constructors

		public static ThemeColor CreateWrapper(Microsoft.Office.Core.ThemeColor wrappedObject)
		{
			ThemeColor wrapper = WrapperPoolsManager.GetWrapper(typeof(ThemeColor)) as ThemeColor;
			if (wrapper != null)
			{
				// Very fast. Will just use a pooled wrapper
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ThemeColor(wrappedObject);
			}
			return wrapper;
		}

		private ThemeColor(Microsoft.Office.Core.ThemeColor wrappedObject) : base(wrappedObject)
		{ }
		#endregion
		#region Properties

		public int Creator
		{
			get { return this.WrappedObject.Creator; }
		}

		public int RGB
		{
			get { return this.WrappedObject.RGB; }
			set { this.WrappedObject.RGB = value; }
		}

		public new OfficeWrapperEnums.MsoThemeColorSchemeIndex ThemeColorSchemeIndex
		{
			// Converts the Office MsoThemeColorSchemeIndex to the OfficeWrapperEnums type by
			// numeric cast, so the two enums must share values.
			get { return (OfficeWrapperEnums.MsoThemeColorSchemeIndex)this.WrappedObject.ThemeColorSchemeIndex; }
		}
		#endregion
	}
}
