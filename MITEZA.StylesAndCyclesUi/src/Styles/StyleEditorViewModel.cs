using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Utilities;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.StylesAndCyclesUi.Shared;
using MITEZA.StylesAndCyclesUi.Styles.Validators;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System;
using System.Windows.Forms;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.Localization;

namespace MITEZA.StylesAndCyclesUi.Styles
{
    /// <summary>
    /// View model behind the style editor dialog, used for creating, editing and duplicating a
    /// style. Every tab view model must exist before CreateStyleModelCollection runs, because that
    /// method reads their setting objects.
    /// </summary>
    public class StyleEditorViewModel : BaseViewModel
    {
        private StyleEditorValidator styleEditorValidator;
        private EditModes _mode;
        private StyleViewModel _styleViewModel;
        private bool _validationEnabled;
        private bool _HasError;
        private string _errorMessage;
        private bool _isAnyPropertyInTabCustomized;
        public FontViewModel FontViewModel { get; set; }

        public NumberViewModel NumberViewModel { get; set; }

        public BorderViewModel BorderViewModel { get; set; }

        public AlignmentViewModel AlignmentViewModel { get; set; }

        public CellSizeViewModel CellSizeViewModel { get; set; }

        public StylePreviewViewModel StylePreviewViewModel { get; set; }
        private IStylesAndCyclesAdapter _adapter { get; set; }

        //Constructor for StyleEditor XAML Design Mode
        public StyleEditorViewModel() : this(new MockStylesAndCyclesAdapter()) { }

        public List<StyleSettingViewModel> _baseStyleModels = new List<StyleSettingViewModel>();

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="adapter">Adapter helps to communicate with native libraries</param>
        /// <param name="style">StyleViewModel helps refer to style name properties and setting properties</param>        
        public StyleEditorViewModel(IStylesAndCyclesAdapter adapter, StyleViewModel style, EditModes mode)
        {
            _adapter = adapter;
            // Create builds empty tabs, while Edit and Duplicate both seed the tabs from
            // style.Model, so style must be non-null in those modes.
            _mode = mode; //specifies if the style editor is in create or edit mode. Changes certain behaviors
            StyleViewModel = style; //gets the style object (the styleName and the corresponding properties)
            HasError = false;

            // This must run before any CategorizeformatChangeList call, because the category lists
            // it fills are what the tabs are split by.
            StylesType.AddStylenamesToCorrespondingList(); //Makes a list of all available properties, in the corresponding properties by tabs.
            styleEditorValidator = new StyleEditorValidator(adapter); //validator to verify the things in this file

            // The preview is bound to the same StyleViewModel instance, so the setting changes
            // later pushed through StyleCustomized show up in it.
            StylePreviewViewModel = new StylePreviewViewModel(adapter, StyleViewModel);            

            // Validator is assigned only after StyleViewModel is set, because StyleEditorValidator
            // reads StyleViewModel.Name when StyleName is validated.
            Validator = styleEditorValidator; //Base class property. Declared in "BaseViewModel".

            //Commands
            CancelCommand = new RelayCommand<BaseOfficeWPFHost>(Cancel);
            SaveStylesCommand = new RelayCommand<BaseOfficeWPFHost>(SaveStyle);
            CaptureCellPropertiesCommand = new RelayCommand<object>(CaptureCellProperties);

            if (mode == EditModes.Create)
            {
                InitializetabViewModels();
            }
            else
            {
                // Edit and Duplicate take this branch, so style.Model.FormatChanges.FormatChanges
                // must not be null.
                InitializetabViewModelsWithEditMode(style.Model);                
            }
            // This must come after the tab view models are built, since it collects their setting
            // objects and subscribes to setting changes.
            CreateStyleModelCollection();
        }

        public StyleEditorViewModel(IStylesAndCyclesAdapter adapter) : this(adapter, new StyleViewModel(adapter), EditModes.Create)
        {
        }

        #region Public properties/ ICommand properties

        //Command for cancel button
        public ICommand CancelCommand { get; private set; }

