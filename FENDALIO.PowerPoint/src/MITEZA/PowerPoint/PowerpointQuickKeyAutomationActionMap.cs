using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Settings;
using MITEZA.CommandRouter;
using MITEZA.PowerPointAutomation;
using MITEZA.PowerPointLayoutApi;
using MITEZA.PubSub;
using System;
using System.Collections.Generic;

namespace MITEZA.PowerPoint
{
    /// <summary>
    /// This singleton class is a mapping bewteen between a quickkey name and the related automation actions
    /// </summary>
    public class PowerpointQuickKeyAutomationActionMap
    {
        /// <summary>
        /// The context for the automation actions
        /// </summary>
        private PowerPointAutomationContext _automationContext = null;

        /// <summary>
        /// The set of automation action instances by cycle name
        /// </summary>
        private Dictionary<string, ShapeFormatCycleAutomationAction> _cycleInstances = new Dictionary<string, ShapeFormatCycleAutomationAction>();

        /// <summary>
        /// constructor of PowerpointQuickKeyAutomationActionMap
        /// </summary>
        private PowerpointQuickKeyAutomationActionMap()
        {
           // Any change to a single cycle in the cycle manager swaps in a fresh action for that
           // quick key, so edits apply without a full rebuild.
           PowerpointCycleManager.Instance.SingleMiCycleUpdated += UpdateQuickKeyCycleSettings;

            // After a settings import, all four layout cycles are rebuilt from the newly imported
            // cycle definitions.
            PubSubManager.SubscribeToBroadcast("General:SettingsImported", BuildShapeRangeFormatCycles);
        }

        /// <summary>
        /// Gets the singleton
        /// </summary>
        public static PowerpointQuickKeyAutomationActionMap Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// We need to have a context for the quickkeys actions map that we define.  
        /// This is booted up at plugin start then this map is enumerated when each application event occurs, setting the context the the target settings will be chosen as applied.
        /// </summary>
        /// <param name="automationContext">The context for automated actions to occur</param>
        public void Initialize(PowerPointAutomationContext automationContext)
        {
            // The context must be stored before the first build, because every action instance is
            // constructed with it; a build before Initialize passes a null context.
            _automationContext = automationContext;

            BuildShapeRangeFormatCycles();
        }

        /// <summary>
        /// Gets the set of cycle instances, keyed by the cycle name
        /// </summary>
        public Dictionary<string, ShapeFormatCycleAutomationAction> CycleInstances
        {
            get
            {
                //  If storage item is null (import clears the storage each time), rebuild the cycles before returning them
                if(FENDALIO.Settings.StorageFolderWrapper.CheckIfStorageItemIsNull<string>("pptQuickKeyCycleSettings"))
                {
                    // When the quick-key storage item is empty, which is how an import leaves it,
                    // the cycles are rebuilt here before the dictionary is handed out. Callers
                    // therefore always receive the current instances.
                    BuildShapeRangeFormatCycles();
                }

                return _cycleInstances;
            }
        }

        /// <summary>
        /// Build the shape format cycle instances based on the PowerpointCycleManager settings.
        /// This also clears out the existing instances before rebuilding.
        /// </summary>
        public void BuildShapeRangeFormatCycles()
        {
            // Clearing first is required because Add throws on a duplicate key, and this method
            // runs again on every import.
            _cycleInstances.Clear();

            // Each key must match the name passed to the cycle manager and to the action.
            // UpdateQuickKeyCycleSettings finds entries by that same name.
            _cycleInstances.Add("VerticalDistributionCycle", new ShapeFormatCycleAutomationAction(_automationContext,
                "VerticalDistributionCycle", "LAYOUT",
                PowerpointCycleManager.Instance.GetSingleCycleByName("VerticalDistributionCycle"), false));

            _cycleInstances.Add("HorizontalDistributionCycle", new ShapeFormatCycleAutomationAction(_automationContext,
                "HorizontalDistributionCycle", "LAYOUT",
                PowerpointCycleManager.Instance.GetSingleCycleByName("HorizontalDistributionCycle"), false));

            _cycleInstances.Add("HorizontalResizeAndDistribute", new ShapeFormatCycleAutomationAction(_automationContext,
                "HorizontalResizeAndDistribute", "LAYOUT",
                 PowerpointCycleManager.Instance.GetSingleCycleByName("HorizontalResizeAndDistribute"), false));

            _cycleInstances.Add("VerticalResizeAndDistribute", new ShapeFormatCycleAutomationAction(_automationContext,
                "VerticalResizeAndDistribute", "LAYOUT",
                 PowerpointCycleManager.Instance.GetSingleCycleByName("VerticalResizeAndDistribute"), false));
        }

        #region Events

        /// <summary>
        /// This could be more elegant, however, it's not a very complex process
        /// </summary>
        /// <param name="sender">Publisher of this event</param>
        /// <param name="msg">Body and other valuable event related things </param>
        public void BuildShapeRangeFormatCycles(object sender, Message msg)
        {
            BuildShapeRangeFormatCycles();
        }

        /// <summary>
        /// Only names already in the map are replaced; a cycle updated in the manager under any
        /// other name is ignored. The activity id and category are carried over from the old
        /// instance.
        /// </summary>
        public void UpdateQuickKeyCycleSettings(string quickkeyCycleName)
        {
            FormatCycle updatedCycleCommand;
            ShapeFormatCycleAutomationAction oldActionInstance;
            if (PowerpointCycleManager.Instance.TryGetSingleCycleByName(quickkeyCycleName, out updatedCycleCommand))
            {
                if (CycleInstances.TryGetValue(quickkeyCycleName, out oldActionInstance))
                {
                    // Going through CycleInstances may rebuild the map before this assignment
                    // runs, and the assignment then replaces the freshly built entry.
                    CycleInstances[quickkeyCycleName] = new ShapeFormatCycleAutomationAction(_automationContext, oldActionInstance.ActivityTypeId, oldActionInstance.ActivityCategory, updatedCycleCommand, false);
                    //RESET LASTUSEDFORMATS INFO 
                    ShapeFormatCycleAutomationAction.ResetLastUsedCycleInfo(quickkeyCycleName);
                }
            }
        }

        /// <summary>
        /// Writes straight through to the shared core settings; nothing in this map reads the
        /// value.
        /// </summary>
        public void UpdateEnableFENDALIOQuickKeysSetting(bool updatedValue)
        {
            CoreSettings.Instance.EnableFENDALIOQuickKeys = updatedValue;
        }
        #endregion Events

        //
        // Because we're using Lazy<> here, we'll get the benefits of complete lazy initialization and it will also be thread-safe.
        // Lazy<> defaults to thread safety, so we need not explicity declare it as thread-safe, unless we want something else
        //
        private static Lazy<PowerpointQuickKeyAutomationActionMap> _instance = new Lazy<PowerpointQuickKeyAutomationActionMap>(() => new PowerpointQuickKeyAutomationActionMap());
    }
}
