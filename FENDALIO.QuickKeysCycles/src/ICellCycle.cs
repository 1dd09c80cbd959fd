/*
 * A named cycle that holds style ids, changed by adding or removing an id. Copy returns another
 * ICellCycle, and CanBeDeleted reports whether deleting the cycle is allowed.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System.Collections.Generic;

namespace FENDALIO.QuickKeysCycles
{
    public interface ICellCycle : INamedItem
    {
        IEnumerable<string> StylesIds { get; }
        bool CanBeDeleted { get; }
        string Id { get; }

        void AddStyle(string id);
        void RemoveStyle(string id);
        ICellCycle Copy();
    }
}
