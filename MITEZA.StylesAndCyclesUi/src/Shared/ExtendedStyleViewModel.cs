/*
 * Pairs a style view model with an index and a preview view model built from the same style and
 * adapter. The four constructors all chain into the three-argument one. Those without an index
 * pass -1, and those taking a FormatCycleStep first wrap it in a new StyleViewModel. Index and
 * StyleVM raise property-change notifications when set, but StylePreviewVM does not.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;

namespace MITEZA.StylesAndCyclesUi.Shared
{
    public class ExtendedStyleViewModel : BaseViewModel
    {
        private int _index;
        private StyleViewModel _styleVM;

        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                OnPropertyChanged("Index");
            }
        }

        public StyleViewModel StyleVM
        {
            get { return _styleVM; }

            set
            {
                _styleVM = value;
                OnPropertyChanged("StyleVM");
            }
        }

        public StylePreviewViewModel StylePreviewVM
        {
            get;
            set;
        }

        public ExtendedStyleViewModel(int idx, StyleViewModel style, IStylesAndCyclesAdapter adapter)
        {
            Index = idx;
            StyleVM = style;
            // StyleVM must be assigned before this line because the preview is built from it.
            // Assigning StyleVM later does not rebuild the preview.
            StylePreviewVM = new StylePreviewViewModel(adapter, StyleVM);
        }

        public ExtendedStyleViewModel(StyleViewModel style, IStylesAndCyclesAdapter adapter) : this(-1, style, adapter)
        {
        }

        public ExtendedStyleViewModel(int idx, FormatCycleStep style, IStylesAndCyclesAdapter adapter) : this(idx, new StyleViewModel(style, adapter), adapter)
        {
        }

        public ExtendedStyleViewModel(FormatCycleStep styleModel, IStylesAndCyclesAdapter adapter) : this(-1, styleModel, adapter)
        {
        }
    }
}
