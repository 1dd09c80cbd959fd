/*
 * Supplies the PowerPoint side of the shared tools-manager base class: fixed lookup tables keyed
 * by integer command id (captions, long descriptions, short descriptions, filter categories),
 * small id sets (commands with settings, recommended tools), and live values read from singletons.
 * Each table and set is built anew on every read, so editing a returned collection never changes
 * what the next read returns. This class holds no settings of its own. The quick-key flag and the
 * two shape-size steps pass straight through to CoreSettings, while default bindings, the Empower
 * flag and cycle settings come from the PowerPoint quick-key and cycle manager singletons. Only
 * the default bindings are cached, in a static field filled on the first read.
 */
using MITEZA.Localization;
using FENDALIO.Settings;
using MITEZA.OfficeToolsManagerApi;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.PowerPointWrappers;
using MITEZA.Settings.QuickKeySettings;

namespace MITEZA.PowerPointOfficeToolsManagerApi
{
    /// <summary>
    /// Supplies the PowerPoint-specific tables the shared tools manager base class needs: captions,
    /// categories, descriptions, short descriptions, commands with settings, recommended tools,
    /// filter categories, default bindings, cycle settings and resize steps. Every table is keyed
    /// by the integer command id, so a command added to one table usually needs a matching entry in
    /// the others.
    /// </summary>
    public class PowerPointOfficeToolsManagerAdapter : OfficeToolsManagerAdapter
    {
        /// <summary>
        /// Kept from construction as given; no null check is made here.
        /// </summary>
        private ApplicationWrapper _application;
        /// <summary>
        /// Static, so the cached default bindings are shared by every adapter instance in the
        /// process, not held per instance.
        /// </summary>
        private static Dictionary<int, QuickKeyBinding> _defaultKeyBindings;


        /// <summary>
        /// Stores the application wrapper as passed; nothing else is set up here.
        /// </summary>
        public PowerPointOfficeToolsManagerAdapter(ApplicationWrapper application)
        {
            // Every other member builds its result from constant command ids and ResourceStrings
            // properties, or reads a static singleton (CoreSettings, PowerPointQuickKeyManager,
            // PowerpointCycleManager). Two adapters built with different wrappers therefore return
            // the same tables, flags, managers and step values, and a change made through one
            // adapter is seen by the other. A null wrapper is accepted here without an exception,
            // because the constructor only assigns it.
            _application = application;
        }


        /// <summary>
        /// Fixed identifier the base class uses to tell this adapter from the adapters for other
        /// Office applications. It must stay constant for PowerPoint.
        /// </summary>
        public override int OfficeApplicationType
        {
            // The getter takes no input and reads no field or singleton, so it returns the same
            // value for every instance and every call, whatever the settings hold, and it cannot
            // throw. The base class gets the value through this override, not through a
            // constructor argument. Changing the literal therefore changes how this adapter is
            // identified wherever the type is compared, while every table below stays as it is.
            get
            {
                // Kept as a literal; code that compares against this type has to use the same
                // value.
                return 1;
            }
        }


        /// <summary>
        /// Writes straight through to the CoreSettings singleton, so the flag has no local copy and
        /// every reader sees a change at once.
        /// </summary>
        public override bool EnableQuickKeys
        {
            // Each read goes through CoreSettings.Instance again rather than through a stored
            // reference. The value is whatever the settings singleton holds at that moment,
            // including changes made by code that never touches this adapter. Only the PowerPoint
            // flag is involved: this adapter reads and writes no other quick-key flag, so a flag
            // kept for another host has no effect on what this getter returns.
            get
            {
                // The stored bool is returned as is, with no default, fallback or combination with
                // other settings. False from CoreSettings means false here, even while key
                // bindings or cycle settings are still available from the other members.
                return CoreSettings.Instance.EnableFENDALIOQuickKeysForPPT;
            }
            // The setter writes every time. Assigning the value already stored still performs the
            // write on CoreSettings, and nothing here compares the old and new values or raises an
            // event. Whether that write persists the flag or notifies listeners is decided inside
            // CoreSettings, not in this adapter, so code that must react to a toggle cannot rely
            // on this property to tell it.
            set
            {
                // The getter reads this same member, so a read right after the assignment returns
                // the new value, whether it goes through this adapter or through CoreSettings
                // directly. There is no second copy that could fall out of step.
                CoreSettings.Instance.EnableFENDALIOQuickKeysForPPT = value;
            }
        }

