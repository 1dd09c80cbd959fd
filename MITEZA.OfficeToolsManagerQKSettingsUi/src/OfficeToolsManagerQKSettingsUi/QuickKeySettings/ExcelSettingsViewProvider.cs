/*
 * Maps an Excel quick key's numeric CommandId to the WPF settings host that edits it.
 * CreateSettingsView is the entry point: it handles the zoom-in/zoom-out pair, the launch-website
 * commands and the wrap-if commands itself, and hands every other command to
 * CreateCycleSettingsView, which switches over the cycle command IDs. Each private Create method
 * builds one view and passes the quick key, the adapter, the PubSubManager navigator and the close
 * delegate through to it unchanged. A command ID that matches neither switch yields null, so
 * callers must be ready to receive no view.
 */
using System.Collections.Generic;
using MITEZA.PubSub;
using MITEZA.OfficeUi.Core;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.WrapIf;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Zoom;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.Alignment;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.ColorCycleSettings;
using MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings.Excel.PreviewCycle;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.AutoColor;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.LaunchWebsite;
using static MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels.OTMPageViewModel;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.QuickKeySettings
{
    public class ExcelSettingsViewProvider : SettingsViewProvider
    {
        /// <summary>
        /// These IDs are compared against QuickKeyViewModel.CommandId in the two switches below, so
        /// each value must equal the CommandId the quick key list carries for that command. A
        /// constant that appears in neither switch opens no view.
        /// </summary>
        private const int ZOOM_OUT_ID = 7;
        private const int ZOOM_IN_ID = 8;
        private const int WRAP_IF_IS_ERROR = 19;
        private const int WRAP_IS_ZERO = 20;
        private const int BLUEBLACK_CYCLE_ID = 27;
        private const int FONT_COLOR_CYCLE_ID = 28;
        private const int NUMBER_FORMAT_CYCLE_ID = 29;
        private const int PERCENT_CYCLE_ID = 32;
        private const int CHARACTER_CASE_CYCLE_ID = 37;
        private const int HORIZONTAL_ALIGNMENT_ID = 38;
        private const int FILL_COLOR_CYCLE_ID = 39;
        private const int UNDERLINE_CYCLE_ID = 41;
        private const int VERTICAL_ALIGNMENT_ID = 42;
        private const int ZOOM_CYCLE_ID = 49;
        private const int COLUMNWIDTH_CYCLE_ID = 50;
        private const int ROW_HEIGHT_CYCLE_ID = 51;
        private const int MULTIPLE_FORMAT_CYCLE_ID = 55;
        private const int FONT_CYCLE_ID = 62;
        private const int YEAR_CELL_CYCLE = 63;
        private const int AUTOCOLOR_MY_LEAGUE = 72;
        private const int AUTOCOLOR_CORPORATE = 73;
        private const int AUTOCOLOR_SELECTED_CORPORATE = 74;
        private const int LAUNCH_WEBSITE_MY_PROJECTS_ID = 239;
        private const int LAUNCH_WEBSITE_MY_LEAGUE_ID = 240;
        private const int LAUNCH_WEBSITE_CORPORATE_ID = 241;
        private const int WRAP_IF_ERROR = 257;

        /// <summary>
        /// Chooses the cycle editor for one quick key and returns null when its CommandId has no
        /// case here. cycleQuickKey.CommandId is read straight away, so a null quick key throws
        /// NullReferenceException instead of returning null.
        /// </summary>
        public override BaseOfficeWPFHost CreateCycleSettingsView(QuickKeyViewModel cycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            BaseOfficeWPFHost cycleView = null;
            // Several commands share a view class. Underline and font name use PreviewCycleView,
            // and blue/black, font colour and fill colour use ColorCycleView. In each shared case
            // a string key passed by the Create method tells the instances apart.
            switch (cycleQuickKey.CommandId)
            {
                case HORIZONTAL_ALIGNMENT_ID:
                    cycleView = CreateHorizontalAlignmentCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case VERTICAL_ALIGNMENT_ID:
                    cycleView = CreateVerticalAlignmentCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case ZOOM_CYCLE_ID:
                    cycleView = CreateZoomCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case PERCENT_CYCLE_ID:
                    cycleView = CreatePercentCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case YEAR_CELL_CYCLE:
                    cycleView = CreateYearCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case ROW_HEIGHT_CYCLE_ID:
                    cycleView = CreateRowHeightCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case UNDERLINE_CYCLE_ID:
                    cycleView = CreatUnderlineCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case BLUEBLACK_CYCLE_ID:
                    cycleView = CreateBlueBlackCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case FONT_COLOR_CYCLE_ID:
                    cycleView = CreateFontColorCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case FILL_COLOR_CYCLE_ID:
                    cycleView = CreateFillColorCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case FONT_CYCLE_ID:
                    cycleView = CreateFontNameCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case CHARACTER_CASE_CYCLE_ID:
                    cycleView = CreatCharacterCaseCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case NUMBER_FORMAT_CYCLE_ID:
                    cycleView = CreatNumberCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case MULTIPLE_FORMAT_CYCLE_ID:
                    cycleView = CreatMultipleCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                case COLUMNWIDTH_CYCLE_ID:
                    cycleView = CreatColumnWidthCycleSettingsView(cycleQuickKey, adapter, navigator, onClose);
                    break;
                // All three auto-colour IDs fall through to the same AutoColorCycleView. That view
                // receives the quick key itself, so it can tell from its CommandId which of the
                // three it is editing.
                case AUTOCOLOR_MY_LEAGUE:
                case AUTOCOLOR_CORPORATE:
                case AUTOCOLOR_SELECTED_CORPORATE:
                    cycleView = CreateColorCycleView(cycleQuickKey, adapter, navigator, onClose);
                    break;
            }

            // Stays null for any CommandId not listed above, for example ZOOM_IN_ID, which is
            // handled only by CreateSettingsView.
            return cycleView;

        }

        /// <summary>
        /// Main dispatcher. A null selectedQuickKey returns null without touching quickKeysList.
        /// Otherwise the CommandId picks a dedicated editor, and any other ID falls to the cycle
        /// editors.
        /// </summary>
        public override BaseOfficeWPFHost CreateSettingsView(QuickKeyViewModel selectedQuickKey, List<QuickKeyViewModel> quickKeysList,  IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            BaseOfficeWPFHost activeSettingView = null;
            if (selectedQuickKey != null)
            {
                switch (selectedQuickKey.CommandId)
                {
                    // Zoom in and zoom out are edited together in one view, so either command
                    // opens the same editor. That editor is built from the list rather than from
                    // selectedQuickKey.
                    case ZOOM_OUT_ID:
                    case ZOOM_IN_ID:
                        activeSettingView = CreateZoomSettingsView(quickKeysList,adapter, navigator, onClose);
                        break;
                    // The three launch-website commands share one view. Its view model receives
                    // selectedQuickKey, which keeps the commands apart.
                    case LAUNCH_WEBSITE_MY_PROJECTS_ID:
                    case LAUNCH_WEBSITE_MY_LEAGUE_ID:
                    case LAUNCH_WEBSITE_CORPORATE_ID:
                        activeSettingView = CreateLaunchWebsiteSettingsView(selectedQuickKey, adapter, navigator, onClose);
                        break;
                    // The three wrap commands share WrapIfView and differ only in the WrapIfEnum
                    // value passed along. For example, WRAP_IF_ERROR gives WrapIfEnum.WrapIfError.
                    case WRAP_IS_ZERO:
                        activeSettingView = CreateWrapIfView(selectedQuickKey, WrapIfEnum.WrapIsZero, adapter, navigator, onClose);
                        break;
                    case WRAP_IF_IS_ERROR:
                        activeSettingView = CreateWrapIfView(selectedQuickKey, WrapIfEnum.WrapIfIsError, adapter, navigator, onClose);
                        break;
                    case WRAP_IF_ERROR:
                        activeSettingView = CreateWrapIfView(selectedQuickKey, WrapIfEnum.WrapIfError, adapter, navigator, onClose);
                        break;

                    default:
                        // Passes on the list's entry with the same CommandId, not
                        // selectedQuickKey. If the list holds no such entry, Find returns null and
                        // CreateCycleSettingsView then reads CommandId from that null.
                        QuickKeyViewModel cycleQuickKeyViewModel = quickKeysList.Find(x => x.CommandId == selectedQuickKey.CommandId);
                        activeSettingView = CreateCycleSettingsView(cycleQuickKeyViewModel, adapter, navigator, onClose);
                        break;
                        
                }
            }
            // Null when selectedQuickKey is null or when CreateCycleSettingsView has no case for
            // the command.
            return activeSettingView;
        }
        BaseOfficeWPFHost CreateColorCycleView(QuickKeyViewModel AutoColorQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new AutoColorCycleView(AutoColorQuickKey, adapter, navigator, onClose);
        }
        BaseOfficeWPFHost CreateVerticalAlignmentCycleSettingsView(QuickKeyViewModel VerticalAlignmentCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new VerticalAlignmentCycleView(VerticalAlignmentCycleQuickKey, adapter, navigator, onClose);
        }
        BaseOfficeWPFHost CreateHorizontalAlignmentCycleSettingsView(QuickKeyViewModel HorizontalAlignmentCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new HorizontalAlignmentCycleView(HorizontalAlignmentCycleQuickKey, adapter, navigator, onClose);
        }

        /// <summary>
        /// List.Find returns the first match or null. Either quick key can therefore reach
        /// IncreaseDecreaseZoomView as null if the list lacks that command. The zoom-in key is
        /// passed before the zoom-out key.
        /// </summary>
        BaseOfficeWPFHost CreateZoomSettingsView(List<QuickKeyViewModel> quickKeysList, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            var zoomInQuickKey = quickKeysList.Find(x => x.CommandId == ZOOM_IN_ID);
            var zoomOutQuickKey = quickKeysList.Find(x => x.CommandId == ZOOM_OUT_ID);
            return new IncreaseDecreaseZoomView(zoomInQuickKey, zoomOutQuickKey, adapter, navigator, onClose);
        }
        BaseOfficeWPFHost CreateZoomCycleSettingsView(QuickKeyViewModel ZoomCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new ZoomCycleView(ZoomCycleQuickKey, adapter, navigator, onClose);
        }

        BaseOfficeWPFHost CreatePercentCycleSettingsView(QuickKeyViewModel PercentCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new PercentCycleView(PercentCycleQuickKey, adapter, navigator, onClose);
        }

        BaseOfficeWPFHost CreateYearCycleSettingsView(QuickKeyViewModel YearCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new YearCycleView(YearCycleQuickKey, adapter, navigator, onClose);
        }
        BaseOfficeWPFHost CreateRowHeightCycleSettingsView(QuickKeyViewModel RowHeightCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new RowHeightCycleView(RowHeightCycleQuickKey, adapter, navigator, onClose);
        }

        /// <summary>
        /// The string "UnderlineCycle" is what sets this PreviewCycleView apart from the font-name
        /// one built by CreateFontNameCycleSettingsView.
        /// </summary>
        BaseOfficeWPFHost CreatUnderlineCycleSettingsView(QuickKeyViewModel UnderlineCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new PreviewCycleView(UnderlineCycleQuickKey, adapter,"UnderlineCycle", navigator, onClose);
        }
        /// <summary>
        /// The three colour cycles share ColorCycleView. The literal "BlueBlackCycle",
        /// "FontColorCycle" or "FillColorCycle" is the only argument that differs between them.
        /// </summary>
        BaseOfficeWPFHost CreateBlueBlackCycleSettingsView(QuickKeyViewModel BlueBlackCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new ColorCycleView(BlueBlackCycleQuickKey, adapter, "BlueBlackCycle", navigator, onClose);
        }
        BaseOfficeWPFHost CreateFontColorCycleSettingsView(QuickKeyViewModel FontColorCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new ColorCycleView(FontColorCycleQuickKey, adapter, "FontColorCycle", navigator, onClose);
        }
        BaseOfficeWPFHost CreateFillColorCycleSettingsView(QuickKeyViewModel FillColorCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new ColorCycleView(FillColorCycleQuickKey, adapter, "FillColorCycle", navigator, onClose);
        }
        BaseOfficeWPFHost CreateFontNameCycleSettingsView(QuickKeyViewModel FontNameCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new PreviewCycleView(FontNameCycleQuickKey, adapter,"FontNameCycle", navigator, onClose);
        }

        BaseOfficeWPFHost CreatCharacterCaseCycleSettingsView(QuickKeyViewModel CharacterCaseCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new CharacterCaseCycleView(CharacterCaseCycleQuickKey, adapter, navigator, onClose);
        }

        BaseOfficeWPFHost CreatNumberCycleSettingsView(QuickKeyViewModel NumberCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new NumberFormatCycleView(NumberCycleQuickKey, adapter, navigator, onClose);
        }
        BaseOfficeWPFHost CreatMultipleCycleSettingsView(QuickKeyViewModel MultipleCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new MultipleCycleView(MultipleCycleQuickKey, adapter, navigator, onClose);
        }
        BaseOfficeWPFHost CreatColumnWidthCycleSettingsView(QuickKeyViewModel ColumnWidthCycleQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new ColumnWidthCycleView(ColumnWidthCycleQuickKey, adapter, navigator, onClose);
        }

        /// <summary>
        /// Unlike the cycle views, this view and WrapIfView get no constructor arguments. Their
        /// view model is attached through DataContext in an object initializer, after the view's
        /// constructor has run.
        /// </summary>
        BaseOfficeWPFHost CreateLaunchWebsiteSettingsView(QuickKeyViewModel selectedQuickKey, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new LaunchWebsiteView { DataContext = new LaunchWebsiteViewModel(adapter, selectedQuickKey, navigator, onClose) };
        }
        /// <summary>
        /// The WrapIfEnum chosen in CreateSettingsView reaches only the view model, not the view.
        /// </summary>
        BaseOfficeWPFHost CreateWrapIfView(QuickKeyViewModel selectedQuickKey, WrapIfEnum wrapIfEnum, IOfficeToolsManagerAdapter adapter, PubSubManager navigator, CloseDelegate onClose)
        {
            return new WrapIfView() { DataContext = new WrapIfViewModel(adapter, selectedQuickKey, wrapIfEnum, navigator, onClose) };
        }
    }
}
