/*
 * Defines a built-in cycle of style ids that users cannot delete or edit. Adding or removing a
 * style throws InvalidOperationException with a localized message.
 */
using System;
using System.Collections.Generic;
using MITEZA.Localization;

namespace FENDALIO.QuickKeysCycles
{
	public class ProprietaryCellCycle : CellCycleBase
	{
		public ProprietaryCellCycle(IEnumerable<string> styles, string name, string id)
			: base(styles, name, id)
		{
		}

		#region Удаление\Редактирование

		public override bool CanBeDeleted
		{
			get
			{
				return false; //нельзя удалять собственные циклы
			}
		}

		public override void AddStyle(string id)
		{
			throw new InvalidOperationException(ResourceStrings.QuickKeys_CannotAddStyle);
		}

		public override void RemoveStyle(string id)
		{
			throw new InvalidOperationException(ResourceStrings.QuickKeys_CannotAddStyle);
		}

		public override bool CanBeEdited
		{
			get { return false; }
		}

		#endregion

        /// <summary>
        /// The copy is built from the same style ids, name and id, so it is again a locked built-in
        /// cycle.
        /// </summary>
        public override ICellCycle Copy()
        {
            return new ProprietaryCellCycle(StylesIds, Name, Id);
        }
    }
}
