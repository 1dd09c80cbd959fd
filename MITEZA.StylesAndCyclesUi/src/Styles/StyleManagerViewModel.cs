/*
 * Backs the style manager list by building one ExtendedStyleViewModel per adapter cell style. A
 * separate search list holds those whose names contain the search text, ignoring case. Both lists
 * are reordered by name or type whenever a sort toggle is set, and one sort column is visible at a
 * time. Commands find the host form from the view passed in, then open a confirmation or editor
 * window to delete, edit or duplicate a style through the adapter. A broadcast about changed
 * custom styles rebuilds the list and reapplies the current search, and Dispose drops that
 * subscription.
 */
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi;
using MITEZA.OfficeToolsManagerBaseUi.Designer;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using MITEZA.OfficeWrappers;
using MITEZA.PubSub;
using MITEZA.StylesAndCyclesUi.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using ConfirmationDialog = MITEZA.OfficeUi.ConfirmationDialog;

namespace MITEZA.StylesAndCyclesUi.Styles
{
    public class StyleManagerViewModel : BaseViewModel, IDisposable
    {
        #region Members

        private ExtendedStyleViewModel _selectedStyle;
        private string _styleSearchText;
        private bool _isSearchListVisible;
        /// <summary>
        /// Sort directions: true means ascending and false descending, for name and type
        /// respectively.
        /// </summary>
        private bool _styleNameSortChecked;
        private bool _typeSortChecked;
        /// <summary>
        /// Which sort column is active; the sort commands set one of these true and the other
        /// false.
        /// </summary>
        private bool _typeSortingVisible;
        private bool _styleNameSortingVisible;

        #endregion
        /// <summary>
        /// Source of the cell styles and custom cycles, and the target of deletes; it is also
        /// handed to every editor window opened here.
        /// </summary>
        public IStylesAndCyclesAdapter _adapter { get; set; }

        #region ctor

        /// <summary>
        /// Runs over a MockStylesAndCyclesAdapter instead of a supplied adapter.
        /// </summary>
        public StyleManagerViewModel() : this(new MockStylesAndCyclesAdapter())
        {
        }

