/*
 * Keeps one shared set of Excel cycle automation actions and rebuilds them when cycle settings
 * change. The set holds a zoom action, three auto-color actions (selection, worksheet and
 * workbook) and a map of range-format cycle actions keyed by name. Initialize stores the context,
 * hands it to the range-format factory and builds everything. Later full rebuilds come from the
 * settings-imported broadcast and from getters that find their stored settings item null. Manager
 * events replace a single cycle or the auto-color actions. Until Initialize runs, the stored
 * context is null, so any action built before then receives a null context.
 */
using MITEZA.StylesAndCyclesApi;
using System;
using System.Collections.Generic;
using MITEZA.ExcelAutomation;
using FENDALIO.Settings;
using FENDALIO.Interfaces;

namespace FENDALIO.Excel
{
    /// <summary>
    /// Creates automation actions associated with Excel Color cycle commands.
    /// </summary>
    public class ExcelQuickKeyAutomationActionMap
    {
        /// <summary>
        /// Passed into every action built here; set only by Initialize.
        /// </summary>
        private ExcelAutomationContext _automationContext;

        private AutoColorSelectionAutomationAction _autoColorSelection;
        private AutoColorWorksheetAutomationAction _autoColorWorksheet;
        private AutoColorWorkbookAutomationAction _autoColorWorkbook;
        private ZoomCycleAutomationAction _zoomCycle;
        /// <summary>
        /// Emptied and refilled on each full build; a single entry is replaced when one cycle is
        /// updated.
        /// </summary>
        private Dictionary<string, RangeFormatCycleAutomationAction> _cycleInstances = new Dictionary<string, RangeFormatCycleAutomationAction>();

        /// <summary>
        /// Looked up in this order on each full build. A name the factory cannot resolve is
        /// skipped, so the map may hold fewer entries than this list. ZoomCycle is not listed
        /// because it is built separately as its own action type.
        /// </summary>
        private static readonly List<string> RangeFormatCycleNames = new List<string>()
        {
            "FontNameCycle",
            "YearCycle",
            "BorderCycle",
            "NumberCycle",
            "FillColorCycle",
            "FontColorCycle",
            "BlueBlackCycle",
            "CurrencyCycle",
            "MultipleCycle",
            "PercentCycle",
            "DateCycle",
            "UnderlineCycle",
            "ColumnWidthCycle",
            "RowHeightCycle",
            "HorizontalAlignmentCycle",
            "VerticalAlignmentCycle",
            "BinaryNumberCycle",
            "SumBorderCycle",
            "CharacterCaseCycle"
        };

        /// <summary>
        /// Runs once, when the Lazy wrapper first creates the instance, so each handler is attached
        /// once and stays attached for the life of the singleton.
        /// </summary>
        private ExcelQuickKeyAutomationActionMap()
        {
            ExcelMiCycleManager.Instance.SingleMiCycleUpdated += this.UpdateQuickKeyCycleSettings;
            ExcelMiCycleManager.Instance.AutoColorSettingsChanged += this.UpdateAutoColorSettings;
            MITEZA.PubSub.PubSubManager.SubscribeToBroadcast("General:SettingsImported", this.BuildAutomationActions);
        }

        /// <summary>
        /// The default Lazy mode is thread-safe, so only one instance is ever constructed even if
        /// Instance is first read from several threads.
        /// </summary>
        private static Lazy<ExcelQuickKeyAutomationActionMap> _instance = new Lazy<ExcelQuickKeyAutomationActionMap>(() => new ExcelQuickKeyAutomationActionMap());

        /// <summary>
        /// Returns the singleton instance of the ExcelQuickKeyAutomationActionMap
        /// </summary>
        public static ExcelQuickKeyAutomationActionMap Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// Intializes the cycle automation actions.  Should be called once per Context creation.
        /// </summary>
        public void Initialize(ExcelAutomationContext automationContext)
        {
            this._automationContext = automationContext;
            // The factory must receive the context before BuildRangeFormatCycles asks it for
            // actions, or those actions would be built without it.
            ExcelRangeFormatCycleAAFactory.Instance.Initialize(this._automationContext);
            BuildAutomationActions();
        }

        private void BuildAutomationActions()
        {
            // Uses the non-Try lookup, so the result is passed in without a found check, unlike
            // UpdateQuickKeyCycleSettings.
            this._zoomCycle = new ZoomCycleAutomationAction(this._automationContext, ExcelMiCycleManager.Instance.GetSingleCycleByName("ZoomCycle"));
            this.UpdateAutoColorSettings();
            this.BuildRangeFormatCycles();
        }

        /// <summary>
        /// Adapts the broadcast handler signature; the sender and the message are not used.
        /// </summary>
        private void BuildAutomationActions(object sender, MITEZA.PubSub.Message ignored)
        {
            this.BuildAutomationActions();
        }

