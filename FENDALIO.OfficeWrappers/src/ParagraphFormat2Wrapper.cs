/*
 * Wraps an Office ParagraphFormat2 so that paragraph spacing, alignment, direction and wrapping
 * can be read and set. Instances come only from CreateWrapper, which reuses a pooled wrapper when
 * one is available.
 */
namespace FENDALIO.OfficeWrappers
{
	using Microsoft.Office.Core;
	using FENDALIO.ComWrappers;

	public class ParagraphFormat2Wrapper : ComWrapper<ParagraphFormat2>
	{
		#region Constructors

		public static ParagraphFormat2Wrapper CreateWrapper(ParagraphFormat2 wrappedObject)
		{
			// The as-cast yields null when the pool returns nothing or another type, which sends
			// control to the constructor branch.
			ParagraphFormat2Wrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(ParagraphFormat2Wrapper)) as ParagraphFormat2Wrapper;
			if (wrapper != null)
			{
				// Very fast. Will just use a pooled wrapper
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new ParagraphFormat2Wrapper(wrappedObject);
			}
			return wrapper;
		}

		private ParagraphFormat2Wrapper(ParagraphFormat2 wrappedObject) : base(wrappedObject) {}
		#endregion
		#region Properties

		public OfficeWrapperEnums.TriState LineRuleWithin
		{
			// Casts between OfficeWrapperEnums.TriState and MsoTriState by numeric value, so both
			// enums must keep matching values.
			get { return (OfficeWrapperEnums.TriState)this.WrappedObject.LineRuleWithin; }
			set { this.WrappedObject.LineRuleWithin = (MsoTriState)value; }
		}

		public float SpaceWithin
		{
			get { return this.WrappedObject.SpaceWithin; }
			set { this.WrappedObject.SpaceWithin = value; }
		}

		public MsoParagraphAlignment ParagraphAlignment
		{
			get { return this.WrappedObject.Alignment; }
			set { this.WrappedObject.Alignment = value; }
		}

		public MsoTextDirection TextDirection
		{
			get { return this.WrappedObject.TextDirection; }
			set { this.WrappedObject.TextDirection = value; }
		}

		public MsoTriState WrapText
		{
			// Maps to the Office WordWrap property under the name WrapText.
			get { return this.WrappedObject.WordWrap; }
			set { this.WrappedObject.WordWrap = value; }
		}
		#endregion
	}
}
