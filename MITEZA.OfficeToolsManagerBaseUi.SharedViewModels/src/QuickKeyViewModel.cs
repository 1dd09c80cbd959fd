/*
 * Holds one shortcut row: the command's identity, its assigned key combination, display texts,
 * category flags and usage order. Each settable property raises a change notice only when its
 * value actually changes. The derived read-only properties are recomputed from CommandId,
 * Category, CommandName or KeyCombination on every read and raise no notice of their own, except
 * GridEditButtonCaption, which the KeyCombination setter raises. A row is built empty and then
 * filled through its setters or by JSON parsing, or it is built from a CustomFormatCycle.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi;
using MITEZA.Localization;
using MITEZA.Settings.QuickKeySettings;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    /// <summary>
    /// Grid row for one shortcut. It is also parsed from adapter JSON, which fills only some of the
    /// fields.
    /// </summary>
    public class QuickKeyViewModel : BaseViewModel
    {
        private KeyCombinationViewModel _keyCombination;
        private string _commandName;
        private int _commandId;
        private bool _enabled;
        private string _minVersion;
        private string _caption;
        private bool _isFavorite;
        private QuickKeyCategoryIds _category;
        private string _categoryCaption;
        private string _description;
        private string _shortDescription;
        private bool _hasSettings;

        public QuickKeyViewModel() : base()
        {
            // MaxValue makes commands that were never used sort last under the ascending
            // recently-used order.
            this.RecentlyUsedIndex = DefaultRecentlyUsedIndex;
        }

        /// <summary>
        /// Chaining to the parameterless constructor gives the row the default RecentlyUsedIndex.
        /// Fields the cycle does not supply keep their type defaults: null for the description and
        /// category-caption strings, false for IsFavorite and HasSettings.
        /// </summary>
        public QuickKeyViewModel(CustomFormatCycle cycle) : this()
        {
            this.CommandName = cycle.Id;
            // The search view model maps adapter results back to displayed rows through CommandId,
            // so this value must equal the key under which the row sits in that id lookup.
            this.CommandId = cycle.ExcelCommandId;
            this.Enabled = cycle.Enabled;
            this.Caption = cycle.Name;
            // The key mask goes through KeyCombination and a JSON round trip to fill the matching
            // fields of the view model.
            this.KeyCombination = FENDALIO.Utilities.JsonUtilities.ParseJson<KeyCombinationViewModel>(
                        FENDALIO.Utilities.JsonUtilities.ToJson(
                            new KeyCombination(cycle.KeyMask), true, false));
        }

        /// <summary>
        /// This is the value the parameterless constructor assigns, so a row whose
        /// RecentlyUsedIndex still equals it has not been given another index.
        /// </summary>
        public static int DefaultRecentlyUsedIndex { get { return int.MaxValue; } }

        public KeyCombinationViewModel KeyCombination
        {
            get 
            {
                return _keyCombination;
            }
            set
            {
                // Assigning the same instance again raises neither KeyCombination nor
                // GridEditButtonCaption.
                if(_keyCombination != value)
                {
                    _keyCombination = value;
                    OnPropertyChanged();
                    // The button caption depends on the assignment, so it is raised together with
                    // the combination.
                    OnPropertyChanged("GridEditButtonCaption");
                }
            }
        }
        public string CommandName
        {
            get { return _commandName; }
            set 
            {
                if(_commandName != value)
                {
                    _commandName = value;
                    OnPropertyChanged();
                }    
            }
        }
        public int CommandId
        {
            get { return _commandId; }
            set 
            {
                if(_commandId != value)
                {
                    _commandId = value;
                    OnPropertyChanged();
                }    
            }
        }
        /// <summary>
        /// This is derived from CommandId on each read. Setting CommandId notifies only CommandId,
        /// so bindings to this property do not refresh on their own.
        /// </summary>
        public string DynamicObjectId { 
            get 
            {
                return DynamicCommanIdHelper.GetDynamicGuidFromCommandId(CommandId);
            } 
        }
        public bool Enabled
        {
            get { return _enabled; }
            set 
            {
                if(_enabled != value)
                {
                    _enabled = value;
                    OnPropertyChanged();
                }    
            }
        }
        public string MinVersion
        {
            get { return _minVersion; }
            set 
            {
                if(_minVersion != value)
                {
                    _minVersion = value;
                    OnPropertyChanged();
                }    
            }
        }
        public string Caption
        {
            get { return _caption; }
            set 
            {
                if(_caption != value)
                {
                    _caption = value;
                    OnPropertyChanged();
                }
            }
        }
        public bool IsFavorite
        {
            get { return _isFavorite; }
            set 
            {
                if (_isFavorite != value)
                {
                    _isFavorite = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Category is a flags value, and the native checks below test individual bits in it.
        /// </summary>
        public QuickKeyCategoryIds Category 
        {
            get { return _category; }
            set 
            {
                if(_category != value)
                {
                    _category = value;
                    OnPropertyChanged();
                }    
            }
        }
        public string CategoryCaption
        {
            get { return _categoryCaption; }
            set 
            {
                if(_categoryCaption != value)
                {
                    _categoryCaption = value;
                    OnPropertyChanged();
                }    
            }
        }
        public string Description
        {
            get { return _description; }
            set 
            {
                if(_description != value)
                {
                    _description = value;
                    OnPropertyChanged();
                }    
            }
        }
        public string ShortDescription
        {
            get { return _shortDescription; }
            set 
            {
                if(_shortDescription != value)
                {
                    _shortDescription = value;
                    OnPropertyChanged();
                }    
            }
        }
        public bool HasSettings
        {
            get { return _hasSettings; }
            set 
            {
                if(_hasSettings != value)
                {
                    _hasSettings = value;
                    OnPropertyChanged();
                } 
            }
        }
        /// <summary>
        /// HasFlag is true when every bit of Native is set in Category, so a category that combines
        /// Native with other flags still counts as native.
        /// </summary>
        public bool IsNative
        {
            get { return Category.HasFlag(QuickKeyCategoryIds.Native); }
        }
        public bool IsNativeProtected
        {
            get { return Category.HasFlag(QuickKeyCategoryIds.NativeProtected); }
        }
        public string GridEditButtonCaption
        {
            get
            {
                // Throws if KeyCombination is still null.
                if(!this.KeyCombination.HasAssignment)
                {
                    // The choice depends only on HasAssignment, and both captions come from the
                    // localized resource strings.
                    return ResourceStrings.OfficeToolsManager_Grid_EditUnassignedButtonCaption;
                }
                else
                {
                    return ResourceStrings.OfficeToolsManager_Grid_EditButtonCaption;
                }
            }
        }
        /// <summary>
        /// The helper classifies the id, and IsCustomCycleKey returns the opposite result. Like the
        /// other derived values, it is not re-notified when CommandId changes.
        /// </summary>
        public bool IsStatic
        {
            get 
            {
                return DynamicCommanIdHelper.IsStaticId(CommandId);
            }
        }
        /// <summary>
        /// This is a plain auto-property that raises no PropertyChanged, so a binding or live sort
        /// on it does not update when it is set.
        /// </summary>
        public int RecentlyUsedIndex { get; set; }
        /// <summary>
        /// This is always the negation of IsStatic.
        /// </summary>
        public bool IsCustomCycleKey
        {
            get
            {
                return !DynamicCommanIdHelper.IsStaticId(CommandId);
            }
        }
        /// <summary>
        /// The string comparison is ordinal and case-sensitive, so "zoomcycle" still allows
        /// duplicates, and a null CommandName returns true.
        /// </summary>
        public bool AllowDuplicate
        {
            get
            {
                // Duplicates are refused only for the command named "ZoomCycle".
                return CommandName != "ZoomCycle";
            }
        }
    }
}