        //Command for save button
        public ICommand SaveStylesCommand { get; private set; }

        //Command for capturing the selected cell's properties
        public ICommand CaptureCellPropertiesCommand { get; private set; }
        
        //Style Editor Caption, depending on the edit mode.
        public string StyleEditorCaption
        {
            // Create mode uses the CreateNewCycle caption resource. An unknown mode gives an empty
            // caption.
            get
            {
                switch (_mode)
                {
                    case EditModes.Create:
                        return ResourceStrings.CustomStyles_StyleEditor_CreateNewCycle_Caption;

                    case EditModes.Edit:
                        return ResourceStrings.CustomStyles_StyleEditor_EditStyle_Caption;

                    case EditModes.Duplicate:
                        return ResourceStrings.CustomStyles_StyleEditor_DuplicateStyle_Caption;

                    default:
                        return string.Empty;
                }
            }
        }

        //List of currently styles used (definitions for properties in the corresponding tabs)
        public StyleViewModel StyleViewModel
        {
            get { return _styleViewModel; }
            set
            {
                _styleViewModel = value;
                OnPropertyChanged("StyleViewModel");
            }
        }

        //DEFAULT to false, set to TRUE when SAVE is hit. Enables validation across tabs
        public bool ValidationEnabled
        {
            get
            {
                return this._validationEnabled;
            }
            set
            {
                // PropertyChanged is raised only on a real change, so setting the same value again
                // does not re-trigger bound validation.
                if (!(this._validationEnabled == value))
                {
                    this._validationEnabled = value;
                    OnPropertyChanged("ValidationEnabled");
                }
            }
        }

        //Used as a flag to check if the current style has errors. (has errors, do not update the toast notification and keep the style editor AND vice versa)
        public bool HasError
        {
            get
            {
                return this._HasError;
            }
            set
            {
                if (!(this._HasError == value))
                {
                    this._HasError = value;
                    this.OnPropertyChanged("HasError");
                }
            }
        }

        //Returns the STYLENAME that is currently being Added/edited. 
        public string StyleName
        {
            // This reads through to StyleViewModel, so the StyleViewModel must not be null before
            // StyleName is bound.
            get { return StyleViewModel.Name; }
            set
            {
                StyleViewModel.Name = value;
                OnPropertyChanged("StyleName");
            }
        }

