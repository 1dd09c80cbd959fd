/*
 * Wraps an Office TextColumn2 to read and set column count and spacing. Instances are built
 * through the same pool-or-construct CreateWrapper that the other wrappers here use.
 */
namespace FENDALIO.OfficeWrappers
{
	using FENDALIO.ComWrappers;
	using Microsoft.Office.Core;

	public class TextColumn2Wrapper : ComWrapper<TextColumn2>
	{
		#region Constructors

		public static TextColumn2Wrapper CreateWrapper(TextColumn2 wrappedObject)
		{
			TextColumn2Wrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TextColumn2Wrapper)) as TextColumn2Wrapper;
			if (wrapper != null)
			{
				// Very fast. Will just use a pooled wrapper
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new TextColumn2Wrapper(wrappedObject);
			}
			return wrapper;
		}

		/// <summary>
		/// Private, so CreateWrapper is the only way to obtain an instance and pooled wrappers get
		/// reused.
		/// </summary>
		private TextColumn2Wrapper(TextColumn2 wrappedObject) : base(wrappedObject)
		{ }
		#endregion

		#region Properties

		public int Number
		{
			get { return this.WrappedObject.Number; }
			set { this.WrappedObject.Number = value; }
		}

		public float Spacing
		{
			get { return this.WrappedObject.Spacing; }
			set { this.WrappedObject.Spacing = value; }
		}
		#endregion
	}
}
