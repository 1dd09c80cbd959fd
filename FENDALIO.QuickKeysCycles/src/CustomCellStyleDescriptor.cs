/*
 * Describes a user-created cell style whose name and style can both be changed, and which can
 * always be deleted or edited. It may record the style it was copied from. Renaming it to a
 * different name drops that link, while assigning the same name keeps it.
 */
using MITEZA.Localization;

namespace FENDALIO.QuickKeysCycles
{
	public class CustomCellStyleDescriptor : CellStyleDescriptorBase, INamedItemWithEditableName, ICellStyleDescriptorWithEditableStyle
	{
		public CustomCellStyleDescriptor(ICellStyle style, string name, string id)
			: base(style, name, id)
		{
		}

		#region ICellStyleDescisionable

		/// <summary>
		/// Holds the source style this one was copied from. It is null when the object is created
		/// through the three-argument constructor or after a rename.
		/// </summary>
		private string _copyOf;

		public CustomCellStyleDescriptor(ICellStyle style, string name, string id, string copyOf)
			: base(style, name, id)
		{
			_copyOf = copyOf;
		}

		public override string CopyOf
		{
			get
			{
				return _copyOf;
			}
		}

		#endregion

		#region INamedItem

        public new string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
                if (base.Name != value)
                {// если правим название - то уже копия базового стиля с другим именем - не отображать эту принадлежность
                    _copyOf = null;
                }
                base.Name = value;
			}
		}

		#endregion

		#region IStyledEntity

        public new ICellStyle Style 
        {
            get
            {
                return base.Style;
            }
            set
            {
                base.Style = value;
            }
        }

		#endregion

		#region Удаление\Редактирование

		public override bool CanBeDeleted
		{
			get
			{
				return true;//всегда можно удалить пользовательский стиль
			}
		}

		public override bool CanBeEdited
		{
			get { return true; }
		}

		#endregion
	}
}