        //Stores any error messages from all tabs. Exists as a global error notifier.
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set
            {
                if (_errorMessage != value)
                {
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }
     
        //Checks if any property in any tab is customized, clears errors if true but shows error if false.
        public bool IsAnyPropertyInTabCustomized             
        {
            // Setting this to false always raises an error and sets ErrorMessage. Setting it to
            // true clears HasError but leaves ErrorMessage as it was.
            get
            {
                return _isAnyPropertyInTabCustomized;
            }
            set
            {
                // There is no equality check here, so every assignment raises PropertyChanged and
                // rewrites HasError.
                _isAnyPropertyInTabCustomized = value;
                if (_isAnyPropertyInTabCustomized)
                {
                    HasError = false;
                }
                else
                {
                    HasError = true;
                    ErrorMessage = ResourceStrings.CustomStyles_StyleEditor_CustomizeTab_ValidationMessage;
                }
                OnPropertyChanged("IsAnyPropertyInTabCustomized");
            }
        }
        #endregion

        #region Private methods

        //Independently intializes the tab viewmodels, for an "Add" case. 
        //Sends NULL for the second parameter (formatchanges). The VM's will detect a null value and create the list themselves.
        private void InitializetabViewModels()
        {            
            FontViewModel = new FontViewModel(_adapter, null);
            AlignmentViewModel = new AlignmentViewModel(_adapter, null);
            CellSizeViewModel = new CellSizeViewModel(_adapter, null);
            NumberViewModel = new NumberViewModel(_adapter, null);
            BorderViewModel = new BorderViewModel(_adapter, null);
        }


        //Assigns VM instances to work with the API (Sends the list of formatchanges to VM, appropriately categorised)
        private void InitializetabViewModelsWithEditMode(FormatCycleStep formatCycleStep)
        {
            // Each tab receives only the format changes whose Property appears in its category
            // list. A null argument tells the tab to build its own default list.
            FontViewModel = new FontViewModel(_adapter, CategorizeformatChangeList(formatCycleStep.FormatChanges.FormatChanges, StylesType.FontStyleList));
            AlignmentViewModel = new AlignmentViewModel(_adapter, CategorizeformatChangeList(formatCycleStep.FormatChanges.FormatChanges, StylesType.AlignmentStyleList));
            CellSizeViewModel = new CellSizeViewModel(_adapter, CategorizeformatChangeList(formatCycleStep.FormatChanges.FormatChanges, StylesType.CellSizeStyleList));
            NumberViewModel = new NumberViewModel(_adapter, CategorizeformatChangeList(formatCycleStep.FormatChanges.FormatChanges, StylesType.NumberStyleList));
            BorderViewModel = new BorderViewModel(_adapter, CategorizeformatChangeList(formatCycleStep.FormatChanges.FormatChanges, StylesType.BorderStyleList));

            // The setter only ever sets this to true here, so a style with no enabled change keeps
            // the default false, which is the field's initial value, and no error is raised at
            // load time.
            foreach (FormatChange formatChange in formatCycleStep.FormatChanges.FormatChanges)
            {
                if (formatChange.Enabled == true)
                {
                    IsAnyPropertyInTabCustomized = true;
                }
            }
        }

        //Divides the list "FormatChanges" into sub lists.
        //The Api sends a list called FormatChanges. It has a list of props with "enabled/disabled" flags etc. Not stylenames. 
        //Categorises the list into sub lists and supplies these specfic sub lists to ViewModels.
        //The ViewModels deal with complete style names, which helps model-tab bindings and prevent renames in case of errors or additional requirements
        //Example operation of the below list filter. "Font-style-list/ Font-name-list";
        //The ViewModel initializes a list UnClassified(from the API), Consider "Font-style-list" as a list containing sulbital(bold, italic);
        //The corresponding filter picks 'sulbital (bold, italic)' and places it in the finalfilteredlist, supplies this to fontviewmodel etc.
        private List<FormatChange> CategorizeformatChangeList(List<FormatChange> unCategorizedFormatChangeList, List<string> stylesType)
        {
            List<FormatChange> finalFilteredList = new List<FormatChange>();
            // This returns null instead of an empty list when nothing matches. For example, a
            // style with only border changes passes null to the font tab, which then builds its
            // defaults.
            finalFilteredList = unCategorizedFormatChangeList.FindAll(x => stylesType.Contains(x.Property));
            if (finalFilteredList.Count > 0) {
                return finalFilteredList;
            }
            return null;
        }

        //Closes the style editor window
        private void Cancel(BaseOfficeWPFHost wpfView)
        {
           wpfView.Close(DialogResult.Cancel);
        }
        
        //Handles the logic for the "Save" button
        private void SaveStyle(BaseOfficeWPFHost wpfView)
        {
            // Check if even one property is selected across tabs
            // Enable validation across tabs to check if properties have correct values
            // If there are no errors, send the enabled properties to the API, show a toast notification and close the window
                        
            CheckIfAnyTabPropertyIsCustomized();
            // Validation is switched on only at save time, so errors do not show while the user is
            // still filling in the tabs.
            EnableValidationAcrossTabs();

            //Checks if there are errors
            if (!HasErrorInCreateStyle())
            {
                try
                {
                    //Line below sends a PART of the model. Only contains a list of FormatChange. 
                    //The code here also filters only enabled properties and sends them over. 
                    FormatChangesList formatChangesList = new FormatChangesList();
                    // Only enabled settings are sent. For example, if 3 of the 32 settings are
                    // enabled, the saved style holds 3 FormatChange entries.
                    formatChangesList.FormatChanges = _baseStyleModels
                        .Where(setting => setting.Enabled == true)
                        .Select(ssvm => ssvm.Model).ToList();
                    
                    
                    //Assigns parsed list of formatchanges to the "FormatChanges" of the model.
                    _styleViewModel.Model.FormatChanges = formatChangesList;

                    //send to API
                    _adapter.SetStyle(_styleViewModel.Model);

                    ToastNotificationManager.Instance.Show(ResourceStrings.CustomStyles_StyleEditor_CustomizeTab_SaveSuccessNotification,
                        FENDALIO.Interfaces.ToastNotificationType.Success);
                    // The window closes only after SetStyle returns. If SetStyle throws, the
                    // editor stays open and an error toast is shown.
                    wpfView.Close(DialogResult.OK);
                }
                catch (Exception e)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.CustomStyles_StyleEditor_CustomizeTab_SaveNotSuccessSuccessNotification,
                        FENDALIO.Interfaces.ToastNotificationType.Error);
                    FENDALIO.Logging.Logger.Default.Error(e);
                }

            }
            //If there are Errors, 
            else
            {
                // Validation errors show the same failure toast as a save exception, and the
                // window stays open.
                ToastNotificationManager.Instance.Show(ResourceStrings.CustomStyles_StyleEditor_CustomizeTab_SaveNotSuccessSuccessNotification,
                        FENDALIO.Interfaces.ToastNotificationType.Error);                
                return;
            }
        } 

