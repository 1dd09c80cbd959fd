/*
 * Picks the PowerPoint quick-key settings view that matches the selected quick key's command id.
 * CreateSettingsView switches on CommandId and hands off to one of four private factories. Each
 * factory builds a specific WPF host and passes on the adapter, navigator and close callback.
 * Horizontal and vertical variants of a command share one view. The two shape-size commands get
 * the whole quick-key list, so both are edited on one form. A null selection or an unmatched id
 * returns null, so callers must handle a missing view.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.Menus;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeUi.Core;
using System.Collections.Generic;
using MITEZA.PubSub;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    internal class PowerPointSettingsViewProvider : SettingsViewProvider
    {
        public override BaseOfficeWPFHost CreateSettingsView(QuickKeyViewModel selectedQuickKey, List<QuickKeyViewModel> quickKeysList, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
        {
            BaseOfficeWPFHost result = null;

            // Returning null here means the quick-key list is never read when nothing is selected.
            if (selectedQuickKey != null)
            {
                switch (selectedQuickKey.CommandId)
                {
                    // Both distribution commands open the same view, which receives the selected
                    // key so it can tell which direction it is editing.
                    case (int)CommandId.PPHorizontalDistributionCycle:
                    case (int)CommandId.PPVerticalDistributionCycle:
                        result = CreateDistributionCycleView(selectedQuickKey, adapter, navigator, onClose);
                        break;
                    // Either shape-size command opens the combined view, built from the list
                    // rather than from the selected key.
                    case (int)CommandId.PPDecreaseShapeSize:
                    case (int)CommandId.PPIncreaseShapeSize:
                        result = CreateShapeSizeView(quickKeysList, adapter, navigator, onClose);
                        break;
                    case (int)CommandId.PPSwapPositions:
                        result = CreateSwapPositionsView(selectedQuickKey, adapter, navigator, onClose);
                        break;
                    case (int)CommandId.PPResizeAndDistributeHorizontal:
                    case (int)CommandId.PPResizeAndDistributeVertical:
                        result = CreateResizeAndDistributeView(selectedQuickKey, adapter, navigator, onClose);
                        break;
                }
            }

            return result;
        }

        private BaseOfficeWPFHost CreateShapeSizeView(List<QuickKeyViewModel> quickKeysList, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
        {
            // Find returns null when no entry has the command id, and that null is passed to the
            // view unchanged. quickKeysList itself must not be null, or this line throws.
            QuickKeyViewModel decreaseShapeSizeQK = quickKeysList.Find(x => x.CommandId == (int)CommandId.PPDecreaseShapeSize);
            QuickKeyViewModel increaseShapeSizeQK = quickKeysList.Find(x => x.CommandId == (int)CommandId.PPIncreaseShapeSize);

            var settingsView = new QuickKeySettings.PowerPoint.ShapeSize.IncreaseDecreaseShapeSizeView(
                decreaseShapeSizeQK,
                increaseShapeSizeQK,
                adapter,
                navigator,
                onClose
                );

            return settingsView;
        }

        /// <summary>
        /// Called for both the horizontal and the vertical distribution command, whatever the
        /// parameter name says.
        /// </summary>
        private BaseOfficeWPFHost CreateDistributionCycleView(QuickKeyViewModel horizontalDistributionCycle, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
        {
            var settingsView = new QuickKeySettings.PowerPoint.Alignment.DistributionCycleView(horizontalDistributionCycle, adapter, navigator, onClose);

            return settingsView;
        }
        private BaseOfficeWPFHost CreateSwapPositionsView(QuickKeyViewModel SwapPositions, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
        {
            var settingsView = new QuickKeySettings.PowerPoint.SwapPositionsView(SwapPositions, adapter, navigator, onClose);

            return settingsView;
        }
        private BaseOfficeWPFHost CreateResizeAndDistributeView(QuickKeyViewModel resizeAndDistribute, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
        {
            // Fully qualified because this view lives under the PowerPoint namespace, not under
            // QuickKeySettings.
            var settingsView = new MITEZA.OfficeToolsManagerQKSettingsUi.PowerPoint.ResizeAndDistribute.ResizeAndDistributeCycleView(resizeAndDistribute, adapter, navigator, onClose);

            return settingsView;
        }
    }
}
