/*
 * Keeps the check-box states for the Excel, Office Tools, PowerPoint, Word and Empower add-ins in
 * step with the flags stored by ConfigTabModel and with the DisabledItemsTest results, and writes
 * the user's choices back. RefreshConfigurationState derives each box from those sources, records
 * a snapshot of the boxes and raises PropertyChanged. Each box setter updates its field, may pass
 * the change on to a linked box, and calls SetApplyButtonState, which enables SubmitEnabled only
 * while some box differs from the snapshot. ApplyConfigChangesToAddins pushes the boxes into the
 * model through the Set...Status methods and always ends by refreshing, so the snapshot again
 * matches what is stored and Submit turns off. The property accessors read and write the box
 * fields under synchObj.
 */
using MITEZA.PluginManager.Model;
using System;
using System.ComponentModel;
using System.Security;

namespace MITEZA.PluginManager.ViewModel
{
    internal class ConfigTabViewModel : INotifyPropertyChanged
    {
        #region Private Fields

        /// <summary>
        /// Source of every stored add-in flag; created once in the constructor, read by the refresh
        /// and the IsInstalled properties, and written only by the Set...Status methods.
        /// </summary>
        private ConfigTabModel model;
        /// <summary>
        /// Current box states, written by the check-box setters and by RefreshConfigurationState
        /// and compared with the matching preval fields in SetApplyButtonState.
        /// </summary>
        private bool _excelBoxChecked;
        private bool _officeToolsBoxChecked;
        private bool _pPTBoxChecked;
        private bool _wordBoxChecked;
        private bool _empowerBoxChecked;
        /// <summary>
        /// Guards the box fields and _submitEnabled inside the property accessors; a C# lock can be
        /// taken again by the thread that holds it, so a setter that sets a linked property while
        /// holding it does not deadlock.
        /// </summary>
        private object synchObj = new object();
        private bool _submitEnabled;
        /// <summary>
        /// Snapshot of each box as of the last RefreshConfigurationState; Submit is enabled exactly
        /// when at least one box differs from its snapshot value.
        /// </summary>
        private bool prevalPPT;
        private bool prevalExcel;
        private bool prevalWord;
        private bool prevalOT;
        private bool prevalEmpower;
        #endregion

        /// <summary>
        /// One instance answers every CheckIfDisabled call in this class, and its Test is run again
        /// on each refresh and on each SetApplyButtonState.
        /// </summary>
        DisabledItemsTest disabledItems = new DisabledItemsTest();

        #region Constructor
        public ConfigTabViewModel()
        {
            model = new ConfigTabModel();
            // Without this the boxes and the snapshot would keep the bool default of false
            // whatever the stored configuration is.
            RefreshConfigurationState();
        }
        #endregion

        #region Property Methods