        //After capturing the cell properties from capture details,
        //takes the corresponding format changes and initializes each viewmodel with the captured properties. 
        private void CaptureCellProperties(object notInUse)
        {            
            var capturedDetails = _adapter.CaptureCellPropertyAutomationAction();

            // An empty or null capture result changes nothing.
            if (capturedDetails != string.Empty && capturedDetails != null)
            {
                List<FormatChange> capturedFormatChanges = JsonUtilities.ParseJson<List<FormatChange>>(capturedDetails);

                FontViewModel.CaptureCellProperties(CategorizeformatChangeList(capturedFormatChanges, StylesType.FontStyleList));
                AlignmentViewModel.CaptureCellProperties(CategorizeformatChangeList(capturedFormatChanges, StylesType.AlignmentStyleList));
                // The border and number tabs use a different entry point from the other tabs. Each
                // of them may receive null when the captured data has no changes in its category.
                BorderViewModel.InitializeStyleSettingModelObjectsWithFormatChangesList(CategorizeformatChangeList(capturedFormatChanges, StylesType.BorderStyleList));
                CellSizeViewModel.CaptureCellProperties(CategorizeformatChangeList(capturedFormatChanges, StylesType.CellSizeStyleList));
                NumberViewModel.InitializeStyleSettingModelObjectsWithFormatChangesList(CategorizeformatChangeList(capturedFormatChanges, StylesType.NumberStyleList));
            }
        }

