/*
 * A view model for the dialog that creates, duplicates or edits a custom format cycle, which is a
 * name plus an ordered list of styles. Each constructor fixes the mode and calls Initialize, which
 * wraps the model in CycleVM, builds the commands, and subscribes to the styles-changed broadcast
 * and the adapter's cycle-update event. AddedStyles is the editable list; each change to it
 * renumbers its entries and writes them back to CycleVM.Styles, and replacing CycleVM rebuilds the
 * list. The save commands turn validation on, stop when there are errors or no styles, store the
 * model through the adapter and close the host. Dispose removes both subscriptions.
 */
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeToolsManagerEditQuickKeysUi;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.ConfirmationDialog;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using Message = MITEZA.PubSub.Message;
using MITEZA.StylesAndCyclesUi.Cycles.Validators;
using MITEZA.StylesAndCyclesUi.Shared;
using MITEZA.StylesAndCyclesUi.Styles;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;

namespace MITEZA.StylesAndCyclesUi.Cycles
{
    public class CustomCycleEditorViewModel : BaseViewModel, IDisposable
    {
        protected IStylesAndCyclesAdapter _adapter;
        private CustomCycleViewModel _cycleVm;
        private List<StyleViewModel> _availableStyles;
        private ObservableCollection<ExtendedStyleViewModel> _addedStyles;
        public StyleViewModel _newStyleComboValue;
        private bool _isComboMenuOpen;
        private string _lastAddedStyleMessage;
        private bool _validationEnabled;
        /// <summary>
        /// Set only by the constructors. UiTitle, AssignQKButtonText and SaveButtonText choose
        /// their text from it.
        /// </summary>
        private EditModes Mode { get; set; }

        public CustomCycleEditorViewModel() : this(new MockStylesAndCyclesAdapter()) { }

        public CustomCycleEditorViewModel(IStylesAndCyclesAdapter adapter)
        {
            Mode = EditModes.Create;
            Initialize(new CustomFormatCycle(), adapter);
        }

        public CustomCycleEditorViewModel(CustomFormatCycle model, IStylesAndCyclesAdapter adapter)
        {
            Mode = EditModes.Duplicate;
            Initialize(model, adapter);
        }

        public CustomCycleEditorViewModel(string cycleId, IStylesAndCyclesAdapter adapter)
        {
            Mode = EditModes.Edit;
            // Edit mode works on the cycle that the adapter holds under this id.
            CustomFormatCycle model = adapter.CustomCycles[cycleId];
            Initialize(model, adapter);
        }

        private void Initialize(CustomFormatCycle model, IStylesAndCyclesAdapter adapter)
        {
            // This has to be assigned before CycleVM, because the CycleVM setter builds
            // ExtendedStyleViewModels that take _adapter.
            _adapter = adapter;

            CycleVM = new CustomCycleViewModel(model, adapter);
            
            CancelCommand = new RelayCommand<BaseOfficeWPFHost>(Cancel);
            RemoveStyleCommand = new RelayCommand<object>(RemoveStyle);
            CreateNewStyleCommand = new RelayCommand<object>(CreateNewStyle);
            DuplicateStyleCommand = new RelayCommand<object>(DuplicateStyle);
            EditStyleCommand = new RelayCommand<object>(EditStyle);
            SaveCycleCommand = new RelayCommand<BaseOfficeWPFHost>(Save);
            SaveAndNextCommand = new RelayCommand<BaseOfficeWPFHost>(SaveAndNext);
            AssignQKCommand = new RelayCommand<BaseOfficeWPFHost>(AssignQuickKey);

            PubSubManager.SubscribeToBroadcast("CustomStylesAndCycles:CustomStylesChanged", UpdateFromEditStyle);
            // An adapter event keeps this instance reachable and calling back until Dispose
            // removes the handler.
            _adapter.CustomCyclesUpdated += RefreshVM;

            // Validation starts off, so the empty-list error stays hidden until the first save
            // attempt.
            ValidationEnabled = false;
            Validator = new CustomCycleEditorValidator(_adapter);
        }