        #region Refresh State
        /// <summary>
        /// Excel counts as on only when all three of its model flags are true and its add-in is not
        /// in the disabled list; PowerPoint and Word each need two flags and two entries not
        /// disabled, Office Tools one flag and one entry, Empower only its model flag.
        /// </summary>
        public void RefreshConfigurationState()
        {
            // run the test without writing disabled items information to the logfile
            disabledItems.Test(disableErrorMessages: false);

            // Excel capability enabled/disabled state
            if (model.ExcelAddinEnabled && model.ExcelCompatibilityAddinEnabled && model.ObleViaFunctionsAddinEnabled
                    && !disabledItems.CheckIfDisabled("WELRINIX.Clients.Office.Excel.ExcelAddIn"))
            {
                _excelBoxChecked = true;
            }
            else
            {
                _excelBoxChecked = false;
            }

            // Office Tools capability enabled/disabled state
            _officeToolsBoxChecked = model.OfficeToolsExcelAddinEnabled && !disabledItems.CheckIfDisabled("MITEZA.OfficeTools") && model.OfficeToolsExcelAddinEnabled;

            // PPT enabled/disabled state
            _pPTBoxChecked = model.PPTAddinEnabled && model.PPTMIAddinEnabled && !disabledItems.CheckIfDisabled("MITEZA.PowerPointShell")
                && !disabledItems.CheckIfDisabled("WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn");

            // Word enabled/disabled state
            _wordBoxChecked = model.WordAddinEnabled && model.WordMIAddinEnabled && !disabledItems.CheckIfDisabled("WELRINIX.Clients.Office.Word.WordAddIn") && !disabledItems.CheckIfDisabled("MITEZA.WordShell");

            // Empower enabled/disabled state
            _empowerBoxChecked = model.EmpowerAddinEnabled;

            // SetApplyButtonState compares the boxes against this snapshot.
            prevalExcel = _excelBoxChecked;
            // The snapshot is taken after all five boxes are derived, so right after a refresh
            // SetApplyButtonState finds no difference and turns Submit off.
            prevalEmpower = _empowerBoxChecked;
            prevalOT = _officeToolsBoxChecked;
            prevalPPT = _pPTBoxChecked;
            prevalWord = _wordBoxChecked;

            // The fields above were written directly rather than through the setters, so no
            // cascade or button update ran; these notifications are what make the bound boxes show
            // the new values.
            OnPropertyChanged("ExcelAddinChecked");
            OnPropertyChanged("OfficeToolsAddinChecked");
            OnPropertyChanged("PPTAddinChecked");
            OnPropertyChanged("WordAddinChecked");
            OnPropertyChanged("EmpowerAddinChecked");
        }
        #endregion

        #region Submit Enabled
        /// <summary>
        /// Within this class only SetApplyButtonState assigns this.
        /// </summary>
        public bool SubmitEnabled
        {
            get
            {
                bool submitEnabled = false;
                lock (synchObj)
                {
                    submitEnabled = _submitEnabled;
                }
                return submitEnabled;
            }

            set
            {
                lock (synchObj)
                {
                    _submitEnabled = value;
                }
                // Raised after the lock is released, so listeners run without synchObj held.
                OnPropertyChanged("SubmitEnabled");
            }
        }
        #endregion

        /// <summary>
        /// Applies settings by modifying the configuration for Addins
        /// </summary>
        /// <returns>true, if the modifications were made successfully, false if there was an exception</returns>
        public bool ApplyConfigChangesToAddins()
        {
            // Returns true only when every model write and the open-key cleanup complete; any
            // exception, including the one thrown below when neither ObleVia nor Office Tools is
            // installed, is logged and turned into false.
            try
            {
                if (model.IsObleViaInstalled || model.IsOfficeToolsInstalled)
                {
                    try
                    {
                        // A failure while deleting disabled-item keys is logged and does not stop
                        // the add-in flags from being written.
                        disabledItems.DeleteDisabledKeys();
                    }
                    catch (Exception e)
                    {
                        FENDALIO.Logging.Logger.Default.Error(e.ToString());
                    }
                    //if out ObleVia is installed
                    if (model.IsObleViaInstalled)
                    {
                        // Each block writes only the add-ins whose products are installed, so
                        // boxes for absent products leave the model as it was.
                        SetExcelAddinStatus(ExcelAddinChecked);
                    }

                    //if both MI and Office Tools (EOT) are installed
                    if (model.IsObleViaInstalled && model.IsOfficeToolsInstalled)
                    {
                        // Written only when both products are installed, the same condition under
                        // which the OfficeToolsAddinChecked setter accepts a change.
                        SetExcelOfficeToolsAddinStatus(OfficeToolsAddinChecked);
                    }

                    if (model.IsOfficeToolsInstalled)
                    {
                        SetPPTAddinStatus(PPTAddinChecked);
                        SetWordAddinStatus(WordAddinChecked);
                    }

                    // IsEmpowerInstalled is also false when the Empower add-in is on the disabled
                    // list, so in that case its stored flag is not written.
                    if (IsEmpowerInstalled)
                    {
                        SetEmpowerAddinStatus(EmpowerAddinChecked);
                    }
                    // Runs on every successful apply with both Excel-related choices, after the
                    // individual flags have been written.
                    ExcelAddinRegistryValueModifier.CleanupAndAddMissingOpenKeys(OfficeToolsAddinChecked, ExcelAddinChecked);

                    return true;
                }
                // This wouldn't happen, as Office cannot run without at least the Excel Add-in being installed
                else
                {
                    // Caught by the general handler below, so callers get false rather than an
                    // exception.
                    throw new Exception("ObleVia required Add-ins are not installed.");
                }
            }
            catch (SecurityException e)
            {
                // Both handlers log the full exception text and report failure the same way.
                FENDALIO.Logging.Logger.Default.Error(e.ToString());
                return false;
            }
            catch (Exception e)
            {
                FENDALIO.Logging.Logger.Default.Error(e.ToString());
                return false;
            }
            finally
            {
                // Runs on success and failure alike: the boxes are reloaded from what the model
                // now stores, so after a partial failure they show the real state instead of
                // unapplied choices, and SetApplyButtonState then finds them equal to the new
                // snapshot and turns Submit off.
                RefreshConfigurationState();
                SetApplyButtonState();
            }
        }

