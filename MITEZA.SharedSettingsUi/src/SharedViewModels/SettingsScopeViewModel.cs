/*
 * Models which Office applications (Excel, PowerPoint, Word) and which settings categories an
 * operation covers, each as a checked flag paired with an Enabled flag. A new instance starts with
 * everything checked and enabled. FilterApplication and FIlterCategories first switch a whole
 * group off and disabled, then turn on only the names in the given list. GetApplications and
 * GetCategories convert the checked flags back into those same string names, so both directions
 * share one naming scheme. InitializeDependentProperties reports the flags to the base view model
 * in two groups that match the two at-least-one rules in SettingsScopeValidator.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using MITEZA.OfficeUi;

namespace MITEZA.SharedSettingsUi.SharedViewModels
{
    /// <summary>
    /// Extension helper that GetApplications and GetCategories use to build name lists from flags.
    /// </summary>
    internal static class ListHelper
    {
        #region Methods
        /// <summary>
        /// Adds value only when condition is true; it does not check for duplicates.
        /// </summary>
        public static void AddIfTrue(this List<string> target, bool condition, string value)
        {
            if (condition)
            {
                target.Add(value);
            }
        }
        #endregion
    }

    public class SettingsScopeViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// Each option has a checked flag and an Enabled flag. All start false here, and the
        /// constructor sets them to true.
        /// </summary>
        private bool _excel = false;
        private bool _excelEnabled = false;
        private bool _powerPoint = false;
        private bool _powerPointEnabled = false;
        private bool _word = false;
        private bool _wordEnabled = false;

        private bool _quickKeyAssignments = false;
        private bool _quickKeyAssignmentsEnabled = false;
        private bool _toolConfiguration = false;
        private bool _toolConfigurationEnabled = false;
        private bool _favoriteTools = false;
        private bool _favoriteToolsEnabled = false;
        private bool _linkingSettings = false;
        private bool _linkingSettingsEnabled = false;
        private bool _corporateColorSettings = false;
        private bool _corporateColorSettingsEnabled = false;

        private bool _showValidationErrors = false;
        #endregion

        #region Constructors
        /// <summary>
        /// Applications are set before categories; every setter raises PropertyChanged because each
        /// flag changes from false to true.
        /// </summary>
        public SettingsScopeViewModel()
        {
            SelectAndEnableAllApplications();
            SelectAndEnableAllCategories();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The strings must match the property names passed to OnPropertyChanged and the case
        /// labels in SettingsScopeValidator.Validate, or a flag will not be grouped with its
        /// siblings.
        /// </summary>
        protected override List<HashSet<string>> InitializeDependentProperties()
        {

            // This will enable validation because when one is changed the others will be revalidated at whatever point their errors are displayed
            HashSet<string> application = new HashSet<string>
            {
                "Excel", "PowerPoint", "Word"
            };

            // These are property names; the string keys used by FIlterCategories and GetCategories
            // differ for most of them.
            HashSet<string> option = new HashSet<string>
            {
                "QuickKeyAssignments", "ToolConfiguration", "FavoriteTools", "CorporateColorSettings", "LinkingSettings"
            };

            return new List<HashSet<string>> { application, option };
        }
        #endregion

        #region Properties
        /// <summary>
        /// Every setter in this region follows one pattern: store the value and raise
        /// PropertyChanged only when it actually changes, so assigning an equal value is silent.
        /// </summary>
        public bool Excel
        {
            get => _excel;
            set
            {
                if (_excel != value)
                {
                    _excel = value;
                    OnPropertyChanged(nameof(Excel));
                }
            }
        }
        /// <summary>
        /// The select, disable and filter methods set each Enabled flag together with its value
        /// flag.
        /// </summary>
        public bool ExcelEnabled
        {
            get => _excelEnabled;
            set
            {
                if (_excelEnabled != value)
                {
                    _excelEnabled = value;
                    OnPropertyChanged(nameof(ExcelEnabled));
                }
            }
        }
        public bool PowerPoint
        {
            get => _powerPoint;
            set
            {
                if (_powerPoint != value)
                {
                    _powerPoint = value;
                    OnPropertyChanged(nameof(PowerPoint));
                }
            }
        }
        public bool PowerPointEnabled
        {
            get => _powerPointEnabled;
            set
            {
                if (_powerPointEnabled != value)
                {
                    _powerPointEnabled = value;
                    OnPropertyChanged(nameof(PowerPointEnabled));
                }
            }
        }
        public bool Word
        {
            get => _word;
            set
            {
                if (_word != value)
                {
                    _word = value;
                    OnPropertyChanged(nameof(Word));
                }
            }
        }
        public bool WordEnabled
        {
            get => _wordEnabled;
            set
            {
                if (_wordEnabled != value)
                {
                    _wordEnabled = value;
                    OnPropertyChanged(nameof(WordEnabled));
                }
            }
        }
        public bool QuickKeyAssignments
        {
            get => _quickKeyAssignments;
            set
            {
                if (_quickKeyAssignments != value)
                {
                    _quickKeyAssignments = value;
                    OnPropertyChanged(nameof(QuickKeyAssignments));
                }
            }
        }
        public bool QuickKeyAssignmentsEnabled
        {
            get => _quickKeyAssignmentsEnabled;
            set
            {
                if (_quickKeyAssignmentsEnabled != value)
                {
                    _quickKeyAssignmentsEnabled = value;
                    OnPropertyChanged(nameof(QuickKeyAssignmentsEnabled));
                }
            }
        }
        public bool ToolConfiguration
        {
            get => _toolConfiguration;
            set
            {
                if (_toolConfiguration != value)
                {
                    _toolConfiguration = value;
                    OnPropertyChanged(nameof(ToolConfiguration));
                }
            }
        }
        public bool ToolConfigurationEnabled
        {
            get => _toolConfigurationEnabled;
            set
            {
                if (_toolConfigurationEnabled != value)
                {
                    _toolConfigurationEnabled = value;
                    OnPropertyChanged(nameof(ToolConfigurationEnabled));
                }
            }
        }
        public bool FavoriteTools
        {
            get => _favoriteTools;
            set
            {
                if (_favoriteTools != value)
                {
                    _favoriteTools = value;
                    OnPropertyChanged(nameof(FavoriteTools));
                }
            }
        }
        public bool FavoriteToolsEnabled
        {
            get => _favoriteToolsEnabled;
            set
            {
                if (_favoriteToolsEnabled != value)
                {
                    _favoriteToolsEnabled = value;
                    OnPropertyChanged(nameof(FavoriteToolsEnabled));
                }
            }
        }
        public bool LinkingSettings
        {
            get => _linkingSettings;
            set
            {
                if (_linkingSettings != value)
                {
                    _linkingSettings = value;
                    OnPropertyChanged(nameof(LinkingSettings));
                }
            }
        }
        public bool LinkingSettingsEnabled
        {
            get => _linkingSettingsEnabled;
            set
            {
                if (_linkingSettingsEnabled != value)
                {
                    _linkingSettingsEnabled = value;
                    OnPropertyChanged(nameof(LinkingSettingsEnabled));
                }
            }
        }
        public bool CorporateColorSettings
        {
            get => _corporateColorSettings;
            set
            {
                if (_corporateColorSettings != value)
                {
                    _corporateColorSettings = value;
                    OnPropertyChanged(nameof(CorporateColorSettings));
                }
            }
        }
        public bool CorporateColorSettingsEnabled
        {
            get => _corporateColorSettingsEnabled;
            set
            {
                if (_corporateColorSettingsEnabled != value)
                {
                    _corporateColorSettingsEnabled = value;
                    OnPropertyChanged(nameof(CorporateColorSettingsEnabled));
                }
            }
        }
        public bool ShowValidationErrors
        {
            get => _showValidationErrors;
            set
            {
                if (_showValidationErrors != value)
                {
                    _showValidationErrors = value;
                    OnPropertyChanged(nameof(ShowValidationErrors));
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called only from the constructor; checks and enables all five categories.
        /// </summary>
        private void SelectAndEnableAllCategories()
        {
            CorporateColorSettings = true;
            CorporateColorSettingsEnabled = true;
            LinkingSettings = true;
            LinkingSettingsEnabled = true;
            QuickKeyAssignments = true;
            QuickKeyAssignmentsEnabled = true;
            ToolConfiguration = true;
            ToolConfigurationEnabled = true;
            FavoriteTools = true;
            FavoriteToolsEnabled = true;
        }

        private void SelectAndEnableAllApplications()
        {
            Excel = true;
            ExcelEnabled = true;
            PowerPoint = true;
            PowerPointEnabled = true;
            Word = true;
            WordEnabled = true;
        }

        /// <summary>
        /// Unchecks and disables every category; FIlterCategories calls it first so only the listed
        /// categories end up on.
        /// </summary>
        public void DisableAllCategories()
        {
            CorporateColorSettings = false;
            CorporateColorSettingsEnabled = false;
            LinkingSettings = false;
            LinkingSettingsEnabled = false;
            QuickKeyAssignments = false;
            QuickKeyAssignmentsEnabled = false;
            ToolConfiguration = false;
            ToolConfigurationEnabled = false;
            FavoriteTools = false;
            FavoriteToolsEnabled = false;
        }

        /// <summary>
        /// Unchecks and disables every application; FilterApplication calls it before re-enabling
        /// the listed ones.
        /// </summary>
        public void DisableAllApplications()
        {
            Excel = false;
            ExcelEnabled = false;
            PowerPoint = false;
            PowerPointEnabled = false;
            Word = false;
            WordEnabled = false;
        }

        /// <summary>
        /// Example: ["Word", "Visio"] leaves only Word checked and enabled, because Visio matches
        /// no case. Matching is exact and case-sensitive, so "word" is ignored. An empty list
        /// leaves every application off. A null list throws when foreach starts, after the
        /// applications have already been disabled.
        /// </summary>
        public void FilterApplication(List<string> applications)
        {
            DisableAllApplications();
            foreach (string application in applications)
            {
                switch (application)
                {
                    case ("Excel"):
                        {
                            Excel = true;
                            ExcelEnabled = true;
                            break;
                        }

                    case ("PowerPoint"):
                        {
                            PowerPoint = true;
                            PowerPointEnabled = true;
                            break;
                        }

                    case ("Word"):
                        {
                            Word = true;
                            WordEnabled = true;
                            break;
                        }

                }
            }
        }

        /// <summary>
        /// Expects category keys, not property names. Example: ["ColorPaletteSettings",
        /// "ToolConfigurationSettings"] turns on only CorporateColorSettings and ToolConfiguration;
        /// the string "CorporateColorSettings" matches nothing. Duplicate entries are harmless.
        /// </summary>
        public void FIlterCategories(List<string> importOptions)
        {
            DisableAllCategories();
            foreach (string options in importOptions)
            {
                switch (options)
                {
                    // The key differs from the property name, and GetCategories emits the same
                    // key, so a rename must be made in both places.
                    case ("ColorPaletteSettings"):
                        {
                            CorporateColorSettings = true;
                            CorporateColorSettingsEnabled = true;
                            break;
                        }

                    case ("FavoriteToolsSettings"):
                        {
                            FavoriteTools = true;
                            FavoriteToolsEnabled = true;
                            break;
                        }

                    // Here the key and the property name are the same.
                    case ("LinkingSettings"):
                        {
                            LinkingSettings = true;
                            LinkingSettingsEnabled = true;
                            break;
                        }

                    // The key QuickKeyBindingSettings maps to the QuickKeyAssignments property.
                    case ("QuickKeyBindingSettings"):
                        {
                            QuickKeyAssignments = true;
                            QuickKeyAssignmentsEnabled = true;
                            break;
                        }

                    case ("ToolConfigurationSettings"):
                        {
                            ToolConfiguration = true;
                            ToolConfigurationEnabled = true;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Order is fixed as Excel, PowerPoint, Word. Example: Excel and Word checked gives
        /// ["Excel", "Word"]. Enabled flags are not consulted.
        /// </summary>
        public List<string> GetApplications()
        {
            List<string> selectedApplications = new List<string>();
            selectedApplications.AddIfTrue(Excel, "Excel");
            selectedApplications.AddIfTrue(PowerPoint, "PowerPoint");
            selectedApplications.AddIfTrue(Word, "Word");
            return selectedApplications;
        }

        /// <summary>
        /// Returns category keys in a fixed order: ColorPaletteSettings, FavoriteToolsSettings,
        /// LinkingSettings, QuickKeyBindingSettings, ToolConfigurationSettings. Passing the result
        /// to FIlterCategories restores the same checked set.
        /// </summary>
        public List<string> GetCategories()
        {
            List<string> selectedCategories = new List<string>();
            selectedCategories.AddIfTrue(CorporateColorSettings, "ColorPaletteSettings");
            selectedCategories.AddIfTrue(FavoriteTools, "FavoriteToolsSettings");
            selectedCategories.AddIfTrue(LinkingSettings, "LinkingSettings");
            selectedCategories.AddIfTrue(QuickKeyAssignments, "QuickKeyBindingSettings");
            selectedCategories.AddIfTrue(ToolConfiguration, "ToolConfigurationSettings");
            return selectedCategories;
        }
        #endregion
    }
}
