using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using System;
using MITEZA.OfficeUi;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi.Validation;


namespace MITEZA.StylesAndCyclesUi.Styles
{
    /// <summary>
    /// Viewmodel for Cell Size tab to hold all Model objects.
    /// </summary>
    public class CellSizeViewModel : BaseViewModel
    {
        #region Model Objects
        /// <summary>
        /// Model Object for Row Height
        /// </summary>
        public StyleSettingViewModel RowHeight { get; set; }

        /// <summary>
        /// Model Object for Column With
        /// </summary>
        public StyleSettingViewModel ColumnWidth { get; set; }
        #endregion

        private IStylesAndCyclesAdapter _adapter;

        /// <summary>
        /// Constructor of Cell Size Tab Viewmodel
        /// </summary>
        /// <param name="adapter">Adapter object</param>
        /// <param name="formatChangesList">List of FormatChange Object</param>
        public CellSizeViewModel(IStylesAndCyclesAdapter adapter, List<FormatChange> formatChangesList = null)
        {
            // The adapter must be stored before the model objects are built, because each
            // StyleSettingViewModel is given it.
            _adapter = adapter;            
            // Defaults are created first so that a format change list missing an entry still
            // leaves that option with a value of "0".
            InitializeStyleSettingModelObjects();

            if (formatChangesList != null)
            {
                InitializeStyleSettingModelObjectsWithFormatChangesList(formatChangesList);
            }
        }

        /// <summary>
        /// Creates StyleSetting ModelObject for Cell Size Tab
        /// </summary>
        private void InitializeStyleSettingModelObjects()
        {           
            // Both sizes start at "0" and unchecked until a format change or a capture sets them.
            RowHeight = new StyleSettingViewModel("RowHeight", "0", _adapter);
            ColumnWidth = new StyleSettingViewModel("ColumnWidth", "0", _adapter);
        }

        /// <summary>
        /// Populates StyleSetting Viewmodel with values from Format changes provided for Cell Size Tab
        /// </summary>
        public void InitializeStyleSettingModelObjectsWithFormatChangesList(List<FormatChange> formatChangesList)
        {
            if (formatChangesList != null && formatChangesList.Count > 0 )
            {
                // Entries with any other Property are ignored; if a property appears twice, the
                // last entry wins.
                foreach (FormatChange utilChange in formatChangesList)
                {
                    switch (utilChange.Property)
                    {
                        case "RowHeight":
                            // The Value setter also checks the box, so Enabled must be assigned
                            // after it or a disabled change would come out checked.
                            RowHeightValue = utilChange.Value;
                            IsRowHeightChecked = utilChange.Enabled;
                            break;
                        case "ColumnWidth":                            
                            // Same order as for row height: the value first, then Enabled, which
                            // overrides the check set by the value setter.
                            ColumnWidthValue = utilChange.Value;
                            IsColumnWidthChecked = utilChange.Enabled;
                            break;
                    }
                }
            }           
        }

        /// <summary>
        /// Gets or sets Row Height value of the ModelObject
        /// </summary>
        public string RowHeightValue
        {
            get
            {                
                return RowHeight.Value;
            }            
            set
            {
                RowHeight.Value = value;
                //when row height value is set to a row height ristrict focus is set back to Cell Size tab, check box is set to true.
                IsRowHeightChecked = true;
                OnPropertyChanged("RowHeightValue");
            }
        }

        /// <summary>
        /// Gets or sets whether Row Height is checked of the ModelObject
        /// </summary>
        public bool IsRowHeightChecked
        {
            get
            {                
                return RowHeight.IsChecked;
            }
            set
            {
                RowHeight.IsChecked = value;
                OnPropertyChanged("IsRowHeightChecked");
            }
        }

        /// <summary>
        /// Gets or sets Column Width value of the Model Object
        /// </summary>
        public string ColumnWidthValue
        {
            get
            {                
                return ColumnWidth.Value;
            }
            set
            {
                ColumnWidth.Value = value;
                // when column width value is set to a column width ristrict focus is set back to Cell Size tab, check box is set to true.
                IsColumnWidthChecked = true;
                OnPropertyChanged("ColumnWidthValue");
            }
        }

        /// <summary>
        /// Gets or sets whether Column Width is checked of the Model Object.
        /// </summary>
        public bool IsColumnWidthChecked
        {
            get
            {                
                return ColumnWidth.IsChecked;
            }
            set
            {
                ColumnWidth.IsChecked = value;
                OnPropertyChanged("IsColumnWidthChecked");
            }
        }

        /// <summary>
        /// Updates Model Object for Cell Size tab with properites from given formatchanges List
        /// </summary>
        public void CaptureCellProperties(List<FormatChange> formatChangesList)
        {
            if (formatChangesList != null && formatChangesList.Count > 0 )
            {
                foreach (FormatChange utilChange in formatChangesList)
                {
                    switch (utilChange.Property)
                    {
                        case "RowHeight":
                            // Plain string comparison, so "15" and "15.0" count as different and
                            // the check state is replaced.
                            if (utilChange.Value != RowHeightValue)
                            {
                                RowHeightValue = utilChange.Value;
                                IsRowHeightChecked = utilChange.Enabled;
                            }
                            break;
                        case "ColumnWidth":
                            if (utilChange.Value != ColumnWidthValue)
                            {
                                ColumnWidthValue = utilChange.Value;
                                IsColumnWidthChecked = utilChange.Enabled;
                            }
                            break;
                    }
                }
            }
        }
    }
}