        /// <summary>
        /// A new dictionary is built on every get, so callers may change the result without
        /// affecting later reads. A duplicate key in the initializer makes Dictionary.Add throw
        /// ArgumentException when the property is read, not at compile time.
        /// </summary>
        protected override Dictionary<int, string> CommandIdToCaption
        {
            // Builds the caption table from constant command ids and ResourceStrings properties,
            // reading every property again on each get, so a caller that holds an earlier
            // dictionary keeps the strings it was built with. Three Excel chart ids
            // (LaunchChartBuilder, EditChart and RefreshChart) are mixed in, so lookups by those
            // ids succeed in this PowerPoint table. A command without an entry has no caption key:
            // the indexer throws KeyNotFoundException for it, and TryGetValue returns false. A new
            // entry can go anywhere in the initializer, because order has no effect on lookup by
            // key.
            get
            {
                // Excel command ids share this int key space with the PowerPoint ids. An Excel id
                // that equals a PowerPoint id would throw here on the duplicate key.
                return new Dictionary<int, string>()
                {
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsPicture, ResourceStrings.PPT_OfficeToolsManager_PasteRangeAsPicture },
                    { FENDALIO.Interfaces.PowerPointCommandIds.GoToSource, ResourceStrings.PPT_OfficeToolsManager_GoToSource },
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdateSelection, ResourceStrings.PPT_OfficeToolsManager_UpdateSelection },
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdatePresentation, ResourceStrings.PPT_OfficeToolsManager_UpdatePresentation },
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdateSlide, ResourceStrings.PPT_OfficeToolsManager_UpdateSlide},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsText, ResourceStrings.PPT_OfficeToolsManager_PasteRangeAsText},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsTable, ResourceStrings.PPT_OfficeToolsManager_PasteRangeAsTable},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsChart, ResourceStrings.PPT_OfficeToolsManager_PasteRangeAsChart},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsDefault, ResourceStrings.PPT_OfficeToolsManager_PasteRangeAsDefault},
                    { FENDALIO.Interfaces.PowerPointCommandIds.CopySizeOrPosition, ResourceStrings.PPT_OfficeToolsManager_CopySizeOrPosition },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteSizeOrPosition, ResourceStrings.PPT_OfficeToolsManager_PasteSizeOrPosition },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteSize, ResourceStrings.PPT_OfficeToolsManager_PasteSize},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PastePositionMidpoint, ResourceStrings.PPT_OfficeToolsManager_PastePositionMidpoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteTopAndLeft, ResourceStrings.PPT_OfficeToolsManager_PasteTopAndLeft},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteTop, ResourceStrings.PPT_OfficeToolsManager_PasteTop},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteVerticalMidpoint, ResourceStrings.PPT_OfficeToolsManager_PasteVerticalMidpoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteBottom, ResourceStrings.PPT_OfficeToolsManager_PasteBottom},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteLeft, ResourceStrings.PPT_OfficeToolsManager_PasteLeft},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteHorizontalMidpoint, ResourceStrings.PPT_OfficeToolsManager_PasteHorizontalMidpoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRight, ResourceStrings.PPT_OfficeToolsManager_PasteRight},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteHeight, ResourceStrings.PPT_OfficeToolsManager_PasteHeight},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteWidth, ResourceStrings.PPT_OfficeToolsManager_PasteWidth},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MatchSize, ResourceStrings.PPT_OfficeToolsManager_MatchSize},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MatchHeight, ResourceStrings.PPT_OfficeToolsManager_MatchHeight},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MatchWidth, ResourceStrings.PPT_OfficeToolsManager_MatchWidth},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteToSelectedSlides, ResourceStrings.PPT_OfficeToolsManager_PasteToSelectedSlides},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NextTextPlaceholder, ResourceStrings.PPT_OfficeToolsManager_NextTextPlaceholder},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PreviousTextPlaceholder, ResourceStrings.PPT_OfficeToolsManager_PreviousTextPlaceholder},
                    { FENDALIO.Interfaces.PowerPointCommandIds.OpenLayoutTools, ResourceStrings.PPT_OfficeToolsManager_OpenLayoutTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.OpenPropertiesDialog, ResourceStrings.PPT_OfficeToolsManager_OpenPropertiesDialog},
                    { FENDALIO.Interfaces.PowerPointCommandIds.IncreaseShapeSize, ResourceStrings.PPT_OfficeToolsManager_IncreaseShapeSize},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DecreaseShapeSize, ResourceStrings.PPT_OfficeToolsManager_DecreaseShapeSize},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksPresentation, ResourceStrings.PPT_OfficeToolsManager_HighlightLinksPresentation},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksSelection, ResourceStrings.PPT_OfficeToolsManager_HighlightLinksSelection},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksSlides, ResourceStrings.PPT_OfficeToolsManager_HighlightLinksSlides},
                    { FENDALIO.Interfaces.PowerPointCommandIds.RemoveHighlightedLinksFromPresentation, ResourceStrings.PPT_OfficeToolsManager_RemoveHighlightedLinksFromPresentation},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MoveSlidesNotesToASlide, ResourceStrings.PPT_OfficeToolsManager_MoveSlidesNotesToASlide},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DeleteAllSlidesNotes, ResourceStrings.PPT_OfficeToolsManager_DeleteAllSlidesNotes},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointAddSection, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointAddSection},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointBold, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointBold},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCenterText, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCenterText},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCloseWindow, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCloseWindow},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCopy, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCopy},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCopyFormat, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCopyFormat},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCreateNewPresentation, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCreateNewPresentation},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCut, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCut},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDecreaseFontSize, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointDecreaseFontSize},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDeleteWordToLeft, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointDeleteWordToLeft},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDuplicatePresentation, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointDuplicatePresentation},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDuplicateSelectedShapes, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointDuplicateSelectedShapes},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointFind, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointFind},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointFontProperties, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointFontProperties},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointIncreaseFontSize, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointIncreaseFontSize},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointInsertHyperlink, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointInsertHyperlink},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointInsertNewSlide, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointInsertNewSlide},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointItalics, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointItalics},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointLeftAlignText, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointLeftAlignText},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveDownOneParagraph, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveDownOneParagraph},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveLeftOneWord, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveLeftOneWord},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveRightOneWord, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveRightOneWord},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveToEnd, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveToEnd},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveToStart, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveToStart},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveUpOneParagraph, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveUpOneParagraph},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointOpenFile, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointOpenFile},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPaste, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointPaste},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPasteFormat, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointPasteFormat},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPasteSpecial, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointPasteSpecial},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPrint, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointPrint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointQuit, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointQuit},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointRedo, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointRedo},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointReplace, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointReplace},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointRightAlignText, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointRightAlignText},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSave, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSave},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectAll, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSelectAll},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectLeftOneWord, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSelectLeftOneWord},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectRightOneWord, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSelectRightOneWord},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectToEnd, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSelectToEnd},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectToStart, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSelectToStart},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointUnderline, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointUnderline},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointUndo, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointUndo},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointGroupObjects, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointGroupObjects},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointUngroupObjects, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointUngroupObjects},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointResetTextFormatting, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointResetTextFormatting},
                    { FENDALIO.Interfaces.PowerPointCommandIds.SwapPositions, ResourceStrings.PPT_OfficeToolsManager_SwapPositions},
                    { FENDALIO.Interfaces.PowerPointCommandIds.LaunchLinkedItemManager, ResourceStrings.PPT_OfficeToolsManager_LaunchLinkedItemManager},
                    { FENDALIO.Interfaces.PowerPointCommandIds.OfficeToolsManager, ResourceStrings.PPT_OfficeToolsManager_OfficeToolsManager},
                    { FENDALIO.Interfaces.PowerPointCommandIds.VerticalDistributionCycle, ResourceStrings.PPT_OfficeToolsManager_VerticalDistributionCycle},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HorizontalDistributionCycle, ResourceStrings.PPT_OfficeToolsManager_HorizontalDistributionCycle},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UnlinkSelection, ResourceStrings.PPT_OfficeToolsManager_UnlinkSelection},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UnlinkSlide, ResourceStrings.PPT_OfficeToolsManager_UnlinkSlide},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UnlinkPresentation, ResourceStrings.PPT_OfficeToolsManager_UnlinkPresentation},
                    { FENDALIO.Interfaces.PowerPointCommandIds.SelectNextLinkedItem, ResourceStrings.PPT_OfficeToolsManager_SelectNextLinkedItem},
                    { FENDALIO.Interfaces.PowerPointCommandIds.SelectPreviousLinkedItem, ResourceStrings.PPT_OfficeToolsManager_SelectPreviousLinkedItem},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointBringObjectToFront, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointBringObjectToFront},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointBringObjectForward, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointBringObjectForward},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSendObjectBackward, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSendObjectBackward},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSendObjectToBack, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSendObjectToBack},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointHeaderFooter},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter2, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointHeaderFooter2},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter3, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointHeaderFooter3},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter4, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointHeaderFooter4},
                    { FENDALIO.Interfaces.PowerPointCommandIds.CustomPaste, ResourceStrings.PPT_OfficeToolsManager_CustomPaste },
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdateSmart, ResourceStrings.PPT_OfficeToolsManager_UpdateSmart },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteFormat, ResourceStrings.PPT_OfficeToolsManager_PasteFormat },

                    { FENDALIO.Interfaces.PowerPointCommandIds.LaunchSetScale, ResourceStrings.PPT_OfficeToolsManager_SetScale },

                    { FENDALIO.Interfaces.ExcelCommandIds.LaunchChartBuilder, ResourceStrings.Excel_OfficeToolsManager_LaunchChartBuilder},
                    { FENDALIO.Interfaces.ExcelCommandIds.EditChart, ResourceStrings.Excel_OfficeToolsManager_EditChartCaption },
                    { FENDALIO.Interfaces.ExcelCommandIds.RefreshChart, ResourceStrings.Excel_OfficeToolsManager_RefreshChartCaption },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteColor, ResourceStrings.PPT_OfficeToolsManager_PasteColor },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteAlignment, ResourceStrings.PPT_OfficeToolsManager_PasteAlignment },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteMargin, ResourceStrings.PPT_OfficeToolsManager_PasteMargin },
                    { FENDALIO.Interfaces.PowerPointCommandIds.VerticalResizeAndDistribute, ResourceStrings.PPT_OfficeToolsManager_VerticalResizeAndDistribute },
                    { FENDALIO.Interfaces.PowerPointCommandIds.HorizontalResizeAndDistribute, ResourceStrings.PPT_OfficeToolsManager_HorizontalResizeAndDistribute},

                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerFavorites, ResourceStrings.PPT_OfficeToolsManager_EmpowerFavorites },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerPresentation, ResourceStrings.PPT_OfficeToolsManager_EmpowerPresentation },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerSlides, ResourceStrings.PPT_OfficeToolsManager_EmpowerSlides },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerIcons, ResourceStrings.PPT_OfficeToolsManager_EmpowerIcons },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerImages, ResourceStrings.PPT_OfficeToolsManager_EmpowerImages },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerTextElements, ResourceStrings.PPT_OfficeToolsManager_EmpowerTextElements },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerChart, ResourceStrings.PPT_OfficeToolsManager_EmpowerChart },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerTable, ResourceStrings.PPT_OfficeToolsManager_EmpowerTable },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerAgenda, ResourceStrings.PPT_OfficeToolsManager_EmpowerAgenda },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerDesignCheck, ResourceStrings.PPT_OfficeToolsManager_EmpowerDesignCheck },

                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeHorizontally, ResourceStrings.PPT_OfficeToolsManager_DistributeHorizontally },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeHorizontallyEdgeToEdge, ResourceStrings.PPT_OfficeToolsManager_DistributeHorizontallyEdgeToEdge },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeToSlideHorizontally, ResourceStrings.PPT_OfficeToolsManager_DistributeToSlideHorizontally },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeVertically, ResourceStrings.PPT_OfficeToolsManager_DistributeVertically },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeVerticallyEdgeToEdge, ResourceStrings.PPT_OfficeToolsManager_DistributeVerticallyEdgeToEdge },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeToSlideVertically, ResourceStrings.PPT_OfficeToolsManager_DistributeToSlideVertically },

                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeLeft, ResourceStrings.PPT_OfficeToolsManager_AlignLeft },
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeCenter, ResourceStrings.PPT_OfficeToolsManager_AlignCenter },
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeRight, ResourceStrings.PPT_OfficeToolsManager_AlignRight },
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeTop, ResourceStrings.PPT_OfficeToolsManager_AlignTop },
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeMiddle, ResourceStrings.PPT_OfficeToolsManager_AlignMiddle },
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeBottom, ResourceStrings.PPT_OfficeToolsManager_AlignBottom },
                };
            }
        }

        /// <summary>
        /// Maps each command to its filter categories. The values are combined with bitwise OR, so
        /// one command can belong to several categories at once. For example, Bold is
        /// TextFormatting | BasicEditingCommands | NativePowerPoint and shows under each of those
        /// filters.
        /// </summary>
        protected override Dictionary<int, FENDALIO.Interfaces.QuickKeyCategoryIds> CommandIdToCategoryMap
        {
            // Custom tools carry one category each. Every command whose id name starts with
            // NativePowerPoint adds the NativePowerPoint member, and the basic ones (Bold, Copy,
            // Save and similar) also add BasicEditingCommands. For example, NativePowerPointCut is
            // ClipboardTools | BasicEditingCommands | NativePowerPoint, and
            // NativePowerPointGroupObjects is ObjectFormattingTools | NativePowerPoint. The three
            // Excel chart ids map to Tools, which GetFilterCategories always keeps. The Empower*
            // ids map to EmpowerEdit, which it drops when Empower is disabled. No entry here uses
            // Results, RecentTools or RecommendedTools.
            get
            {
                // Rebuilt on every read, like the caption table, and it throws on a duplicate
                // command id.
                return new Dictionary<int, FENDALIO.Interfaces.QuickKeyCategoryIds>()
                {
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsPicture, FENDALIO.Interfaces.QuickKeyCategoryIds.WorkflowTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.GoToSource, FENDALIO.Interfaces.QuickKeyCategoryIds.WorkflowTools },
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdateSelection, FENDALIO.Interfaces.QuickKeyCategoryIds.WorkflowTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdatePresentation, FENDALIO.Interfaces.QuickKeyCategoryIds.WorkflowTools },
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdateSlide, FENDALIO.Interfaces.QuickKeyCategoryIds.WorkflowTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsText, FENDALIO.Interfaces.QuickKeyCategoryIds.WorkflowTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsTable, FENDALIO.Interfaces.QuickKeyCategoryIds.WorkflowTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsChart, FENDALIO.Interfaces.QuickKeyCategoryIds.WorkflowTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsDefault, FENDALIO.Interfaces.QuickKeyCategoryIds.WorkflowTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdateSmart, FENDALIO.Interfaces.QuickKeyCategoryIds.WorkflowTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.CopySizeOrPosition, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteSizeOrPosition, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteSize, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteTopAndLeft, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteTop, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PastePositionMidpoint, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteVerticalMidpoint, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteBottom, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteLeft, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteHorizontalMidpoint, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRight, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteHeight, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteWidth, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MatchSize, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MatchHeight, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MatchWidth, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteToSelectedSlides, FENDALIO.Interfaces.QuickKeyCategoryIds.ClipboardTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NextTextPlaceholder, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PreviousTextPlaceholder, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation},
                    { FENDALIO.Interfaces.PowerPointCommandIds.OpenLayoutTools, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.OpenPropertiesDialog, FENDALIO.Interfaces.QuickKeyCategoryIds.MultiSlideTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.IncreaseShapeSize, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DecreaseShapeSize, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.SwapPositions, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.LaunchLinkedItemManager, FENDALIO.Interfaces.QuickKeyCategoryIds.CompanionLinking},
                    { FENDALIO.Interfaces.PowerPointCommandIds.OfficeToolsManager, FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.VerticalDistributionCycle, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HorizontalDistributionCycle, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UnlinkSelection, FENDALIO.Interfaces.QuickKeyCategoryIds.CompanionLinking},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UnlinkSlide, FENDALIO.Interfaces.QuickKeyCategoryIds.CompanionLinking},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UnlinkPresentation, FENDALIO.Interfaces.QuickKeyCategoryIds.CompanionLinking},
                    { FENDALIO.Interfaces.PowerPointCommandIds.SelectNextLinkedItem, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation},
                    { FENDALIO.Interfaces.PowerPointCommandIds.SelectPreviousLinkedItem, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation},
                    { FENDALIO.Interfaces.PowerPointCommandIds.CustomPaste, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksPresentation, FENDALIO.Interfaces.QuickKeyCategoryIds.CompanionLinking},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksSelection, FENDALIO.Interfaces.QuickKeyCategoryIds.CompanionLinking},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksSlides, FENDALIO.Interfaces.QuickKeyCategoryIds.CompanionLinking},
                    { FENDALIO.Interfaces.PowerPointCommandIds.RemoveHighlightedLinksFromPresentation, FENDALIO.Interfaces.QuickKeyCategoryIds.CompanionLinking},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MoveSlidesNotesToASlide, FENDALIO.Interfaces.QuickKeyCategoryIds.MultiSlideTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DeleteAllSlidesNotes, FENDALIO.Interfaces.QuickKeyCategoryIds.MultiSlideTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteFormat, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteColor, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteAlignment, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteMargin, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HorizontalResizeAndDistribute, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.VerticalResizeAndDistribute, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},

                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointAddSection, FENDALIO.Interfaces.QuickKeyCategoryIds.MultiSlideTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDecreaseFontSize, FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDuplicateSelectedShapes, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointFontProperties, FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointIncreaseFontSize, FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPasteSpecial, FENDALIO.Interfaces.QuickKeyCategoryIds.ClipboardTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointGroupObjects, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointUngroupObjects, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointResetTextFormatting, FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointBringObjectToFront, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointBringObjectForward, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSendObjectBackward, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSendObjectToBack, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter, FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter2, FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter3, FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter4, FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointBold, FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCenterText, FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCloseWindow, FENDALIO.Interfaces.QuickKeyCategoryIds.FileCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCopy, FENDALIO.Interfaces.QuickKeyCategoryIds.ClipboardTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCopyFormat, FENDALIO.Interfaces.QuickKeyCategoryIds.ClipboardTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCreateNewPresentation, FENDALIO.Interfaces.QuickKeyCategoryIds.FileCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDuplicatePresentation, FENDALIO.Interfaces.QuickKeyCategoryIds.FileCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCut, FENDALIO.Interfaces.QuickKeyCategoryIds.ClipboardTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDeleteWordToLeft, FENDALIO.Interfaces.QuickKeyCategoryIds.MultiSlideTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointFind, FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointInsertHyperlink, FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointInsertNewSlide, FENDALIO.Interfaces.QuickKeyCategoryIds.MultiSlideTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointItalics, FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointLeftAlignText, FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveDownOneParagraph, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveLeftOneWord, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveRightOneWord, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveToEnd, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveToStart, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveUpOneParagraph, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointOpenFile, FENDALIO.Interfaces.QuickKeyCategoryIds.FileCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPaste, FENDALIO.Interfaces.QuickKeyCategoryIds.ClipboardTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPasteFormat, FENDALIO.Interfaces.QuickKeyCategoryIds.ClipboardTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPrint, FENDALIO.Interfaces.QuickKeyCategoryIds.FileCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointQuit, FENDALIO.Interfaces.QuickKeyCategoryIds.FileCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointRedo, FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointReplace, FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointRightAlignText, FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSave, FENDALIO.Interfaces.QuickKeyCategoryIds.FileCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectAll, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectLeftOneWord, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectRightOneWord, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectToEnd, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectToStart, FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointUnderline, FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointUndo, FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools | FENDALIO.Interfaces.QuickKeyCategoryIds.BasicEditingCommands | FENDALIO.Interfaces.QuickKeyCategoryIds.NativePowerPoint},
                    { FENDALIO.Interfaces.ExcelCommandIds.LaunchChartBuilder, FENDALIO.Interfaces.QuickKeyCategoryIds.Tools},
                    { FENDALIO.Interfaces.ExcelCommandIds.EditChart, FENDALIO.Interfaces.QuickKeyCategoryIds.Tools},
                    { FENDALIO.Interfaces.ExcelCommandIds.RefreshChart, FENDALIO.Interfaces.QuickKeyCategoryIds.Tools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerFavorites, FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit},
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerPresentation, FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit},
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerSlides, FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit},
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerIcons, FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit},
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerImages, FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit},
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerTextElements, FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit},
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerChart, FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit},
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerTable, FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit},
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerAgenda, FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit},
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerDesignCheck, FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit},

                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeHorizontally, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeHorizontallyEdgeToEdge, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeToSlideHorizontally, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeVertically, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeVerticallyEdgeToEdge, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeToSlideVertically, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},

                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeLeft, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeCenter, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeRight, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeTop, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeMiddle, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeBottom, FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools}
                };
            }
        }

        /// <summary>
        /// Long descriptions keyed by command id. The resource names do not always mirror the
        /// command names (RemoveHighlightedLinksFromPresentation uses
        /// RemoveHighlightLinksFromPresentationDesc), so match entries by key, not by string name.
        /// </summary>
        protected override Dictionary<int, string> CommandIdToDescriptionMap
        {
            // Several more resource names differ from their command names. MoveSlidesNotesToASlide
            // uses MoveSlidesNotesToSlideDesc, DeleteAllSlidesNotes uses DeleteAllSlideNotesDesc
            // and UnlinkSelection uses UnlinkSelectedLinksDesc. NativePowerPointBringObjectToFront
            // uses BringObjectFrontDesc, NativePowerPointSendObjectToBack uses SendObjectBackDesc,
            // LaunchSetScale uses SetScaleDesc, and the Excel LaunchChartBuilder uses
            // LaunchChartbuilderDesc. Entries are not in the same order as in the caption table;
            // for example, PasteRangeAsChart comes before PasteRangeAsTable. Lookups by key are
            // unaffected, and nothing should depend on the enumeration order of the returned
            // dictionary.
            get
            {
                // A new instance on each get; a repeated key throws ArgumentException when the
                // property is read.
                return new Dictionary<int, string>()
                {
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsPicture, ResourceStrings.PPT_OfficeToolsManager_PasteRangeAsPictureDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.GoToSource, ResourceStrings.PPT_OfficeToolsManager_GoToSourceDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdateSelection, ResourceStrings.PPT_OfficeToolsManager_UpdateSelectionDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdatePresentation, ResourceStrings.PPT_OfficeToolsManager_UpdatePresentationDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdateSlide, ResourceStrings.PPT_OfficeToolsManager_UpdateSlideDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsText, ResourceStrings.PPT_OfficeToolsManager_PasteRangeAsTextDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsChart, ResourceStrings.PPT_OfficeToolsManager_PasteRangeAsChartDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsTable, ResourceStrings.PPT_OfficeToolsManager_PasteRangeAsTableDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRangeAsDefault, ResourceStrings.PPT_OfficeToolsManager_PasteRangeAsDefaultDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdateSmart, ResourceStrings.PPT_OfficeToolsManager_UpdateSmartDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.CopySizeOrPosition, ResourceStrings.PPT_OfficeToolsManager_CopySizeOrPositionDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteSizeOrPosition, ResourceStrings.PPT_OfficeToolsManager_PasteSizeOrPositionDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteSize, ResourceStrings.PPT_OfficeToolsManager_PasteSizeDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteTopAndLeft, ResourceStrings.PPT_OfficeToolsManager_PasteTopAndLeftDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PastePositionMidpoint, ResourceStrings.PPT_OfficeToolsManager_PastePositionMidpointDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteTop, ResourceStrings.PPT_OfficeToolsManager_PasteTopDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteVerticalMidpoint, ResourceStrings.PPT_OfficeToolsManager_PasteVerticalMidpointDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteBottom, ResourceStrings.PPT_OfficeToolsManager_PasteBottomDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteLeft, ResourceStrings.PPT_OfficeToolsManager_PasteLeftDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteHorizontalMidpoint, ResourceStrings.PPT_OfficeToolsManager_PasteHorizontalMidpointDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteRight, ResourceStrings.PPT_OfficeToolsManager_PasteRightDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteHeight, ResourceStrings.PPT_OfficeToolsManager_PasteHeightDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteWidth, ResourceStrings.PPT_OfficeToolsManager_PasteWidthDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MatchSize, ResourceStrings.PPT_OfficeToolsManager_MatchSizeDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MatchHeight, ResourceStrings.PPT_OfficeToolsManager_MatchHeightDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MatchWidth, ResourceStrings.PPT_OfficeToolsManager_MatchWidthDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteToSelectedSlides, ResourceStrings.PPT_OfficeToolsManager_PasteToSelectedSlidesDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NextTextPlaceholder, ResourceStrings.PPT_OfficeToolsManager_NextTextPlaceholderDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PreviousTextPlaceholder, ResourceStrings.PPT_OfficeToolsManager_PreviousTextPlaceholderDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.OpenLayoutTools, ResourceStrings.PPT_OfficeToolsManager_OpenLayoutToolsDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.OpenPropertiesDialog, ResourceStrings.PPT_OfficeToolsManager_OpenPropertiesDialogDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.IncreaseShapeSize, ResourceStrings.PPT_OfficeToolsManager_IncreaseShapeSizeDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DecreaseShapeSize, ResourceStrings.PPT_OfficeToolsManager_DecreaseShapeSizeDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.SwapPositions, ResourceStrings.PPT_OfficeToolsManager_SwapPositionsDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.LaunchLinkedItemManager, ResourceStrings.PPT_OfficeToolsManager_LaunchLinkedItemManagerDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.OfficeToolsManager, ResourceStrings.PPT_OfficeToolsManager_OfficeToolsManagerDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.VerticalDistributionCycle, ResourceStrings.PPT_OfficeToolsManager_VerticalDistributionCycleDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HorizontalDistributionCycle, ResourceStrings.PPT_OfficeToolsManager_HorizontalDistributionCycleDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.LaunchSetScale, ResourceStrings.PPT_OfficeToolsManager_SetScaleDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksPresentation, ResourceStrings.PPT_OfficeToolsManager_HighlightLinksPresentationDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksSelection, ResourceStrings.PPT_OfficeToolsManager_HighlightLinksSelectionDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksSlides, ResourceStrings.PPT_OfficeToolsManager_HighlightLinksSlidesDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.RemoveHighlightedLinksFromPresentation, ResourceStrings.PPT_OfficeToolsManager_RemoveHighlightLinksFromPresentationDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.MoveSlidesNotesToASlide, ResourceStrings.PPT_OfficeToolsManager_MoveSlidesNotesToSlideDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.DeleteAllSlidesNotes, ResourceStrings.PPT_OfficeToolsManager_DeleteAllSlideNotesDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteFormat, ResourceStrings.PPT_OfficeToolsManager_PasteFormatDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointAddSection, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointAddSectionDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointBold, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointBoldDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCenterText, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCenterTextDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCloseWindow, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCloseWindowDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCopy, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCopyDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCopyFormat, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCopyFormatDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCreateNewPresentation, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCreateNewPresentationDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointCut, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointCutDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDecreaseFontSize, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointDecreaseFontSizeDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDeleteWordToLeft, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointDeleteWordToLeftDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDuplicatePresentation, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointDuplicatePresentationDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointDuplicateSelectedShapes, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointDuplicateSelectedShapesDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointFind, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointFindDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointFontProperties, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointFontPropertiesDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointIncreaseFontSize, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointIncreaseFontSizeDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointInsertHyperlink, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointInsertHyperlinkDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointInsertNewSlide, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointInsertNewSlideDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointItalics, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointItalicsDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointLeftAlignText, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointLeftAlignTextDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveDownOneParagraph, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveDownOneParagraphDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveLeftOneWord, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveLeftOneWordDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveRightOneWord, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveRightOneWordDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveToEnd, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveToEndDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveToStart, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveToStartDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointMoveUpOneParagraph, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointMoveUpOneParagraphDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointOpenFile, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointOpenFileDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPaste, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointPasteDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPasteFormat, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointPasteFormatDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPasteSpecial, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointPasteSpecialDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointPrint, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointPrintDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointQuit, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointQuitDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointRedo, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointRedoDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointReplace, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointReplaceDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointRightAlignText, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointRightAlignTextDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSave, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSaveDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectAll, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSelectAllDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectLeftOneWord, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSelectLeftOneWordDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectRightOneWord, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSelectRightOneWordDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectToEnd, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSelectToEndDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSelectToStart, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSelectToStartDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointUnderline, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointUnderlineDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointUndo, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointUndoDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointGroupObjects, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointGroupObjectsDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointUngroupObjects, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointUngroupObjectsDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointResetTextFormatting, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointResetTextFormattingDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UnlinkSelection, ResourceStrings.PPT_OfficeToolsManager_UnlinkSelectedLinksDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UnlinkSlide, ResourceStrings.PPT_OfficeToolsManager_UnlinkSlideLinksDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UnlinkPresentation, ResourceStrings.PPT_OfficeToolsManager_UnlinkPresentationLinksDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.SelectNextLinkedItem, ResourceStrings.PPT_OfficeToolsManager_SelectNextLinkedItemDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.SelectPreviousLinkedItem, ResourceStrings.PPT_OfficeToolsManager_SelectPreviousLinkedItemDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointBringObjectToFront, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointBringObjectFrontDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointBringObjectForward, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointBringObjectForwardDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSendObjectBackward, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSendObjectBackwardDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointSendObjectToBack, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointSendObjectBackDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointHeaderFooterDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter2, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointHeaderFooter2Desc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter3, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointHeaderFooter3Desc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativePowerPointHeaderFooter4, ResourceStrings.PPT_OfficeToolsManager_NativePowerPointHeaderFooter4Desc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.CustomPaste, ResourceStrings.PPT_OfficeToolsManager_CustomPasteDesc },

                    { FENDALIO.Interfaces.ExcelCommandIds.LaunchChartBuilder, ResourceStrings.Excel_OfficeToolsManager_LaunchChartbuilderDesc},
                    { FENDALIO.Interfaces.ExcelCommandIds.EditChart, ResourceStrings.Excel_OfficeToolsManager_EditChartDesc},
                    { FENDALIO.Interfaces.ExcelCommandIds.RefreshChart, ResourceStrings.Excel_OfficeToolsManager_RefreshChartDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteColor, ResourceStrings.PPT_OfficeToolsManager_PasteColorDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteAlignment, ResourceStrings.PPT_OfficeToolsManager_PasteAlignmentDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteMargin, ResourceStrings.PPT_OfficeToolsManager_PasteMarginDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.HorizontalResizeAndDistribute, ResourceStrings.PPT_OfficeToolsManager_HorizontalResizeAndDistributeDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.VerticalResizeAndDistribute, ResourceStrings.PPT_OfficeToolsManager_VerticalResizeAndDistributeDesc},

                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerFavorites, ResourceStrings.PPT_OfficeToolsManager_EmpowerFavoritesDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerPresentation, ResourceStrings.PPT_OfficeToolsManager_EmpowerPresentationDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerSlides, ResourceStrings.PPT_OfficeToolsManager_EmpowerSlidesDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerIcons, ResourceStrings.PPT_OfficeToolsManager_EmpowerIconsDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerImages, ResourceStrings.PPT_OfficeToolsManager_EmpowerImagesDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerTextElements, ResourceStrings.PPT_OfficeToolsManager_EmpowerTextElementsDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerChart, ResourceStrings.PPT_OfficeToolsManager_EmpowerChartDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerTable, ResourceStrings.PPT_OfficeToolsManager_EmpowerTableDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerAgenda, ResourceStrings.PPT_OfficeToolsManager_EmpowerAgendaDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.EmpowerDesignCheck, ResourceStrings.PPT_OfficeToolsManager_EmpowerDesignCheckDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeHorizontally, ResourceStrings.PPT_OfficeToolsManager_DistributeHorizontallyDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeHorizontallyEdgeToEdge, ResourceStrings.PPT_OfficeToolsManager_DistributeHorizontallyEdgeToEdgeDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeToSlideHorizontally, ResourceStrings.PPT_OfficeToolsManager_DistributeToSlideHorizontallyDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeVertically, ResourceStrings.PPT_OfficeToolsManager_DistributeVerticallyDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeVerticallyEdgeToEdge, ResourceStrings.PPT_OfficeToolsManager_DistributeVerticallyEdgeToEdgeDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.DistributeToSlideVertically, ResourceStrings.PPT_OfficeToolsManager_DistributeToSlideVerticallyDesc },

                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeLeft, ResourceStrings.PPT_OfficeToolsManager_AlignLeftDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeCenter, ResourceStrings.PPT_OfficeToolsManager_AlignCenterDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeRight, ResourceStrings.PPT_OfficeToolsManager_AlignRightDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeTop, ResourceStrings.PPT_OfficeToolsManager_AlignTopDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeMiddle, ResourceStrings.PPT_OfficeToolsManager_AlignMiddleDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.NativeAlignShapeBottom, ResourceStrings.PPT_OfficeToolsManager_AlignBottomDesc }
                    
                };
            }
        }

        /// <summary>
        /// Short descriptions exist only for the same five ids that GetRecommendedToolIds returns.
        /// Keep the two sets in step when a recommended tool is added or removed.
        /// </summary>
        protected override Dictionary<int, string> CommandIdToShortDescriptionMap
        {
            // Any command id not listed here is absent, so the indexer throws KeyNotFoundException
            // for it and TryGetValue returns false; how a missing short description is handled is
            // left to the base class. The resource names carry a _ShortDesc suffix and do not all
            // mirror the command name: CopySizeOrPosition maps to CopySizePosition_ShortDesc. As
            // with the larger tables, the dictionary is rebuilt on each get, so ResourceStrings is
            // read again each time.
            get
            {
                // The five entries are in the same order as in GetRecommendedToolIds:
                // CopySizeOrPosition, HighlightLinksPresentation, PasteSizeOrPosition,
                // SwapPositions, UpdateSmart. Comparing the two lists line by line is a quick
                // check that they still match. Each of these ids also has a caption, a long
                // description and a category in the larger tables above.
                return new Dictionary<int, string>()
                {
                    { FENDALIO.Interfaces.PowerPointCommandIds.CopySizeOrPosition, ResourceStrings.PPT_OfficeToolsManager_CopySizePosition_ShortDesc },
                    { FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksPresentation, ResourceStrings.PPT_OfficeToolsManager_HighlightLinksPresentation_ShortDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.PasteSizeOrPosition, ResourceStrings.PPT_OfficeToolsManager_PasteSizeOrPosition_ShortDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.SwapPositions, ResourceStrings.PPT_OfficeToolsManager_SwapPositions_ShortDesc},
                    { FENDALIO.Interfaces.PowerPointCommandIds.UpdateSmart, ResourceStrings.PPT_OfficeToolsManager_UpdateSmart_ShortDesc}
                };
            }
        }

        /// <summary>
        /// Commands whose quick keys carry their own settings. Each of these has a backing value
        /// elsewhere in this adapter, such as the resize steps or the cycle settings JSON. A
        /// HashSet silently ignores a repeated id, unlike the dictionaries above.
        /// </summary>
        protected override HashSet<int> QuickKeysWithSettings
        {
            // Of the seven ids, only IncreaseShapeSize and DecreaseShapeSize have a matching
            // setting member in this class, namely IncreaseShapeSizeBy and DecreaseShapeSizeBy.
            // The two distribution cycles, the two resize-and-distribute commands and
            // SwapPositions have no dedicated property here. Within this class, QuickKeySettings
            // and CycleManager are the members that expose cycle data. A fresh set is returned on
            // every read, so adding an id to a returned set does not give that command settings on
            // later reads.
            get
            {
                // Order has no meaning in a HashSet, and membership tests such as Contains take
                // constant time on average. SwapPositions is the only id in both this set and
                // GetRecommendedToolIds, so removing it from one list leaves it in the other. All
                // seven ids also appear in the caption, description and category tables; none is
                // an Excel id or a NativePowerPoint command.
                return new HashSet<int>() 
                { 
                    FENDALIO.Interfaces.PowerPointCommandIds.DecreaseShapeSize, 
                    FENDALIO.Interfaces.PowerPointCommandIds.HorizontalDistributionCycle, 
                    FENDALIO.Interfaces.PowerPointCommandIds.IncreaseShapeSize, 
                    FENDALIO.Interfaces.PowerPointCommandIds.SwapPositions, 
                    FENDALIO.Interfaces.PowerPointCommandIds.VerticalDistributionCycle,
                    FENDALIO.Interfaces.PowerPointCommandIds.HorizontalResizeAndDistribute,
                    FENDALIO.Interfaces.PowerPointCommandIds.VerticalResizeAndDistribute
                };
            }
        }

        /// <summary>
        /// Built lazily on the first read and then cached in the static field for the life of the
        /// process. Later changes to the manager's default bindings are not picked up after the
        /// first read.
        /// </summary>
        public override Dictionary<int, QuickKeyBinding> DefaultKeyBindings
        {
            // The dictionary is keyed by each binding's CommandId, the same int id used by the
            // tables above, so a command's default binding is found with that id. If
            // GetDefaultKeyBindings returns null, reading BindingsList throws
            // NullReferenceException, and a null BindingsList makes ToDictionary throw
            // ArgumentNullException; in both cases the field stays null. The cached dictionary
            // itself is handed out, so a caller that adds, removes or replaces an entry changes
            // the defaults seen by every later read and by every adapter in the process.
            get
            {
                // ToDictionary throws ArgumentException if two default bindings share a CommandId,
                // and then nothing is cached, so the next read tries again.
                if (_defaultKeyBindings == null)
                    _defaultKeyBindings = PowerPointQuickKeyManager.Instance.GetDefaultKeyBindings().BindingsList.ToDictionary(binding => binding.CommandId);
                // An empty BindingsList yields an empty but non-null dictionary, which passes the
                // null check on later reads and stays cached; only a null field triggers a
                // rebuild. For example, if the first read finds three bindings, a three-entry
                // dictionary is cached. Every later read returns that same object, even if the
                // manager's list later holds more bindings.
                return _defaultKeyBindings;
            }
        }

        /// <summary>
        /// Returns the shared PowerPoint singleton, not a per-adapter manager.
        /// </summary>
        public override QuickKeyManager QuickKeyManager
        {
            // Each read returns PowerPointQuickKeyManager.Instance, the same object that
            // DefaultKeyBindings and GetFilterCategories consult. The manager given to the base
            // class, the default bindings and the Empower check therefore all come from one
            // source. Nothing is stored in the adapter, so if the Instance property ever returns a
            // different object, the next read follows it.
            get
            {
                // The singleton is returned typed as QuickKeyManager, so callers of this property
                // see only that type's members. The Empower check in GetFilterCategories goes
                // through PowerPointQuickKeyManager.Instance directly rather than through this
                // property.
                return PowerPointQuickKeyManager.Instance;
            }
        }

        /// <summary>
        /// A new list is built on each call, so removing EmpowerEdit below never changes the result
        /// of a later call made after Empower is enabled.
        /// </summary>
        protected override List<FENDALIO.Interfaces.QuickKeyCategoryIds> GetFilterCategories()
        {
            // The result keeps this order, with Results, RecentTools and RecommendedTools first
            // and SupportAccessibilityTools last. With Empower enabled, all 13 categories are
            // returned. With it disabled, EmpowerEdit is removed, Tools is followed directly by
            // ClipboardTools, and 12 are left. BasicEditingCommands and NativePowerPoint, which
            // the category table uses, are not in this list. Of NativePowerPointBold's three
            // members, only TextFormatting appears here.
            List<FENDALIO.Interfaces.QuickKeyCategoryIds> filterCategories =
                new List<FENDALIO.Interfaces.QuickKeyCategoryIds>() 
                { 
                    FENDALIO.Interfaces.QuickKeyCategoryIds.Results, 
                    FENDALIO.Interfaces.QuickKeyCategoryIds.RecentTools, 
                    FENDALIO.Interfaces.QuickKeyCategoryIds.RecommendedTools,
                    FENDALIO.Interfaces.QuickKeyCategoryIds.Tools,
                    FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit, 
                    FENDALIO.Interfaces.QuickKeyCategoryIds.ClipboardTools,
                    FENDALIO.Interfaces.QuickKeyCategoryIds.MultiSlideTools, 
                    FENDALIO.Interfaces.QuickKeyCategoryIds.TextFormatting,
                    FENDALIO.Interfaces.QuickKeyCategoryIds.ObjectFormattingTools,
                    FENDALIO.Interfaces.QuickKeyCategoryIds.CompanionLinking, 
                    FENDALIO.Interfaces.QuickKeyCategoryIds.Navigation, 
                    FENDALIO.Interfaces.QuickKeyCategoryIds.FileCommands,
                    FENDALIO.Interfaces.QuickKeyCategoryIds.SupportAccessibilityTools
                };

            // EmpowerEdit is listed only when Empower is enabled. Otherwise its filter would be
            // offered even though those commands cannot be used.
            if (!PowerPointQuickKeyManager.Instance.IsEmpowerEnabled)
            {
                // Remove deletes the first match and returns false without error if the item is
                // absent.
                filterCategories.Remove(FENDALIO.Interfaces.QuickKeyCategoryIds.EmpowerEdit);
            }

            // The Empower check above runs on every call, so the list reflects IsEmpowerEnabled at
            // the moment of the call. If Empower is switched on or off afterwards, only a new call
            // picks up the change. The list is not stored anywhere in this class, so the caller is
            // its only holder and may reorder or trim it freely.
            return filterCategories;
        }

        /// <summary>
        /// Returns a fresh set each call. The same ids back the short-description table.
        /// </summary>
        protected override HashSet<int> GetRecommendedToolIds()
        {
            // Every id in this set also has a caption, a long description, a short description and
            // a category in the tables above. None of them is tagged RecommendedTools in
            // CommandIdToCategoryMap, so this set is the only place in this class that names
            // recommended tools. In the category table, UpdateSmart sits under WorkflowTools,
            // HighlightLinksPresentation under CompanionLinking, and the other three under
            // ObjectFormattingTools.
            return new HashSet<int>() 
                { 
                    FENDALIO.Interfaces.PowerPointCommandIds.CopySizeOrPosition,
                    FENDALIO.Interfaces.PowerPointCommandIds.HighlightLinksPresentation,
                    FENDALIO.Interfaces.PowerPointCommandIds.PasteSizeOrPosition,
                    FENDALIO.Interfaces.PowerPointCommandIds.SwapPositions,
                    FENDALIO.Interfaces.PowerPointCommandIds.UpdateSmart
                };
        }

        /// <summary>
        /// Cycle settings are exposed as the JSON held by the PowerPoint cycle manager singleton.
        /// The cast selects the base MiCycleManager member.
        /// </summary>
        public override string QuickKeySettings
        {
            // Read on every access, so the string is whatever the cycle manager holds at that
            // moment; no copy is kept here. No parsing or checking is done, so a null, empty or
            // malformed string reaches the caller unchanged. There is no setter, so this property
            // cannot change the cycle settings; it only reports them.
            get
            {
                // The name says JSON, but the adapter treats the value as an opaque string and
                // passes it on without deserializing it, so its format is defined by the cycle
                // manager and by whatever reads it.
                return PowerpointCycleManager.Instance.CycleSettingsJson;
            }
        }

        /// <summary>
        /// Returns the same singleton that QuickKeySettings reads, so both views stay consistent.
        /// </summary>
        public override MiCycleManager CycleManager
        {
            // As with QuickKeyManager, nothing is stored: Instance is fetched on each read, so the
            // adapter always hands out whatever the singleton returns at that time. For this to
            // compile, PowerpointCycleManager.Instance must be usable as a MiCycleManager, so the
            // base class can work with it through that type alone.
            get
            {
                // Returned as MiCycleManager, so callers that need members beyond that type must
                // reach PowerpointCycleManager.Instance directly, as QuickKeySettings does for the
                // JSON.
                return PowerpointCycleManager.Instance;
            }
        }

        /// <summary>
        /// Step used by IncreaseShapeSize. It is stored as given in CoreSettings, and no range
        /// check is made here.
        /// </summary>
        public override float IncreaseShapeSizeBy
        {
            // Reads CoreSettings.Instance.IncreaseShapeSize fresh on every access, so a value
            // changed through CoreSettings by other code is seen at once, with no notification to
            // this adapter. The float comes back exactly as stored: no rounding, clamping or unit
            // conversion happens here.
            get
            {
                // IncreaseShapeSize is listed in QuickKeysWithSettings, and this value is the
                // setting that pairs with that command in this class.
                return CoreSettings.Instance.IncreaseShapeSize;
            }
            // Whatever float is given is written: zero, negative numbers, NaN and infinities all
            // pass through, because nothing here compares the value to anything. How such a value
            // affects a shape is decided by the code that applies the step.
            set
            {
                // The getter reads this same CoreSettings member, so a read right after the
                // assignment returns the new value, and every adapter sees it, because the
                // settings object is a shared singleton.
                CoreSettings.Instance.IncreaseShapeSize = value;
            }
        }

        /// <summary>
        /// Step used by DecreaseShapeSize. It is written through to CoreSettings without
        /// validation, the same as the increase step.
        /// </summary>
        public override float DecreaseShapeSizeBy
        {
            // Reads CoreSettings.Instance.DecreaseShapeSize, a separate member from the increase
            // step. The two steps can hold different values, and reading or writing one never
            // touches the other.
            get
            {
                // DecreaseShapeSize is listed in QuickKeysWithSettings, and this value is the
                // setting that pairs with that command in this class.
                return CoreSettings.Instance.DecreaseShapeSize;
            }
            // The value is stored as given. Nothing here negates it or relates it to the increase
            // step, so whether a positive number shrinks a shape is up to the code that applies
            // the decrease command.
            set
            {
                // As with the increase step, the write goes to the CoreSettings singleton. Every
                // adapter sees it, as does any code that reads
                // CoreSettings.Instance.DecreaseShapeSize directly.
                CoreSettings.Instance.DecreaseShapeSize = value;
            }
        }
    }
}
