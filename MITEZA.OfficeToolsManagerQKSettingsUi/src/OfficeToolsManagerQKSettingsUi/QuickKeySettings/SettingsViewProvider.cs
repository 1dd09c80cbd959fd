/*
 * Chooses and builds the settings view for a quick key according to the Office application.
 * CreateProvider maps an application id to one of three concrete providers; callers then ask that
 * provider for a general settings view or a cycle settings view, passing the adapter, the PubSub
 * navigator and a close callback. A null provider or a null view means nothing is available, so
 * callers have to check for null.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities.Enums;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.PubSub;
using System.Collections.Generic;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;
using MITEZA.OfficeUi.Core;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    public abstract class SettingsViewProvider
    {
        public abstract BaseOfficeWPFHost CreateSettingsView(
            QuickKeyViewModel selectedQuickKey,
            List<QuickKeyViewModel> quickKeysList,
            IOfficeToolsManagerAdapter adapter,
            PubSubManager navigator,
            OTMPageViewModel.CloseDelegate onClose);

        /// <summary>
        /// Any application id other than Excel, PowerPoint and Word returns null instead of
        /// throwing.
        /// </summary>
        public static SettingsViewProvider CreateProvider(OfficeApplicationId appId)
        {
            SettingsViewProvider viewProvider = null;
            switch (appId)
            {
                case OfficeApplicationId.Excel:
                    viewProvider = new ExcelSettingsViewProvider();
                    break;
                case OfficeApplicationId.PowerPoint:
                    viewProvider = new PowerPointSettingsViewProvider();
                    break;
                case OfficeApplicationId.Word:
                    viewProvider = new WordSettingsViewProvider();
                    break;
            }

            return viewProvider;
        }

        /// <summary>
        /// Returns null unless a provider overrides it, so by default an application offers no
        /// cycle settings view.
        /// </summary>
        public virtual BaseOfficeWPFHost CreateCycleSettingsView(QuickKeyViewModel cycleQuickKey, IOfficeToolsManagerAdapter adapter,PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
        {
            return null;
        }
    }

    /// <summary>
    /// Word has no settings views, so both views are null for Word.
    /// </summary>
    class WordSettingsViewProvider : SettingsViewProvider
    {
        public override BaseOfficeWPFHost CreateSettingsView(QuickKeyViewModel selectedQuickKey, List<QuickKeyViewModel> quickKeysList, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, OTMPageViewModel.CloseDelegate onClose)
        {
            return null;
        }
    }
}
