using System;
using System.Collections.Generic;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.OfficeWrappers;

namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
    public class IdLookupCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="selectedResults">Items selected, at least one is required.</param>
        /// <param name="startLocation">The cell reference where output of the formula should go. </param>
        /// <param name="layout">if insert shift cells is desired.</param>
        public IdLookupCompleteEventArgs(IList<IdLookupResultItem> selectedResults, ICellReference startLocation, ArrayLayout layout, IdOutputType outputType)
        {
            SelectedResults = selectedResults;
            Layout = layout;
            OutputType = outputType;
            StartLocation = startLocation;
            // Set to true whenever these args are built; callers may clear it afterward because
            // the setter is public.
            Success = true;
        }

        public IList<IdLookupResultItem> SelectedResults { get; private set; }

        public ArrayLayout Layout { get; private set; }

        public IdOutputType OutputType { get; private set; }

        public ICellReference StartLocation { get; private set; }

        public bool Success { get; set; }
    }
}