        //Creates a list of settingVM's with all possible properties
        //Allows easy propagation of ViewModels properties into _styleViewModel. Given certain conditions check.
        private void CreateStyleModelCollection()
        {
            // The order of this list is the order in which enabled changes are sent on save. Every
            // tab setting must be added here, or it is never saved and never counts as customized.
            _baseStyleModels = new List<StyleSettingViewModel>();
            
            //Font
            _baseStyleModels.Add(FontViewModel.FontColor);
            _baseStyleModels.Add(FontViewModel.Font);
            _baseStyleModels.Add(FontViewModel.FillColor);
            _baseStyleModels.Add(FontViewModel.FontStyle);
            _baseStyleModels.Add(FontViewModel.Size);
            _baseStyleModels.Add(FontViewModel.Strikethrough);
            _baseStyleModels.Add(FontViewModel.Subscript);
            _baseStyleModels.Add(FontViewModel.Superscript);
            _baseStyleModels.Add(FontViewModel.Underline);
            
            //Number
            _baseStyleModels.Add(NumberViewModel.NumberFormat);
            
            //Cell Size
            _baseStyleModels.Add(CellSizeViewModel.ColumnWidth);
            _baseStyleModels.Add(CellSizeViewModel.RowHeight);
            
            //Alignment
            _baseStyleModels.Add(AlignmentViewModel.HorizontalAlignment);
            _baseStyleModels.Add(AlignmentViewModel.Indent);
            _baseStyleModels.Add(AlignmentViewModel.IndentLevel);
            _baseStyleModels.Add(AlignmentViewModel.MergeCells);
            _baseStyleModels.Add(AlignmentViewModel.Orientation);
            _baseStyleModels.Add(AlignmentViewModel.ShrinkToFit);
            _baseStyleModels.Add(AlignmentViewModel.ReadingOrder);
            _baseStyleModels.Add(AlignmentViewModel.VerticalAlignment);
            _baseStyleModels.Add(AlignmentViewModel.WrapText);

            //Border
            _baseStyleModels.Add(BorderViewModel.BorderBottomColor);
            _baseStyleModels.Add(BorderViewModel.BorderLeftColor);
            _baseStyleModels.Add(BorderViewModel.BorderRightColor);
            _baseStyleModels.Add(BorderViewModel.BorderTopColor);
            _baseStyleModels.Add(BorderViewModel.BottomWeight);
            _baseStyleModels.Add(BorderViewModel.LeftWeight);
            _baseStyleModels.Add(BorderViewModel.RightWeight);
            _baseStyleModels.Add(BorderViewModel.TopWeight);
            _baseStyleModels.Add(BorderViewModel.BottomLineStyle);
            _baseStyleModels.Add(BorderViewModel.LeftLineStyle);
            _baseStyleModels.Add(BorderViewModel.RightLineStyle);
            _baseStyleModels.Add(BorderViewModel.TopLineStyle);

            
            //Assigns the list of settings with only enabled properties (from an earlier list of all possible properties) to the _styleViewModel.Settings (format change list)
            StyleViewModel.Settings = _baseStyleModels.Where(s => s.Enabled == true)
                .ToDictionary(settingVM => settingVM.Property);
            //Assigns disabled properties 
            StyleViewModel.DisabledSettings = _baseStyleModels.Where(s => s.Enabled == false)
            .ToDictionary(settingVM => settingVM.Property);
            //Updates the editor whenever a setting changes
            StyleViewModel.OnSettingChanged += new StyleViewModel.settingChangedDelegate(StyleCustomized);
        }
        private void StyleCustomized(StyleSettingViewModel setting)
        {            
            // Turning off the last enabled setting raises the "customize a property" error
            // straight away.
            CheckIfAnyTabPropertyIsCustomized();

            StylePreviewViewModel.ApplyFontOptionsToPreview(setting);
            StylePreviewViewModel.ApplyBorderOptionsToPreview(setting);
        }

        private void CheckIfAnyTabPropertyIsCustomized()
        {
            if (_baseStyleModels.FindAll(x => x.Enabled == true).Count > 0)
            {
                IsAnyPropertyInTabCustomized = true;
            }
            else { IsAnyPropertyInTabCustomized = false; return; }
        }

        /// <summary>
        /// enable Validation to ALL By setting each tab's validationEnabled to true.
        /// </summary>
        private void EnableValidationAcrossTabs()
        {
            ValidationEnabled = true;
            FontViewModel.ValidationEnabled = true;
            AlignmentViewModel.ValidationEnabled = true;
            // Only the Font, Alignment and Number tabs take part in validation.
            NumberViewModel.ValidationEnabled = true;
        }
        /// <summary>
        /// Decides if the "SAVE" button can be hit. In this context it hits SAVE, 
        ///checks if there are validations errors and acts accordingly.
        /// </summary>
        /// <returns>
        /// returns false if all validators pass the validation else returns true
        /// </returns>
        private bool HasErrorInCreateStyle()
        {
            // Alignment errors do not block saving here.
            if (!HasErrors && !HasError && !FontViewModel.HasErrors && !NumberViewModel.HasErrors)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
