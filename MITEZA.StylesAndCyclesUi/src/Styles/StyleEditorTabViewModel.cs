/*
 * Holds what the style editor tabs share: the adapter and the EditableStyleViewModel being edited,
 * both taken from the constructor.
 */
using FENDALIO.Interfaces;
using Newtonsoft.Json;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeWrappers;
using MITEZA.StylesAndCyclesUi.Shared;
using System.Runtime.CompilerServices;

namespace MITEZA.StylesAndCyclesUi.Styles
{
    /// <summary>
    /// Base class for custom-style editor tab screens.
    /// </summary>
    public class StyleEditorTabViewModel : BaseViewModel
    {
        protected IStylesAndCyclesAdapter Adapter { get; set; }      
        public EditableStyleViewModel StyleViewModel { get; set; }

        public StyleEditorTabViewModel(IStylesAndCyclesAdapter adapter, EditableStyleViewModel styleVM)
        {
            this.Adapter = adapter;
            this.StyleViewModel = styleVM;
        }

        /// <summary>
        /// Does nothing by default; subclasses may override it to refresh values they derive from
        /// StyleViewModel.
        /// </summary>
        public virtual void RefreshDerivedProperties()
        {

        }
    }
}
