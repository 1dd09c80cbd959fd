/*
 * Holds the output options for a formula: the cell the formula goes into, and whether array
 * results spread across a row or down a column. The constructor captures the active cell's address
 * and builds the two layout choices with localized labels. StickyProperties must be assigned
 * before the layout is read or changed, because the stored choice is read from it and every change
 * is written back under "OutputOptionsLayout". Layout exposes the builder's own enum, converted
 * through ArrayLayoutConverter to and from the list's worksheet enum.
 */
using FENDALIO.Localization;
using LanbeLio.OfficeFormula.UI.Windows.Controls;
using FENDALIO.UIHelper;
using FENDALIO.Logging;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using LanbeLio.Excel;
using FENDALIO.ExcelWrappers.Utils;

namespace LanbeLio.OfficeFormulas.FormulaBuilder.ViewModels
{
    using ArrayLayout = FENDALIO.ExcelWrappers.Utils.ArrayLayout;

    public class OutputOptionsViewModel : NotificationObject, LanbeLio.OfficeFormulas.Builder.ViewModels.IOutputOptionsViewModel
    {
        private Address _formulaLocation;
        private List<ListBoxItem<string, ArrayLayout>> _outputLayouts;
        private ListBoxItem<String, ArrayLayout> _selectedLayout;
        private OfficeFormula.UI.Windows.Sticky.FormPropertyCollection _formProperties;

        public OutputOptionsViewModel()
        {
            try
            {
                // The active-cell wrapper is disposed after its address is read. If anything here
                // throws, the error is only logged, leaving the location and the layout list null.
                using (var activeCell = Addin.Default.GlobalApplicationWapper_DoNotDispose.GetActiveCell())
                {
                    _formulaLocation = activeCell.Address;
                    _outputLayouts = new List<ListBoxItem<string, ArrayLayout>>()
                    {
                        new ListBoxItem<string, ArrayLayout>(LocalString.Get("Excel_General_ApplyAcrossRow"),ArrayLayout.Across),
                        new ListBoxItem<string, ArrayLayout>(LocalString.Get("Excel_General_ApplyDownColumn"),ArrayLayout.Down)
                    };

                }
            }catch(Exception ex)
            {
                Logger.Default.Error(ex);
            }

        }

        public ICellReference FormulaLocation
        {
            get { return _formulaLocation; }
            set
            {
                if(_formulaLocation != value)
                {
                    // Only Address instances can be stored; another ICellReference type fails the
                    // cast.
                    _formulaLocation = (Address)value;
                    base.RaisePropertyChanged(() => FormulaLocation);
                }
            }
        }

        public List<ListBoxItem<string, ArrayLayout>> OutputLayouts
        {
            get { return _outputLayouts; }
        }

        
        public OfficeFormulas.ArrayLayout Layout
        {
            // This needs a selected item; until StickyProperties has been set there is none.
            get { return LanbeLio.OfficeFormulas.FormulaBuilder.Util.ArrayLayoutConverter.Convert(SelectedOutputLayout.Value); }
            set
            {
                var excelLayout = LanbeLio.OfficeFormulas.FormulaBuilder.Util.ArrayLayoutConverter.Convert(value);
                // Assigning SelectedOutputLayout already stores the value, so the SetProperty call
                // after it writes the same key a second time.
                this.SelectedOutputLayout = OutputLayouts.FirstOrDefault(lbi => lbi.Value == excelLayout);
                _formProperties.SetProperty("OutputOptionsLayout", excelLayout.ToString());
            }
        }

        public ListBoxItem<String, ArrayLayout> SelectedOutputLayout
        {
            get { return _selectedLayout; }
            set
            {
                if (_selectedLayout != value)
                {
                    _selectedLayout = value;
                    // The item must be non-null, since its Value is read. Both properties are
                    // raised because Layout is derived from the selection.
                    StickyProperties.SetProperty("OutputOptionsLayout", value.Value.ToString());
                    base.RaisePropertyChanged(() => SelectedOutputLayout);
                    base.RaisePropertyChanged(() => Layout);
                }
            }
        }

        public OfficeFormula.UI.Windows.Sticky.FormPropertyCollection StickyProperties
        {
            get { return _formProperties; }
            set
            {
                _formProperties = value;

                var selectedLayoutValue = GetArrayLayoutOrDefault();
                // The stored choice is written straight into the field, so no change notification
                // is raised and nothing is written back to the properties.
                _selectedLayout = _outputLayouts.FirstOrDefault(i => i.Value == selectedLayoutValue);
            }
        }

        /// <summary>
        /// Returns the stored layout, or the default if none is stored or it cannot be parsed.
        /// </summary>
        /// <returns></returns>
        private ArrayLayout GetArrayLayoutOrDefault()
        {
            // Across is the default when nothing is stored; an unparseable value also yields
            // the default, because TryParse writes its default on failure.
            ArrayLayout selectedValue = ArrayLayout.Across;
            var selectedLayout = StickyProperties.GetProperty("OutputOptionsLayout");
            if (selectedLayout != null)
                Enum.TryParse<ArrayLayout>(selectedLayout, out selectedValue);

            return selectedValue;
        }
    }
}