        public StyleManagerViewModel(IStylesAndCyclesAdapter adapter)
        {
            this._adapter = adapter;
            this.CancelCommand = new RelayCommand<BaseOfficeWPFHost>(Cancel);
            this.RemoveStyleCommand = new RelayCommand<object>(RemoveStyle);
            this.EditStyleCommand = new RelayCommand<object>(EditStyle);
            this.DuplicateStyleCommand = new RelayCommand<object>(DuplicateStyle);
            this.ClearSearchTextCommand = new RelayCommand<object>(ClearSearchText);
            this.StyleNameSortingCommand = new RelayCommand<object>(SortByStyleName);
            this.TypeSortingCommand = new RelayCommand<object>(SortByType);
            // Both sort-visible flags are still false here, so the list keeps adapter order until
            // TypeSortChecked is set true two lines below, which sorts it by type ascending.
            this.InitializeCollection();
            this.TypeSortingVisible = true;
            this.TypeSortChecked = true;
            // The handler rebuilds the lists on every CustomStylesChanged broadcast until Dispose
            // unsubscribes it.
            PubSubManager.SubscribeToBroadcast("CustomStylesAndCycles:CustomStylesChanged", UpdateStylesList);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Lists are always replaced rather than changed in place, so each change goes through a
        /// setter and raises PropertyChanged for the binding.
        /// </summary>
        private List<ExtendedStyleViewModel> _stylesList = new List<ExtendedStyleViewModel>();
        private List<ExtendedStyleViewModel> _searchStylesList = new List<ExtendedStyleViewModel>();

        public List<ExtendedStyleViewModel> StylesList
        {
            get => this._stylesList;
            set
            {
                this._stylesList = value;
                OnPropertyChanged("StylesList");
            }
        }
        public List<ExtendedStyleViewModel> SearchStylesList
        {
            get
            {
                return this._searchStylesList;
            }
            set
            {
                this._searchStylesList = value;
                OnPropertyChanged("SearchStylesList");
            }
        }
        public ExtendedStyleViewModel SelectedStyle
        {
            get { return this._selectedStyle; }
            set
            {
                this._selectedStyle = value;
                OnPropertyChanged("SelectedStyle");
            }
        }
        /// <summary>
        /// Non-empty text filters the full list by a case-insensitive substring match on the style
        /// name. For example, "he" matches "Header" and "Theme", and Where keeps the full list's
        /// current order. Null or empty text rebuilds the full list from the adapter and hides the
        /// search list.
        /// </summary>
        public string StyleSearchText
        {
            get => this._styleSearchText;
            set
            {
                this._styleSearchText = value;
                if (value != null && value != string.Empty)
                {
                    IsSearchListVisible = true;
                    this.SearchStylesList = new List<ExtendedStyleViewModel>(this.StylesList.Where(x => x.StyleVM.Name.ToUpper().Contains(value.ToUpper())).ToList());
                }
                else
                {
                    this.InitializeCollection();
                    IsSearchListVisible = false;
                }
                OnPropertyChanged("StyleSearchText");
            }
        }

        public bool IsSearchListVisible
        {
            get
            {
                return this._isSearchListVisible;
            }
            set
            {
                this._isSearchListVisible = value;
                OnPropertyChanged("IsSearchListVisible");
            }
        }

        /// <summary>
        /// Every set re-sorts both lists, even when the value is unchanged: true orders by name
        /// ascending and false descending. InitializeCollection relies on this by assigning the
        /// current value to itself.
        /// </summary>
        public bool StyleNameSortChecked
        {
            get => this._styleNameSortChecked;
            set
            {
                this._styleNameSortChecked = value;
                if (value == true)
                {
                    this.StylesList = this.StylesList.OrderBy(x => x.StyleVM.Name).ToList();
                    this.SearchStylesList = this.SearchStylesList.OrderBy(x => x.StyleVM.Name).ToList();
                }
                else
                {
                    this.StylesList = this.StylesList.OrderByDescending(x => x.StyleVM.Name).ToList();
                    this.SearchStylesList = this.SearchStylesList.OrderByDescending(x => x.StyleVM.Name).ToList();
                }
                OnPropertyChanged("StyleNameSortChecked");
            }
        }

        /// <summary>
        /// Same as the name toggle but keyed on StyleVM.Type. OrderBy is stable, so styles of equal
        /// type keep their earlier relative order.
        /// </summary>
        public bool TypeSortChecked
        {
            get => this._typeSortChecked;
            set
            {
                this._typeSortChecked = value;
                if (value == true)
                {
                    this.StylesList = this.StylesList.OrderBy(x => x.StyleVM.Type).ToList();
                    this.SearchStylesList = this.SearchStylesList.OrderBy(x => x.StyleVM.Type).ToList();
                }
                else
                {
                    this.StylesList = this.StylesList.OrderByDescending(x => x.StyleVM.Type).ToList();
                    this.SearchStylesList = this.SearchStylesList.OrderByDescending(x => x.StyleVM.Type).ToList();
                }
                OnPropertyChanged("TypeSortChecked");
            }
        }

        public bool TypeSortingVisible
        {
            get
            {
                return this._typeSortingVisible;
            }
            set
            {
                this._typeSortingVisible = value;
                OnPropertyChanged("TypeSortingVisible");
            }
        }

        public bool StyleNameSortingVisible
        {
            get
            {
                return this._styleNameSortingVisible;
            }
            set
            {
                this._styleNameSortingVisible = value;
                OnPropertyChanged("StyleNameSortingVisible");
            }
        }

        #endregion

        #region Commands

        #region RemoveStyleCommand

        public ICommand RemoveStyleCommand { get; private set; }

        /// <summary>
        /// The parameter must be an object array holding the calling view followed by the
        /// ExtendedStyleViewModel to remove. If any custom cycle has a step with the style's Id, a
        /// warning toast names the style and nothing is deleted. Otherwise a confirmation dialog is
        /// shown, and only a Yes result deletes the style through the adapter by Id.
        /// </summary>
        private void RemoveStyle(object parameter)
        {

            var controls = parameter as object[];
            var wpfView = controls[0] as Visual;
            var extendedStyleVM = controls[1] as ExtendedStyleViewModel;

            // Takes a list of the adapter's custom cycles and stops scanning at the first cycle
            // that uses the style.
            var csList = _adapter.CustomCycles.Values.ToList();
            // Cleared when a cycle uses the style; this skips both the dialog and the delete
            // below.
            var stylePresent = true;
            foreach (CustomFormatCycle cs in csList)
            {
                if (cs.FormatCycleSteps.Any(x => x.Id == extendedStyleVM.StyleVM.Id))
                {
                    ToastNotificationManager.Instance.Show(string.Format(ResourceStrings.StyleManager_CustomStyles_DeleteStyle_Error, extendedStyleVM.StyleVM.Name), ToastNotificationType.Warning);
                    stylePresent = false;
                    break;
                }
            }
            if (stylePresent)
            {
                var parentForm = UIHelper.GetParentHostForm(wpfView);
                var confirmRemoveControl = new ConfirmationDialog.ConfirmationDialogViewWithTitle("")
                {
                    DataContext = new ConfirmationDialog.ConfirmationDialogWithTitleViewModel(ResourceStrings.StyleManager_ConfirmDialog_RemoveStyle_Header, string.Format(ResourceStrings.StyleManager_ConfirmDialog_RemoveStyle_Content, extendedStyleVM.StyleVM.Name))
                };
                // The parent form's style is set to false before the dialog and back to true after
                // it, as in the edit and duplicate commands.
                UIHelper.SetParentStyle(parentForm, false);
                var result = confirmRemoveControl.ShowOfficeDialog(parentForm);
                if (result == DialogResult.Yes)
                {
                    // StylesList is not changed here; it is only rebuilt by InitializeCollection,
                    // for example when the CustomStylesChanged broadcast arrives.
                    _adapter.DeleteCustomStyle(extendedStyleVM.StyleVM.Id);
                    ToastNotificationManager.Instance.Show(ResourceStrings.CustomStyles_StyleEditor_StyleDeleted_Caption, ToastNotificationType.Information);
                }
                UIHelper.SetParentStyle(parentForm, true);
            }
        }
        #endregion

        #region EditStyle

        public ICommand EditStyleCommand { get; private set; }

        /// <summary>
        /// Takes the same object-array parameter as RemoveStyle. The editor receives a new
        /// StyleViewModel built from JsonUtilities.JsonClone of the listed model, not the listed
        /// StyleVM itself, and opens in Edit mode.
        /// </summary>
        private void EditStyle(object parameter)
        {
            var ControlArray = parameter as object[];
            var wpfView = ControlArray[0] as Visual;
            var styleModel = ControlArray[1] as ExtendedStyleViewModel;
            var styleVM = new StyleViewModel(JsonUtilities.JsonClone(styleModel.StyleVM.Model), _adapter);
            var parentForm = UIHelper.GetParentHostForm(wpfView);
            var styleEditor = new StyleEditor(_adapter, styleVM, EditModes.Edit, ResourceStrings.CustomStyles_StyleEditor_EditStyle_Caption)
            {
                FormStyle = System.Windows.Forms.FormBorderStyle.FixedSingle,
                Minimize = false,
                Maximize = false
            };
            UIHelper.SetParentStyle(parentForm, false);
            styleEditor.ShowOfficeForm(parentForm, false);
            UIHelper.SetParentStyle(parentForm, true);
        }

        #endregion

        #region DuplicateStyle

        public ICommand DuplicateStyleCommand { get; private set; }

        /// <summary>
        /// Copies the listed model with StylesAndCyclesExtender.Duplicate and renames the copy
        /// through the adapter's GetNameForDuplicateStyle. It then opens the copy in Duplicate
        /// mode; this method itself makes no adapter save or delete call.
        /// </summary>
        private void DuplicateStyle(object parameter)
        {

            var ControlArray = parameter as object[];
            var wpfView = ControlArray[0] as Visual;
            var styleModel = ControlArray[1] as ExtendedStyleViewModel;
            var parentForm = UIHelper.GetParentHostForm(wpfView);
            var style = StylesAndCyclesExtender.Duplicate(styleModel.StyleVM.Model);
            style.Name = this._adapter.GetNameForDuplicateStyle(style.Name);
            var styleEditor = new StyleEditor(this._adapter, new StyleViewModel(style, _adapter), EditModes.Duplicate, ResourceStrings.CustomStyles_StyleEditor_DuplicateStyle_Caption)
            {
                FormStyle = System.Windows.Forms.FormBorderStyle.FixedSingle,
                Minimize = false,
                Maximize = false
            };
            UIHelper.SetParentStyle(parentForm, false);
            styleEditor.ShowOfficeForm(parentForm, false);
            UIHelper.SetParentStyle(parentForm, true);
        }

        #endregion

        #region CancelCommand

        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// The command parameter must be the host window itself, which is closed with
        /// DialogResult.No.
        /// </summary>
        private void Cancel(BaseOfficeWPFHost wpfView)
        {
            wpfView.Close(DialogResult.No);
        }

        #endregion

        #region ClearSearchTextCommand

        public ICommand ClearSearchTextCommand { get; private set; }

        /// <summary>
        /// Goes through the StyleSearchText setter, so the full list is rebuilt from the adapter
        /// and the search list is hidden.
        /// </summary>
        private void ClearSearchText(object notUsed)
        {
            this.StyleSearchText = string.Empty;
        }

        #endregion

        #region StyleNameSortingCommand

        public ICommand StyleNameSortingCommand { get; private set; }

        /// <summary>
        /// The first click after a type sort always starts ascending; later clicks while name is
        /// active flip the direction. For example, with type active, one click gives A to Z and the
        /// next Z to A. Name then becomes the visible sort and type is hidden.
        /// </summary>
        private void SortByStyleName(object notUsed)
        {
            if (TypeSortingVisible == true)
            {
                this.StyleNameSortChecked = true;
            }
            else
            {
                this.StyleNameSortChecked = !this.StyleNameSortChecked;
            }
            this.StyleNameSortingVisible = true;
            this.TypeSortingVisible = false;
        }
        #endregion

        #region TypeSortingCommand

        public ICommand TypeSortingCommand { get; private set; }

        /// <summary>
        /// Mirrors SortByStyleName. In the starting state type is already visible, so the first
        /// click flips TypeSortChecked from true to false and sorts by type descending.
        /// </summary>
        private void SortByType(object notUsed)
        {
            if (StyleNameSortingVisible == true)
            {
                this.TypeSortChecked = true;
            }
            else
            {
                this.TypeSortChecked = !this.TypeSortChecked;
            }
            this.TypeSortingVisible = true;
            this.StyleNameSortingVisible = false;
        }
        #endregion

        #region HelpMethods

        //Method to intialize the search list
        private void InitializeCollection()
        {
            try
            {
                // Rebuilds the full list from the adapter's ExcelCellStyles. Any exception is
                // logged and swallowed, which leaves the last assigned list in place.
                this.StylesList = this._adapter.ExcelCellStyles.Select(styleModel => new ExtendedStyleViewModel(styleModel, this._adapter)).ToList();
                if (this.TypeSortingVisible == true)
                {
                    // The self-assignment is needed because it runs the setter, which re-sorts
                    // both lists in the current direction.
                    this.TypeSortChecked = this.TypeSortChecked;
                }
                if (this.StyleNameSortingVisible == true)
                {
                    this.StyleNameSortChecked = this.StyleNameSortChecked;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
        }

        /// <summary>
        /// Runs on each CustomStylesChanged broadcast. It rebuilds the full list first so that any
        /// refilter below works on fresh data.
        /// </summary>
        private void UpdateStylesList(object sender, MITEZA.PubSub.Message e)
        {
            this.InitializeCollection();
            if (!string.IsNullOrEmpty(this.StyleSearchText))
            {
                // Assigning the text to itself runs the setter, which refilters the search list
                // from the rebuilt full list; with no search text this step is skipped.
                this.StyleSearchText = this.StyleSearchText;
            }
        }
        #endregion
        #endregion

        public void Dispose()
        {
            // The topic string and handler must match those used in the constructor's subscribe
            // call.
            PubSubManager.UnsubscribeFromBroadcast("CustomStylesAndCycles:CustomStylesChanged", UpdateStylesList);
        }
    }
}
