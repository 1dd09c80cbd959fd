
/*
 * Describes a built-in cell style that cannot be deleted or edited, and that never reports a
 * source style because CopyOf always returns null.
 */
namespace FENDALIO.QuickKeysCycles
{
	public class ProprietaryCellStyleDescriptor : CellStyleDescriptorBase
	{
		public ProprietaryCellStyleDescriptor(ICellStyle style, string name, string id)
			: base(style, name, id)
		{
		}

		#region Удаление\Редактирование

		public override bool CanBeDeleted
		{
			get
			{
				return false; //нельзя удалять собственные стили
			}
		}

		public override bool CanBeEdited
		{
			get { return false; }
		}

		#endregion

		#region ICellStyleDescriptorWithCopyAttribute

		public override string CopyOf
		{
			get { return null; }
		}

		#endregion
	}
}
