namespace FENDALIO.OfficeWrappers
{
	using FENDALIO.ComWrappers;
	using System.Drawing;
	using Microsoft.Office.Core;

	/// <summary>
	/// Shares its name with the Office TextRange2 it wraps, so the interop type is always written
	/// fully qualified here.
	/// </summary>
	public class TextRange2 : ComWrapper<Microsoft.Office.Core.TextRange2>
	{
		#region Constructors

		/// <summary>
		/// Declared with new, so it hides an inherited CreateWrapper; calls through the base type
		/// do not reach this pooled version.
		/// </summary>
		public static new TextRange2 CreateWrapper(Microsoft.Office.Core.TextRange2 wrappedObject)
		{
			TextRange2 wrapper = WrapperPoolsManager.GetWrapper(typeof(TextRange2)) as TextRange2;
			if (wrapper != null)
			{
				// Very fast. Will just use a pooled wrapper
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new TextRange2(wrappedObject);
			}
			return wrapper;
		}

		private TextRange2(Microsoft.Office.Core.TextRange2 wrappedObject) : base(wrappedObject) {}
		#endregion
		#region Accessors

		/// <summary>
		/// Gets the font of the range.
		/// </summary>
		public Font2 Font
		{
			// Each read creates a fresh Font2 wrapper around the current font object.
			get { return Font2.CreateWrapper(WrappedObject.Font); }
		}


		/// <summary>
		/// Gets the paragraph format of the range.
		/// </summary>
		public ParagraphFormat2Wrapper ParagraphFormat2
		{
			// Each read hands out another pooled wrapper rather than a cached one.
			get { return ParagraphFormat2Wrapper.CreateWrapper(WrappedObject.ParagraphFormat); }
		}
		#endregion
	}
}