        /// <summary>
        /// When the adapter reports changed cycles, this reloads the cycle with the current id and
        /// replaces CycleVM, which also rebuilds AddedStyles. If the id is missing or maps to null,
        /// the current state is kept.
        /// </summary>
        private void RefreshVM()
        {
            try
            {
                var cycleId = CycleVM.Model.Id;
                if (_adapter.CustomCycles.TryGetValue(cycleId, out var modifiedCycle) && modifiedCycle != null)
                {
                    CycleVM = new CustomCycleViewModel(modifiedCycle, _adapter);
                }
            }
            catch (Exception)
            {
                // Since this handler can be called at anytime, there is the (remote possibility) the adapter can trigger an exception here.  Don't want to let it bubble up.
            }
        }

        /// <summary>
        /// Entries are numbered from 1, so this is the slot after the last one. For example, with 3
        /// styles it returns 4.
        /// </summary>
        public int StyleSelectorComboIndex
        {
            get
            {
                return AddedStyles.Count + 1;
            }
        }

        public CustomCycleViewModel CycleVM
        {
            get { return _cycleVm; }
            // AssignQKButtonText reads CycleVM.IsUnassigned, so it is raised here too. Assigning
            // AddedStyles last pushes the rebuilt list back into the new CycleVM.
            set
            {
                _cycleVm = value;
                OnPropertyChanged("CycleVM");
                OnPropertyChanged("AssignQKButtonText");
                AddedStyles = ExtractStylesInCycle(_cycleVm);
            }
        }