        /// <summary>
        /// Returns the ZoomCycleAutomationAction instance for the current cycle configuration.
        /// </summary>
        public ZoomCycleAutomationAction ZoomCycle
        {
            get
            {
                // While the stored item stays null, every read of this getter rebuilds all
                // actions, not just the zoom action.
                if (StorageFolderWrapper.CheckIfStorageItemIsNull<string>("excelQuickKeyCycleSettings"))
                {
                    this.BuildAutomationActions();
                }
                return this._zoomCycle;
            }
        }

        public AutoColorSelectionAutomationAction AutoColorSelection
        {
            get
            {
                if (StorageFolderWrapper.CheckIfStorageItemIsNull<string>("autoColorSettings"))
                {
                    this.BuildAutomationActions();
                }
                return this._autoColorSelection;
            }
        }

        public AutoColorWorksheetAutomationAction AutoColorWorksheet
        {
            get
            {
                if (StorageFolderWrapper.CheckIfStorageItemIsNull<string>("autoColorSettings"))
                {
                    this.BuildAutomationActions();
                }
                return this._autoColorWorksheet;
            }
        }

        public AutoColorWorkbookAutomationAction AutoColorWorkbook
        {
            get
            {
                if (StorageFolderWrapper.CheckIfStorageItemIsNull<string>("autoColorSettings"))
                {
                    this.BuildAutomationActions();
                }
                return this._autoColorWorkbook;
            }
        }

        /// <summary>
        /// Returns an enumerable collection containing each of the RangeFormatCycleAutomationActions for the current cycle configuration.
        /// </summary>
        public Dictionary<string, RangeFormatCycleAutomationAction> CycleInstances
        {
            get
            {
                // The non-short-circuit | evaluates both storage checks. If either item is null, a
                // full rebuild replaces the map contents before the map is returned.
                if (StorageFolderWrapper.CheckIfStorageItemIsNull<string>("excelQuickKeyCycleSettings")
                    | StorageFolderWrapper.CheckIfStorageItemIsNull<string>("autoColorSettings"))
                {
                    this.BuildAutomationActions();
                }
                return this._cycleInstances;
            }
        }

        private void BuildRangeFormatCycles()
        {
            // Clearing first keeps Add from throwing on names already present from an earlier
            // build.
            this._cycleInstances.Clear();
            foreach (string cycleName in RangeFormatCycleNames)
            {
                RangeFormatCycleAutomationAction cycleAA;
                if (ExcelRangeFormatCycleAAFactory.Instance.TryGetAutomationAction(cycleName, out cycleAA))
                {
                    this._cycleInstances.Add(cycleName, cycleAA);
                }
            }
        }

        /// <summary>
        /// Handles the UpdatedMiCycle class event.  Generates a new collection of automation actions using the new cycle settings
        /// and updates them back to the main collection.
        /// </summary>
        private void UpdateQuickKeyCycleSettings(string quickkeyCycleName)
        {
            FormatCycle formatCycle;

            // A name the manager does not know is ignored, so the existing action for it stays in
            // place.
            if (ExcelMiCycleManager.Instance.TryGetSingleCycleByName(quickkeyCycleName, out formatCycle))
            {
                if (quickkeyCycleName == "ZoomCycle")
                {
                    this._zoomCycle = new ZoomCycleAutomationAction(this._automationContext, formatCycle);
                }
                else
                {
                    RangeFormatCycleAutomationAction newAction;
                    if (ExcelRangeFormatCycleAAFactory.Instance.TryGetAutomationAction(quickkeyCycleName, out newAction))
                    {
                        // Reading through the CycleInstances getter can trigger a full rebuild
                        // first. The indexer set then adds the entry or overwrites the one already
                        // stored under this name.
                        this.CycleInstances[quickkeyCycleName] = newAction;
                        RangeFormatCycleAutomationAction.ResetLastUsedCycleInfo(quickkeyCycleName);
                    }
                }
            }
        }

        private void UpdateAutoColorSettings()
        {
            // All three actions are built from the same AutoColorSettings value, read from the
            // manager at this moment.
            this._autoColorSelection = new AutoColorSelectionAutomationAction(this._automationContext, "AutoColorSelection", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
            this._autoColorWorksheet = new AutoColorWorksheetAutomationAction(this._automationContext, "AutoColorWorkSheet", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
            this._autoColorWorkbook = new AutoColorWorkbookAutomationAction(this._automationContext, "AutoColorWorkBook", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings);
        }

        /// <summary>
        /// Only writes the core setting; no action is rebuilt here.
        /// </summary>
        public void UpdateEnableFENDALIOQuickKeysSetting(bool updatedValue)
        {
            FENDALIO.Settings.CoreSettings.Instance.EnableFENDALIOQuickKeys = updatedValue;
        }
    }
}