        #region Excel Addin Check Box State Properties

        /// <summary>
        /// Determines if the state/value of the check boxes when a click action is taken 
        /// i.e. when the config tab loads the values are intial and they change only when user initiates some action
        /// </summary>
        public bool ExcelAddinChecked
        {
            get
            {
                bool excelBoxChecked = false;
                lock (synchObj)
                {
                    excelBoxChecked = _excelBoxChecked;
                }
                return excelBoxChecked;
            }
            set
            {
                lock (synchObj)
                {
                    // When Office Tools is installed, keeps Excel and Office Tools enabled/disabled together.
                    _excelBoxChecked = value;
                    if (model.IsOfficeToolsInstalled)
                    {
                        // Worked case: Excel set to false while Office Tools is true calls the
                        // Office Tools setter with false; that setter only changes its field when
                        // ObleVia is also installed, so otherwise the two boxes can end up
                        // different.
                        if ((_excelBoxChecked && !OfficeToolsAddinChecked) || (!_excelBoxChecked && OfficeToolsAddinChecked))
                        {
                            // The nested setter takes synchObj again on this thread and raises its
                            // notification and button update while this lock is still held.
                            OfficeToolsAddinChecked = value;
                        }
                    }
                }
                OnPropertyChanged("ExcelAddinChecked");
                // Runs after the cascade, so the Apply state covers every box the change touched.
                SetApplyButtonState();
            }
        }
        #endregion

        #region Office Tools Check Box State Properties

        public bool OfficeToolsAddinChecked
        {
            get
            {
                bool officeToolsBoxChecked = false;
                lock (synchObj)
                {
                    officeToolsBoxChecked = _officeToolsBoxChecked;
                }
                return officeToolsBoxChecked;
            }
            set
            {
                lock (synchObj)
                {
                    // Enabling Office Tools also enables Excel when both are installed.
                    if (IsObleViaAndOfficeToolsInstalled)
                    {
                        // Worked case: checking Office Tools while Excel is unchecked sets Excel
                        // to true through its setter, which then sees Office Tools already true
                        // and does not call back here; unchecking Office Tools leaves Excel
                        // unchanged.
                        _officeToolsBoxChecked = value;
                        if (_officeToolsBoxChecked && !ExcelAddinChecked)
                        {
                            ExcelAddinChecked = value;
                        }
                    }
                }

                // Fires even when the field was left alone because the products are not both
                // installed, so a bound box is set back to the unchanged value.
                OnPropertyChanged("OfficeToolsAddinChecked");
                SetApplyButtonState();
            }
        }
        #endregion