        public string Name
        {
            get { return CycleVM.Name; }
            set
            {
                CycleVM.Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Runs on every collection change, and once directly with null arguments from the
        /// AddedStyles setter; e is never read. Renumbering keeps Index 1-based and in list order:
        /// removing B from [A=1, B=2, C=3] leaves [A=1, C=2].
        /// </summary>
        private void StylesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("IsAddStyleComboBoxVisible");
            OnPropertyChanged("StyleSelectorComboIndex");
            for (var index = 0; index < AddedStyles.Count; index++)
            {
                AddedStyles[index].Index = index + 1;
            }
            // The list order becomes the cycle's style order.
            CycleVM.Styles = AddedStyles.Select(stylePair => stylePair.StyleVM).ToList();
            OnPropertyChanged("ShowStylesCountValidationError");
        }

        public ICommand CancelCommand { get; private set; }

        private void Cancel(BaseOfficeWPFHost wpfView)
        {
            // Closes with No and does not call SetCycle.
            wpfView.Close(DialogResult.No);
        }

        public ICommand SaveCycleCommand { get; private set; }

        private void Save(BaseOfficeWPFHost wpfView)
        {
            // ValidationEnabled raises only its own change, so the count error is raised by hand
            // to update its display.
            ValidationEnabled = true;
            OnPropertyChanged("ShowStylesCountValidationError");
            if (HasErrors || ShowStylesCountValidationError)
                return;

            _adapter.SetCycle(CycleVM.Model);
            wpfView.Close(DialogResult.OK);
        }

        public ICommand SaveAndNextCommand { get; private set; }

        private void SaveAndNext(BaseOfficeWPFHost wpfView)
        {
            ValidationEnabled = true;
            OnPropertyChanged("ShowStylesCountValidationError");
            if (HasErrors || ShowStylesCountValidationError)
                return; 

            // The cycle is stored before the quick-key dialog opens, so it stays saved whatever
            // that dialog returns.
            _adapter.SetCycle(CycleVM.Model);
    
            // OK from the quick-key dialog closes this editor with Yes. Cancel keeps the editor
            // open. Any other result closes it with OK.
            switch (CreateQuickKey(wpfView))
            {
                case DialogResult.OK:
                    wpfView.Close(DialogResult.Yes);
                    break;
                case DialogResult.Cancel:
                    break;
                default:
                    wpfView.Close(DialogResult.OK);
                    break;
            }
        }

        /// <summary>
        /// The parent host's style is switched while the quick-key dialog is up, and the finally
        /// block switches it back even if the dialog throws. The dialog's result is returned to
        /// SaveAndNext.
        /// </summary>
        private DialogResult CreateQuickKey(Visual owner)
        {
            var parentView = UIHelper.GetParentHostForm(owner);
            var editQuickKeyView = new EditQuickKeyView(this.CycleVM, _adapter.GetCachedOTMAdapter());
            editQuickKeyView.FormStyle = FormBorderStyle.None;

            try
            {
                UIHelper.SetParentStyle(parentView, false);
                return editQuickKeyView.ShowOfficeDialog(parentView);
            }
            finally
            {
                // Bring the parent form back into view
                UIHelper.SetParentStyle(parentView, true);
            }
        }

        public ICommand AssignQKCommand { get; private set; }

        /// <summary>
        /// Same steps as CreateQuickKey, but the result is not used; the editor stays open
        /// afterwards.
        /// </summary>
        private void AssignQuickKey(Visual owner)
        {
            var parentView = UIHelper.GetParentHostForm(owner);
            var editQuickKeyView = new EditQuickKeyView(this.CycleVM, _adapter.GetCachedOTMAdapter());
            editQuickKeyView.FormStyle = FormBorderStyle.None;

            try
            {
                UIHelper.SetParentStyle(parentView, false);
                editQuickKeyView.ShowOfficeDialog(parentView);
            }
            finally
            {
                // Bring the parent form back into view
                UIHelper.SetParentStyle(parentView, true);
            }
        }

        public ICommand CreateNewStyleCommand { get; private set; }
        /// <summary>
        /// Opens a blank style editor. Nothing is added to this cycle here, and the lists change
        /// only when UpdateFromEditStyle runs on the styles-changed broadcast.
        /// </summary>
        private void CreateNewStyle(object parameter)
        {
            var view = parameter as System.Windows.Controls.UserControl;
            var parentView = UIHelper.GetParentHostForm(view);
            var styleEditor = new StyleEditor(_adapter, ResourceStrings.CustomStyles_StyleEditor_CreateNewCycle_Caption);

            styleEditor.FormStyle = FormBorderStyle.FixedSingle;
            styleEditor.Minimize = false;
            styleEditor.Maximize = false;

            UIHelper.SetParentStyle(parentView, false);
            styleEditor.ShowOfficeForm(parentView);
            UIHelper.SetParentStyle(parentView, true);
        }

        public ICommand DuplicateStyleCommand { get; private set; }
        private void DuplicateStyle(object parameter)
        {
            // The command parameter is an object array of [visual, ExtendedStyleViewModel].
            // RemoveStyle and EditStyle use the same shape.
            var paramList = parameter as object[];
            var visual = paramList[0] as Visual;
            var styleVM = paramList[1] as ExtendedStyleViewModel;
            // Index is 1-based, so index - 1 is the list slot. For example, duplicating the entry
            // with Index 2 targets AddedStyles[1].
            int index = styleVM.Index;

            var cloneModel = StylesAndCyclesExtender.Duplicate(styleVM.StyleVM.Model);
            cloneModel.Name = _adapter.GetNameForDuplicateStyle(cloneModel.Name);
            var styleModel = new StyleViewModel(cloneModel, _adapter);

            var parentView = UIHelper.GetParentHostForm(visual);
            var styleEditor = new StyleEditor(_adapter, styleModel, EditModes.Duplicate, ResourceStrings.CustomStyles_StyleEditor_DuplicateStyle_Caption);

            styleEditor.FormStyle = FormBorderStyle.FixedSingle;
            styleEditor.Minimize = false;
            styleEditor.Maximize = false;

            try
            {
                UIHelper.SetParentStyle(parentView, false);
                // The handler is attached before the form is shown, so its closing is always
                // observed.
                styleEditor.WindowClosing += InsertStyle(cloneModel.Id, index - 1);
                styleEditor.ShowOfficeForm(null);
            }
            finally
            {
                UIHelper.SetParentStyle(parentView, true);
            }
        }

        /// <summary>
        /// Returns a closing handler that captures the copy's id and a list position. On close, if
        /// a custom style with that id exists, it replaces the entry at that position; this is a
        /// Replace change, so StylesChanged runs. If no style has that id, the list is left as it
        /// was.
        /// </summary>
        private BaseOfficeWPFHost.FormClosingDelegate InsertStyle(string styleId, int index)
        {
            return delegate (object sender, FormClosingEventArgs e)
            {
                var editedStyle = _adapter.CustomStyles.FirstOrDefault(style => style.Id == styleId);

                if (editedStyle != null)
                {
                    AddedStyles[index] = new ExtendedStyleViewModel(editedStyle, _adapter);
                    LastAddedStyleName = editedStyle.Name;
                }
            };
        }

        public ICommand RemoveStyleCommand { get; private set; }
        private void RemoveStyle(object parameter)
        {
            var paramList = parameter as object[];
            var view = paramList[0] as Visual;
            // Removal happens only on Yes; the CollectionChanged handler then renumbers the list
            // and updates CycleVM.Styles.
            var styleVm = paramList[1] as ExtendedStyleViewModel;
            var translatedParent = UIHelper.GetParentHostForm(view);

            ConfirmationDialogViewWithTitle dialog = new ConfirmationDialogViewWithTitle("");
            dialog.DataContext = new ConfirmationDialogWithTitleViewModel(ResourceStrings.CustomCycleEditor_RemoveStyle, 
                string.Format(ResourceStrings.CustomCycleEditor_RemoveStyleConfirmation, styleVm.StyleVM.Name));

            UIHelper.SetParentStyle(translatedParent, false);
            if (dialog.ShowOfficeDialog(translatedParent) == DialogResult.Yes)
            {
                AddedStyles.Remove(styleVm);
            }
            UIHelper.SetParentStyle(translatedParent, true);
        }

        public ICommand EditStyleCommand { get; private set; }
        private void EditStyle(object parameter)
        {
            var paramList = parameter as object[];
            var view = paramList[0] as Visual;
            // The editor gets a JSON clone of the model, so the entry in AddedStyles is not
            // changed by this method. The list is rebuilt only when UpdateFromEditStyle runs.
            var styleVm = new StyleViewModel(JsonUtilities.JsonClone((paramList[1] as ExtendedStyleViewModel).StyleVM.Model), _adapter);
            var parentView = UIHelper.GetParentHostForm(view);
            var styleEditor = new StyleEditor(_adapter, styleVm, EditModes.Edit, ResourceStrings.CustomStyles_StyleEditor_EditStyle_Caption);

            styleEditor.FormStyle = FormBorderStyle.FixedSingle;
            styleEditor.Minimize = false;
            styleEditor.Maximize = false;

            UIHelper.SetParentStyle(parentView, false);
            styleEditor.ShowOfficeForm(parentView);
            UIHelper.SetParentStyle(parentView, true);
        }

        /// <summary>
        /// Built lazily from the adapter's Excel cell styles. A null or empty cache is rebuilt on
        /// every read, so an empty result is queried again each time. UpdateFromEditStyle clears
        /// the cache to force a rebuild.
        /// </summary>
        public List<StyleViewModel> AvailableStyles
        {
            get
            {
                if (_availableStyles == null || _availableStyles.Count == 0)
                {
                    _availableStyles = _adapter.ExcelCellStyles.Select(style => new StyleViewModel(style, _adapter)).ToList();
                }

                return _availableStyles;
            }
        }

        public ObservableCollection<ExtendedStyleViewModel> AddedStyles
        {
            get
            {
                return _addedStyles;
            }
            // The value must not be null, because StylesChanged and the hookup both read it. The
            // old collection is unhooked first so it stops driving StylesChanged. The direct call
            // then brings numbering and CycleVM.Styles in line with the new contents before
            // changes are tracked.
            set
            {
                if (_addedStyles != null)
                {
                    _addedStyles.CollectionChanged -= StylesChanged;
                }
                _addedStyles = value;
                OnPropertyChanged("AddedStyles");
                StylesChanged(this, null);
                AddedStyles.CollectionChanged += StylesChanged;
            }
        }

        public int NewlySelectedIndex
        {
            get
            {
                // A WPF selector treats -1 as no selection. ComitStylesCombo raises this after
                // each commit, which tells a bound combo to clear its selection.
                return -1;
            }
        }

        public StyleViewModel NewStyleComboValue
        {
            get { return _newStyleComboValue; }
            set { _newStyleComboValue = value; OnPropertyChanged("NewStyleComboValue"); }
        }

        public bool IsNewStyleComboMenuOpen
        {
            // Only a setter exists. Closing the drop-down while a value is selected commits that
            // value.
            set
            {
                _isComboMenuOpen = value;
                if (!_isComboMenuOpen && NewStyleComboValue != null)
                    ComitStylesCombo();

                OnPropertyChanged("IsNewStyleComboMenuOpen");
            }
        }

        public void ComitStylesCombo()
        {
            // The Add fires StylesChanged, which gives the new entry Index = Count. The limit of 8
            // is kept only by hiding the combo through IsAddStyleComboBoxVisible.
            AddedStyles.Add(new ExtendedStyleViewModel(NewStyleComboValue, _adapter));
            LastAddedStyleName = NewStyleComboValue.Name;
            OnPropertyChanged("NewlySelectedIndex");
        }

        public string LastAddedStyleName
        {
            get
            {
                return _lastAddedStyleMessage;
            }
            // DisplayNewStyleAddedPrompt is computed from this value, so both are raised.
            set
            {
                _lastAddedStyleMessage = value;
                OnPropertyChanged("LastAddedStyleName");
                OnPropertyChanged("DisplayNewStyleAddedPrompt");
            }
        }

        public bool ShowStylesCountValidationError
        {
            // True only after a save attempt, and only while the list is empty.
            get
            {
                return ValidationEnabled && AddedStyles.Count == 0;
            }
        }

        public bool IsAddStyleComboBoxVisible
        {
            get
            {
                //This checks the number of styles already added; it's max 8
                return AddedStyles.Count < 8;
            }
        }

        public bool DisplayNewStyleAddedPrompt
        {
            get
            {
                return !string.IsNullOrEmpty(LastAddedStyleName);
            }
        }

        public bool ValidationEnabled
        {
            get
            {
                return _validationEnabled;
            }
            set
            {
                // Raises only when the value actually changes.
                if (_validationEnabled != value)
                {
                    _validationEnabled = value;
                    OnPropertyChanged("ValidationEnabled");
                }
            }
        }

        public string UiTitle
        {
            get
            {
                switch (Mode)
                {
                    case EditModes.Create:
                        return ResourceStrings.CustomCycleEditor_CreateCycleUITitle;	
                    case EditModes.Edit:
                        return ResourceStrings.CustomCycleEditor_EditCycleUITitle;		
                    case EditModes.Duplicate:
                        return ResourceStrings.CustomCycleEditor_DuplicateCycleUITitle;
                    default:
                        return string.Empty;
                }
            }
        }

        public string AssignQKButtonText
        {
            get
            {
                // Outside edit mode the text is empty. In edit mode the text depends on whether
                // the cycle already has a quick key.
                switch (Mode)
                {
                    case EditModes.Edit:
                        return CycleVM.IsUnassigned ? ResourceStrings.CustomCycleEditor_AssignBindingButtonText : ResourceStrings.CustomCycleEditor_ReassignBindingButtonText;
                    default:
                        return string.Empty;
                }
            }
        }

        public string SaveButtonText
        {
           get
            {
                // Create and duplicate show Next, because their save path goes on to the quick-key
                // step; edit shows Save.
                return Mode != EditModes.Edit ? ResourceStrings.CustomCycleEditor_Next : ResourceStrings.CustomCycleEditor_Save;
            }
        }

        private void UpdateFromEditStyle(object sender, Message e)
        {
            // Clearing the cache and raising the change makes the next read query the adapter
            // again.
            _availableStyles = null;
            OnPropertyChanged("AvailableStyles");
            AddedStyles = ExtractStylesInCycle(CycleVM);
        }

        /// <summary>
        /// Reloads the given cycle's styles, then reads them through the CycleVM property. This is
        /// correct only when _cycleVm is already that object: the CycleVM setter assigns it first,
        /// and UpdateFromEditStyle passes CycleVM itself. A null cycle yields an empty collection.
        /// </summary>
        private ObservableCollection<ExtendedStyleViewModel> ExtractStylesInCycle(CustomCycleViewModel cycleVM)
        {
            var addedStyles = new ObservableCollection<ExtendedStyleViewModel>();
            if (cycleVM != null)
            {
                cycleVM.ReloadStyles();
                addedStyles = new ObservableCollection<ExtendedStyleViewModel>(CycleVM.Styles.Select(style => new ExtendedStyleViewModel(style, _adapter)));
            }
            
            return addedStyles;
        }

        public void Dispose()
        {
            // Unhook from events
            PubSubManager.UnsubscribeFromBroadcast("CustomStylesAndCycles:CustomStylesChanged", UpdateFromEditStyle);
            // The adapter event is removed only when an adapter is set.
            if (_adapter != null)
                _adapter.CustomCyclesUpdated -= RefreshVM;
        }
    }
}
