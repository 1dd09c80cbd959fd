/*
 * Base for a named cell cycle that holds an ordered list of style ids. Derived classes decide
 * whether a cycle can be edited or deleted, and how styles are added, removed or copied.
 */
using System.Collections.Generic;

namespace FENDALIO.QuickKeysCycles
{
    public abstract class CellCycleBase : ICellCycle, INamedItem
    {
        /// <summary>
        /// Used only as the initial list capacity; nothing here caps the list at this size.
        /// </summary>
        public const int CycleSize = 8;
        protected readonly List<string> CellStylesIds;

        public abstract bool CanBeDeleted { get; }
        public abstract bool CanBeEdited { get; }
        public abstract void AddStyle(string id);
        public abstract void RemoveStyle(string id);
        public abstract ICellCycle Copy();
        /// <summary>
        /// A null styles argument gives an empty cycle; otherwise the ids are copied in order,
        /// duplicates included.
        /// </summary>
        public CellCycleBase(IEnumerable<string> styles, string name, string id)
        {
            CellStylesIds = new List<string>(CycleSize);
            Name = name;
            Id = id;
            if (styles == null)
                return;
            foreach (string style in styles)
            {
                CellStylesIds.Add(style);
            }
        }

        /// <summary>
        /// Exposes the live list, so later changes made by a derived class show up to anyone
        /// enumerating it.
        /// </summary>
        public IEnumerable<string> StylesIds { get { return CellStylesIds; } }
        public string Name
        {
            get; protected set;
        }

        public string Id
        {
            get; protected set;
        }
    }
}