        #region IsDisabled and IsInstalled Check State properties

        /// <summary>Checks if the Office Tools addin is installed and not disabled</summary>
        public bool IsOfficeToolsInstalledAndNotDisabled
        {
            get
            {
                if (model.IsOfficeToolsInstalled && !disabledItems.CheckIfDisabled("MITEZA.OfficeTools"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>Checks if the EMPOWER addin is installed and not disabled</summary>
        public bool IsEmpowerInstalled
        {
            get
            {
                // Despite the name, this is also false when the Empower add-in is on the disabled
                // list.
                if (model.IsEmpowerInstalled && !disabledItems.CheckIfDisabled("empowerE.AddinModule"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>Checks if the ObleVia addin is installed and not disabled</summary>
        public bool IsObleViaInstalledAndNotDisabled
        {
            get
            {
                return (model.IsObleViaInstalled && !disabledItems.CheckIfDisabled("S&P LanbeLio Pro"));
            }
        }

        /// <summary>Checks if ObleVia and Office Tools are both installed</summary>
        public bool IsObleViaAndOfficeToolsInstalled
        {
            get
            {
                // Ignores the disabled list, unlike the AndNotDisabled properties; the Office
                // Tools setter relies on this one.
                return (model.IsObleViaInstalled && model.IsOfficeToolsInstalled);
            }
        }

        /// <summary>Checks if ObleVia and Office Tools are both installed and not in disabled state.</summary>
        public bool IsObleViaAndOfficeToolsInstalledAndNotDisabled
        {
            get
            {
                bool installState = false;
                if (IsObleViaInstalledAndNotDisabled && IsOfficeToolsInstalledAndNotDisabled)
                {
                    installState = true;
                }
                return installState;
            }
        }
        /// <summary>Enables/Disables the EOTCFG ObleVia toggle-button</summary>
        public bool CanObleViaBeConfigured
        {
            get
            {
                return IsObleViaInstalledAndNotDisabled;
            }
        }

        /// <summary>Enables/Disables the EOTCFG Office Tools toggle-button</summary>
        public bool CanOfficeToolsBeConfigured
        {
            get
            {
                // Gives the same result as IsObleViaAndOfficeToolsInstalledAndNotDisabled, so the
                // Office Tools toggle is never enabled while the ObleVia toggle is disabled.
                if (CanObleViaBeConfigured && IsOfficeToolsInstalledAndNotDisabled)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        #region PPTAddin Check Box property
        public bool PPTAddinChecked
        {
            get
            {
                bool pPTBoxChecked = false;
                lock (synchObj)
                {
                    pPTBoxChecked = _pPTBoxChecked;
                }
                return pPTBoxChecked;
            }

            set
            {

                lock (synchObj)
                {
                    // The PowerPoint box has no cascade and changes only itself.
                    _pPTBoxChecked = value;
                }
                OnPropertyChanged("PPTAddinChecked");
                SetApplyButtonState();

            }
        }
        #endregion

        #region Empower Check Box
        public bool EmpowerAddinChecked
        {
            get
            {
                bool empowerBoxChecked = false;
                lock (synchObj)
                {
                    empowerBoxChecked = _empowerBoxChecked;
                }
                return empowerBoxChecked;
            }

            set
            {
                lock (synchObj)
                {
                    _empowerBoxChecked = value;
                    //Empower edits rely on the PPT addin, so enabling Empower also enables PPT
                    if (IsOfficeToolsInstalledAndNotDisabled && (_empowerBoxChecked && !PPTAddinChecked))
                    {
                        // Worked case: checking Empower while PowerPoint is unchecked turns
                        // PowerPoint on through its setter, but only when Office Tools is
                        // installed and not disabled; unchecking Empower never unchecks
                        // PowerPoint.
                        PPTAddinChecked = true;
                    }
                }
                OnPropertyChanged("EmpowerAddinChecked");
                SetApplyButtonState();
            }
        }
        #endregion

        #region WordAddin Check Box
        public bool WordAddinChecked
        {
            get
            {
                bool value = false;
                lock (synchObj)
                {
                    value = _wordBoxChecked;
                }
                return value;
            }

            set
            {
                lock (synchObj)
                {
                    // The Word box is not linked to any other box.
                    _wordBoxChecked = value;
                }
                OnPropertyChanged("WordAddinChecked");
                SetApplyButtonState();
            }
        }
        #endregion

        #region Set State Methods
        #region Excel Addin State Setters
        public void SetExcelAddinStatus(bool flag)
        {

            // All four Excel-related model flags are always switched together to the same value.
            model.ExcelAddinEnabled = flag;
            model.ExcelCompatibilityAddinEnabled = flag;
            model.ObleViaFunctionsAddinEnabled = flag;

            model.MelmefenFunctionAddinEnabled = flag;
            //if the Excel Addin is enabled, then make sure that the FormulaRefresh keys are reset properly
            if (flag == true)
            {
                //if we don't do this then the tab opens on a blank page in Excel, if the keys are missing
                ExcelAddinRegistryValueModifier.CheckFormulaRefreshKeys();
            }
            // Compares only the box fields with the snapshot, which model writes do not touch.
            SetApplyButtonState();

        }
        #endregion

        #region Excel Office Tools Addin State Setter
        internal void SetExcelOfficeToolsAddinStatus(bool flag)
        {
            // The Office Tools Excel flag is written only when it differs from the stored value,
            // while PrescenterApiAddinEnabled below is written every time.
            if ((flag == true && !model.OfficeToolsExcelAddinEnabled) || (flag == false && model.OfficeToolsExcelAddinEnabled))
            {
                model.OfficeToolsExcelAddinEnabled = flag;
            }

            model.PrescenterApiAddinEnabled = flag;
            SetApplyButtonState();

        }
        #endregion

        #region PPT Addin state setter
        public void SetPPTAddinStatus(bool enabled)
        {
            // Both flags get the same value, and both must be true for RefreshConfigurationState
            // to show the PowerPoint box as checked.
            model.PPTAddinEnabled = enabled;
            model.PPTMIAddinEnabled = enabled;
            SetApplyButtonState();

        }
        #endregion

        #region Empower Addin State Setter
        public void SetEmpowerAddinStatus(bool enabled)
        {
            model.EmpowerAddinEnabled = enabled;
            SetApplyButtonState();

        }

        #endregion
        #region WordAddin State Setter
        public void SetWordAddinStatus(bool enabled)
        {
            // As with PowerPoint, the Word box reads back as checked only when both of these flags
            // are true.
            model.WordAddinEnabled = enabled;
            model.WordMIAddinEnabled = enabled;
            SetApplyButtonState();

        }
        #endregion

        #endregion

        #endregion

        #region Visual Object related Methods

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
        #endregion

        #region Button enabled Methods
        /// <summary>
        /// Apply is enabled when any tracked box, Empower included, differs from the snapshot.
        /// </summary>
        public void SetApplyButtonState()
        {
            // The disabled-items test is run again on each box change, but the decision uses only
            // the five box fields and their snapshot. Worked case with both products installed:
            // snapshot Excel and Office Tools true, the user unchecks Excel, both become false and
            // Submit turns on; checking Excel again makes both true and Submit turns off.
            disabledItems.Test(false);
            if (prevalExcel == _excelBoxChecked && prevalOT == _officeToolsBoxChecked && prevalPPT == _pPTBoxChecked && prevalWord == _wordBoxChecked && prevalEmpower == _empowerBoxChecked)
            {
                SubmitEnabled = false;
            }
            else
            {
                SubmitEnabled = true;
            }
        }

        #endregion
    }
}
