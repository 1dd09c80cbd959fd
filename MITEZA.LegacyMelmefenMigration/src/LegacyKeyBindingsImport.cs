using System;
using System.Collections.Generic;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.Settings.QuickKeySettings;

namespace MITEZA.LegacyMelmefenMigration
{
    /// <summary>
    /// This class initializes import of legacy key bindings custom object and call to ImportLegacyData methods.
    /// It also seperates prop key binding object and custom key binding object and calls corresponding methods to migrate the data.
    /// </summary>
    public class LegacyKeyBindingsImport : LegacyImportBase
    {
        private List<LegacyKeyBindingData> LegacyCustomCycles = new List<LegacyKeyBindingData>();

        public LegacyKeyBindingsImport(List<LegacyKeyBindingData> LegacykeyBindings,
            List<LegacyKeyBindingData> LegacyCustomCycles) : base(LegacykeyBindings)
        {
            // This assignment runs after the base constructor has already called ImportLegacyData.
            // The cycle key import reads this field, so during that call it still holds the empty
            // initial list, not the argument.
            this.LegacyCustomCycles = LegacyCustomCycles;
            CheckLegacyCustomCycleBindings();
        }

        /// <summary>
        /// Split all key bindings into two categories proprietary and custom cycle. Also, calls corresponing functions
        /// </summary>
        protected override void ImportLegacyData()
        {
            // Proprietary bindings are imported before cycle bindings, so a cycle taking the same
            // key mask later clears the proprietary binding.
            LegacyQuickKeyMaskImport();
            LegacyCustomCycleKeyMaskImport();
        }
        private void LegacyQuickKeyMaskImport()
        {
            if (LegacyData != null)
            {
                foreach (var data in LegacyData)
                {
                    try
                    {
                        ProprietaryKeyBindingsImport(data);
                    }
                    catch (Exception ex)
                    {
                        FENDALIO.Logging.Logger.Default.Error(
                            $"Failed to Import \"{data.Name}\" Legacy Quick Key Combination" + ex.Message);
                    }
                }
            }
        }

        private void LegacyCustomCycleKeyMaskImport()
        {
            int commandId;
            if (LegacyCustomCycles != null)
            {
                foreach (var melmefenData in LegacyCustomCycles)
                {
                    if (melmefenData != null)
                    {
                        try
                        {
                            // A cycle key mask applies only if the cycle is already registered
                            // under an Excel command id. Otherwise it is reported as failed.
                            if (CustomCycleLookup.Instance.TryGetExcelCommandId(melmefenData.CommandID, out commandId))
                            {
                                keyBindingImport(commandId, CustomCycleBinding, melmefenData.keyMask);
                            }
                            else
                                _failedDataUi.Add(new LegacyKeyBindingUiModel(melmefenData.Name, melmefenData.TypeUi, melmefenData.keyMask));
                        }
                        catch (Exception ex)
                        {
                            FENDALIO.Logging.Logger.Default.Error(
                                $"Failed to Import \"{melmefenData.Name}\" Legacy Custom Cycle Key Combination" + ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates values updated in ImportLegacyData to local data cache
        /// </summary>
        protected override void UpdateLegacyData()
        {
            // Both Excel and PowerPoint bindings are saved, even if only one was changed.
            ExcelQuickKeyManager.Instance.SaveKeyBindingListToIsolatedStorage();
            PowerPointQuickKeyManager.Instance.SaveKeyBindingListToIsolatedStorage();
        }

        /// <summary>
        /// converts the melmefen given command in mi compatable commands and save based that key combination to the corresponding bindings
        /// </summary>
        /// <param name="legacyBinding"></param>
        private void ProprietaryKeyBindingsImport(LegacyKeyBindingData legacyBinding)
        {
            int miCommandId;
            //melmefen return type as Excel or ArrayOfKeyBindingData based on key is set by initial setup or not.
            if (legacyBinding.ApplicationName == "Excel" || legacyBinding.ApplicationName == "ArrayOfKeyBindingData")
            {
                if (LegacyConstants.ExcelMelmefenToMiQuickKeyCommandIdMap.TryGetValue(legacyBinding.CommandID, out miCommandId))
                {
                    // Disabled Excel commands are skipped without being recorded as failed. The
                    // indexer throws if the mapped id is missing from the dictionary.
                    if (ExcelKeyBindings[miCommandId].Enabled)
                    {
                        keyBindingImport(miCommandId, ExcelKeyBindings, legacyBinding.keyMask);
                    }
                }
                else
                {
                    _failedDataUi.Add(new LegacyKeyBindingUiModel(legacyBinding.Name, legacyBinding.TypeUi, legacyBinding.keyMask));
                }
            }
            else if (legacyBinding.ApplicationName == "PowerPoint")
            {
                if (LegacyConstants.PowerPointMelmefenToMiQuickKeyCommandIdMap.TryGetValue(legacyBinding.CommandID, out miCommandId))
                {
                    keyBindingImport(miCommandId, PowerPointKeyBindings, legacyBinding.keyMask);
                }
                else
                {
                    _failedDataUi.Add(new LegacyKeyBindingUiModel(legacyBinding.Name, legacyBinding.TypeUi, legacyBinding.keyMask));
                }
            }
            else 
            {
                FENDALIO.Logging.Logger.Default.Info("Key Binding's Application name not recognized");
            }
        }

        /// <summary>
        /// Updates key combination in Bindings dictionary key by commandId received.
        /// </summary>
        /// <param name="commandId"></param>
        /// <param name="keyBindings"></param>
        /// <param name="legacyKeyMask"></param>
        private void keyBindingImport(int commandId, IDictionary<int, QuickKeyBinding> keyBindings, string legacyKeyMask)
        {
            //check for collision
            if (legacyKeyMask != KeyCombination.EmptyKeyMask)
            {
                // Only the first other binding with the same mask is cleared, which assumes masks
                // were unique before. If the target command already holds this mask, it is cleared
                // and then set again.
                foreach (var keyBinding in keyBindings.Values)
                {
                    if (keyBinding.KeyMask == legacyKeyMask)
                    {
                        keyBinding.KeyMask = KeyCombination.EmptyKeyMask;
                        break;
                    }
                }
            }

            // save data to binding dictionary
            keyBindings[commandId].KeyMask = legacyKeyMask;
        }
        /// <summary>
        /// check if any or cutom has same mapping as any of proprietary key binding. If so, it overwrites old one.
        /// </summary>
        private void CheckLegacyCustomCycleBindings()
        {
            if (LegacyCustomCycles != null)
            {
                foreach (var cycle in LegacyCustomCycles)
                {
                    if (cycle.ApplicationName == "Excel")
                    {
                        // This runs after the base constructor, so it clears proprietary Excel
                        // bindings that a cycle's mask would clash with.
                        int MICommandId = CoreSettings.Instance.GetQuickKeyCommandID(ExcelKeyBindings, cycle.keyMask);

                        //MICommandId 0 corresponds to either cancel or unknown key binding value, better to ignore it.
                        if (MICommandId > 0)
                        {
                            ExcelKeyBindings[MICommandId].KeyMask = KeyCombination.EmptyKeyMask;
                        }
                    }
                }
            }
        }
    }
}
