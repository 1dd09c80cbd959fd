/*
 * Wraps a cell comment, exposing its author, visibility, text and shape, and allowing it to be
 * deleted.
 */
using System.Diagnostics.CodeAnalysis;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = FENDALIO.ExcelWrappers;
	/// <summary>
	/// Excel here aliases this wrapper namespace, not the interop one, so Excel.Shape below names
	/// the Shape wrapper class.
	/// </summary>
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class Comment : ComWrapper<Microsoft.Office.Interop.Excel.Comment>
	{
        public static Comment CreateWrapper(Microsoft.Office.Interop.Excel.Comment wrappedObject)
		{
			Comment wrapper = WrapperPoolsManager.GetWrapper(typeof(Comment)) as Comment;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new Comment(wrappedObject);
			}

			return wrapper;
		}
        private Comment(Microsoft.Office.Interop.Excel.Comment wrappedObject)
			: base(wrappedObject)
		{
		}

		public string Author => WrappedObject.Author;

	    public FENDALIO.ExcelWrappers.Shape Shape
		{
			get
			{
				Microsoft.Office.Interop.Excel.Shape shape = WrappedObject.Shape;
				// A comment without a shape yields null instead of a wrapper.
				if (shape != null)
				{
					return Excel.Shape.CreateWrapper(shape);
				}

			    ComWrapperHelperFunctions.SafeComRelease(shape);
			    return null;
			}
		}

		public string Text(string text = null)
		{
			// Null reads the text without changing it; any other string is passed to the host's
			// Text call as its argument.
			return text != null ? WrappedObject.Text(text) : WrappedObject.Text();
		}

		public void Delete()
		{
			WrappedObject.Delete();
		}

		public bool Visible
		{
			get => WrappedObject.Visible;
		    set => WrappedObject.Visible = value;
		}
	}
}
