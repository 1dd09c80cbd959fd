/*
 * Word's quick-key adapter supplies the shared OfficeToolsManagerAdapter with per-command data
 * keyed by integer command id. It fills four maps: localized captions, category flags that can be
 * joined with |, long descriptions and short descriptions. It also returns an ordered
 * filter-category list, a recommended-id set, cached default bindings and an on/off switch. The
 * maps, list and set are new objects on each read. Default bindings come from the
 * WordQuickKeyManager singleton once and are then kept in a static field. The switch reads and
 * writes the CoreSettings singleton, so this adapter keeps no state of its own apart from that
 * binding cache.
 */
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.Settings.QuickKeySettings;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.WordOfficeToolsManagerApi
{
    /// <summary>
    /// Word-specific adapter for the shared quick-key manager. It supplies captions, categories,
    /// descriptions and short descriptions for each command, along with the filter categories, the
    /// recommended tools, the default bindings and the on/off setting. The caption, category and
    /// description maps are meant to cover the same command ids. An id left out of one of them gets
    /// no entry from that map.
    /// </summary>
    public class WordOfficeToolsManagerAdapter : OfficeToolsManagerApi.OfficeToolsManagerAdapter
    {
        /// <summary>
        /// Allows to lookup the default binding by ID
        /// </summary>
        private static Dictionary<int, QuickKeyBinding> _defaultKeyBindings;

        /// <summary>
        /// The OfficeType enum value is turned into an int because the base class works with an int
        /// application type.
        /// </summary>
        public override int OfficeApplicationType => (int)FENDALIO.Interfaces.OfficeApplicationType.Word;

        /// <summary>
        /// Both get and set go straight to the Word-specific flag on the CoreSettings singleton.
        /// This adapter keeps no copy of the value, so a read always shows the current setting.
        /// </summary>
        public override bool EnableQuickKeys
        {
            // Nothing is cached or checked here. The getter returns whatever the CoreSettings
            // singleton holds at the moment of the call, so a change made somewhere else through
            // CoreSettings shows up on the next read.
            get => CoreSettings.Instance.EnableFENDALIOQuickKeysForWord;

            // Only the Word flag is written. Whether the new value is saved beyond the running
            // process is up to CoreSettings, because this adapter does nothing after the
            // assignment.
            set => CoreSettings.Instance.EnableFENDALIOQuickKeysForWord = value;
        }

        /// <summary>
        /// This is an expression-bodied property, so every read builds a new dictionary. The
        /// resource strings are read again each time, which means a change of UI culture shows up
        /// on the next access. A duplicate key in the initializer throws ArgumentException on every
        /// read, not at compile time. The Excel and menu command ids, with their Excel_ resource
        /// strings, are listed on purpose so those commands also show up for Word.
        /// </summary>
        protected override Dictionary<int, string> CommandIdToCaption => new Dictionary<int, string>
        {
            {WordCommandIds.PasteRangeAsPicture, Localization.ResourceStrings.Word_OfficeToolsManager_PasteRangeAsPicture },
            {WordCommandIds.GoToSource, Localization.ResourceStrings.Word_OfficeToolsManager_GoToSource },
            {WordCommandIds.UpdateSelection, Localization.ResourceStrings.Word_OfficeToolsManager_UpdateSelection },
            {WordCommandIds.PasteRangeAsText, Localization.ResourceStrings.Word_OfficeToolsManager_PasteRangeAsText },
            {WordCommandIds.UpdatePage, Localization.ResourceStrings.Word_OfficeToolsManager_UpdatePage },
            {WordCommandIds.UpdateDocument, Localization.ResourceStrings.Word_OfficeToolsManager_UpdateDocument },
            {WordCommandIds.PasteRangeAsTable, Localization.ResourceStrings.Word_OfficeToolsManager_PasteRangeAsTable },
            {WordCommandIds.PasteRangeAsDefault, Localization.ResourceStrings.Word_OfficeToolsManager_PasteRangeAsDefault },
            {WordCommandIds.UpdateSmart, Localization.ResourceStrings.Word_OfficeToolsManager_UpdateSmart },
            {WordCommandIds.LaunchLinkedItemManager, Localization.ResourceStrings.Word_OfficeToolsManager_LaunchLinkedItemManager },
            {WordCommandIds.OfficeToolsManager, Localization.ResourceStrings.Word_OfficeToolsManager_OfficeToolsManager},
            {WordCommandIds.HighlightLinksForSelection, Localization.ResourceStrings.Word_OfficeToolsManager_HighlightLinksForSelection},
            {WordCommandIds.HighlightLinksForPage, Localization.ResourceStrings.Word_OfficeToolsManager_HighlightLinksForPage},
            {WordCommandIds.HighlightLinksForDocument, Localization.ResourceStrings.Word_OfficeToolsManager_HighlightLinksForDocument},
            {WordCommandIds.RemoveHighlightLinks, Localization.ResourceStrings.Word_OfficeToolsManager_RemoveHighlightLinks},
            {WordCommandIds.SelectNextLinkedItem, Localization.ResourceStrings.Word_OfficeToolsManager_SelectNextLinkedItem},
            {WordCommandIds.SelectPreviousLinkedItem, Localization.ResourceStrings.Word_OfficeToolsManager_SelectPreviousLinkedItem},

            {ExcelCommandIds.LaunchChartBuilder, Localization.ResourceStrings.Excel_OfficeToolsManager_LaunchChartBuilder},
            {ExcelCommandIds.EditChart, Localization.ResourceStrings.Excel_OfficeToolsManager_EditChartCaption},
            { ExcelCommandIds.RefreshChart, Localization.ResourceStrings.Excel_OfficeToolsManager_RefreshChartCaption},

            {WordCommandIds.LaunchDocumentToolsPanel, Localization.ResourceStrings.Excel_OfficeToolsManager_DocumentToolsCaption},

            {WordCommandIds.NativeOpenFile , Localization.ResourceStrings.Word_OfficeToolsManager_NativeOpenFile },
            {WordCommandIds.NativeCloseDocument , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCloseDocument },
            {WordCommandIds.NativeDecreaseFontSize , Localization.ResourceStrings.Word_OfficeToolsManager_NativeDecreaseFontSize },
            {WordCommandIds.NativeIncreaseFontSize , Localization.ResourceStrings.Word_OfficeToolsManager_NativeIncreaseFontSize },
            {WordCommandIds.NativeSplitDocumentWindow , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSplitDocumentWindow },
            {WordCommandIds.NativeRemoveDocumentWindowSplit2 , Localization.ResourceStrings.Word_OfficeToolsManager_NativeRemoveDocumentWindowSplit2 },
            {WordCommandIds.NativeGotoPreviousChanges , Localization.ResourceStrings.Word_OfficeToolsManager_NativeGotoPreviousChanges },
            {WordCommandIds.NativePrintPreview , Localization.ResourceStrings.Word_OfficeToolsManager_NativePrintPreview },
            {WordCommandIds.NativePrintPreview2 , Localization.ResourceStrings.Word_OfficeToolsManager_NativePrintPreview2 },
            {WordCommandIds.NativeSwitchCase , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSwitchCase },
            {WordCommandIds.NativeSubscript , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSubscript },
            {WordCommandIds.NativeSuperscript , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSuperscript },
            {WordCommandIds.NativeOpenFile2 , Localization.ResourceStrings.Word_OfficeToolsManager_NativeOpenFile2 },
            {WordCommandIds.NativeCreateNewDocument , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCreateNewDocument },
            {WordCommandIds.NativeSave , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSave },
            {WordCommandIds.NativeCloseDocument2 , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCloseDocument2 },
            {WordCommandIds.NativeCut , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCut },
            {WordCommandIds.NativeCopy , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCopy },
            {WordCommandIds.NativePaste , Localization.ResourceStrings.Word_OfficeToolsManager_NativePaste },
            {WordCommandIds.NativeSelectAll , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelectAll },
            {WordCommandIds.NativeBold , Localization.ResourceStrings.Word_OfficeToolsManager_NativeBold },
            {WordCommandIds.NativeItalics , Localization.ResourceStrings.Word_OfficeToolsManager_NativeItalics },
            {WordCommandIds.NativeUnderline , Localization.ResourceStrings.Word_OfficeToolsManager_NativeUnderline },
            {WordCommandIds.NativeCenterText , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCenterText },
            {WordCommandIds.NativeLeftAlignText , Localization.ResourceStrings.Word_OfficeToolsManager_NativeLeftAlignText },
            {WordCommandIds.NativeRightAlignText , Localization.ResourceStrings.Word_OfficeToolsManager_NativeRightAlignText },
            {WordCommandIds.NativeJustifyText , Localization.ResourceStrings.Word_OfficeToolsManager_NativeJustifyText },
            {WordCommandIds.NativeUndo , Localization.ResourceStrings.Word_OfficeToolsManager_NativeUndo },
            {WordCommandIds.NativeRedo , Localization.ResourceStrings.Word_OfficeToolsManager_NativeRedo },
            {WordCommandIds.NativeMoveLeftOneWord , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMoveLeftOneWord },
            {WordCommandIds.NativeMoveRightOneWord , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMoveRightOneWord },
            {WordCommandIds.NativeMoveUpOneParagraph , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMoveUpOneParagraph },
            {WordCommandIds.NativeMoveDownOneParagraph , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMoveDownOneParagraph },
            {WordCommandIds.NativeMovetoTopofScreen , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoTopofScreen },
            {WordCommandIds.NativeMovetoBottomofScreen , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoBottomofScreen },
            {WordCommandIds.NativeMovetoNextPage , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoNextPage },
            {WordCommandIds.NativeMovetoPreviousPage , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoPreviousPage },
            {WordCommandIds.NativeMovetoEnd , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoEnd },
            {WordCommandIds.NativeMovetoStart , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoStart },
            {WordCommandIds.NativeFind , Localization.ResourceStrings.Word_OfficeToolsManager_NativeFind },
            {WordCommandIds.NativeReplace , Localization.ResourceStrings.Word_OfficeToolsManager_NativeReplace },
            {WordCommandIds.NativeBookmark , Localization.ResourceStrings.Word_OfficeToolsManager_NativeBookmark },
            {WordCommandIds.NativeGoTo , Localization.ResourceStrings.Word_OfficeToolsManager_NativeGoTo },
            {WordCommandIds.NativeSelectUpOneParagraph , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelectUpOneParagraph },
            {WordCommandIds.NativeSelectDownOneParagraph , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelectDownOneParagraph },
            {WordCommandIds.NativeSelectLeftOneWord , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelectLeftOneWord },
            {WordCommandIds.NativeSelectRightOneWord , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelectRightOneWord },
            {WordCommandIds.NativeSelecttoEnd , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelecttoEnd },
            {WordCommandIds.NativeSelecttoBeginning , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelecttoBeginning },
            {WordCommandIds.NativeSelecttoBottomofWindow , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelecttoBottomofWindow },
            {WordCommandIds.NativeSwitchtoNextDocument , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSwitchtoNextDocument },
            {WordCommandIds.NativeSwitchtoPreviousDocument , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSwitchtoPreviousDocument },
            {WordCommandIds.NativePrint , Localization.ResourceStrings.Word_OfficeToolsManager_NativePrint },
            {WordCommandIds.NativeInsertHyperlink , Localization.ResourceStrings.Word_OfficeToolsManager_NativeInsertHyperlink },
            {WordCommandIds.NativeDeleteWordtotheLeft , Localization.ResourceStrings.Word_OfficeToolsManager_NativeDeleteWordtotheLeft },
            {WordCommandIds.NativeFontDialog , Localization.ResourceStrings.Word_OfficeToolsManager_NativeFontDialog }
        };

        /// <summary>
        /// Built again on every read, just like the caption map. A duplicate key here also throws
        /// ArgumentException. Values joined with | put one command in several categories at once.
        /// For example, NativeBold belongs to OneSourceQuickkeys, WordTools and OfficeTools. Every
        /// id here also needs a caption in CommandIdToCaption so that it has a visible name.
        /// </summary>
        protected override Dictionary<int, QuickKeyCategoryIds> CommandIdToCategoryMap => new Dictionary<int, QuickKeyCategoryIds>
        {
            {WordCommandIds.PasteRangeAsPicture , QuickKeyCategoryIds.SourceTools },
            {WordCommandIds.GoToSource , QuickKeyCategoryIds.SourceTools },
            {WordCommandIds.UpdateSelection , QuickKeyCategoryIds.SourceTools },
            {WordCommandIds.PasteRangeAsText , QuickKeyCategoryIds.SourceTools },
            {WordCommandIds.UpdatePage , QuickKeyCategoryIds.SourceTools },
            {WordCommandIds.UpdateDocument , QuickKeyCategoryIds.SourceTools },
            {WordCommandIds.PasteRangeAsTable , QuickKeyCategoryIds.SourceTools },
            {WordCommandIds.PasteRangeAsDefault , QuickKeyCategoryIds.SourceTools },
            {WordCommandIds.UpdateSmart , QuickKeyCategoryIds.SourceTools },
            {WordCommandIds.LaunchLinkedItemManager , QuickKeyCategoryIds.Links },
            {WordCommandIds.OfficeToolsManager , QuickKeyCategoryIds.OfficeToolsManager },
            {WordCommandIds.HighlightLinksForSelection , QuickKeyCategoryIds.Links },
            {WordCommandIds.HighlightLinksForPage , QuickKeyCategoryIds.Links },
            {WordCommandIds.HighlightLinksForDocument , QuickKeyCategoryIds.Links },
            {WordCommandIds.RemoveHighlightLinks , QuickKeyCategoryIds.Links },
            {WordCommandIds.SelectNextLinkedItem , QuickKeyCategoryIds.LinksNavigationCategory },
            {WordCommandIds.SelectPreviousLinkedItem , QuickKeyCategoryIds.LinksNavigationCategory },

            {ExcelCommandIds.LaunchChartBuilder, QuickKeyCategoryIds.ChartingTools},
            {ExcelCommandIds.EditChart, QuickKeyCategoryIds.ChartingTools},
            {ExcelCommandIds.RefreshChart, QuickKeyCategoryIds.ChartingTools},

            {WordCommandIds.LaunchDocumentToolsPanel, QuickKeyCategoryIds.DocumentTools},

            {WordCommandIds.NativeOpenFile , QuickKeyCategoryIds.OneSourceQuickkeysForFiles | QuickKeyCategoryIds.NativeTeamComponentFiles },
            {WordCommandIds.NativeCloseDocument , QuickKeyCategoryIds.OneSourceQuickkeysForFiles | QuickKeyCategoryIds.NativeTeamComponentFiles },
            {WordCommandIds.NativeDecreaseFontSize , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools },
            {WordCommandIds.NativeIncreaseFontSize , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools },
            {WordCommandIds.NativeSplitDocumentWindow , QuickKeyCategoryIds.OneSourceQuickkeysForGlobalQuickkeys },
            {WordCommandIds.NativeRemoveDocumentWindowSplit2 , QuickKeyCategoryIds.OneSourceQuickkeysForGlobalQuickkeys },
            {WordCommandIds.NativeGotoPreviousChanges , QuickKeyCategoryIds.OneSourceQuickkeysForGlobalQuickkeys },
            {WordCommandIds.NativePrintPreview , QuickKeyCategoryIds.OneSourceQuickkeysForGeneralCommands },
            {WordCommandIds.NativePrintPreview2 , QuickKeyCategoryIds.OneSourceQuickkeysForGeneralCommands },
            {WordCommandIds.NativeSwitchCase , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools },
            {WordCommandIds.NativeSubscript , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools },
            {WordCommandIds.NativeSuperscript , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools },
            {WordCommandIds.NativeOpenFile2 , QuickKeyCategoryIds.OneSourceQuickkeysForFiles | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeCreateNewDocument , QuickKeyCategoryIds.OneSourceQuickkeysForFiles | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeSave , QuickKeyCategoryIds.OneSourceQuickkeysForFiles | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeCloseDocument2 , QuickKeyCategoryIds.OneSourceQuickkeysForFiles | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeCut , QuickKeyCategoryIds.OneSourceQuickkeysForEditActions },
            {WordCommandIds.NativeCopy , QuickKeyCategoryIds.OneSourceQuickkeysForEditActions },
            {WordCommandIds.NativePaste , QuickKeyCategoryIds.OneSourceQuickkeysForEditActions },
            {WordCommandIds.NativeSelectAll , QuickKeyCategoryIds.OneSourceQuickkeysForSelectionActions },
            {WordCommandIds.NativeBold , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeItalics , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeUnderline , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeCenterText , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeLeftAlignText , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeRightAlignText , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeJustifyText , QuickKeyCategoryIds.OneSourceQuickkeys | QuickKeyCategoryIds.WordTools | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeUndo , QuickKeyCategoryIds.OneSourceQuickkeysForUndoRedo },
            {WordCommandIds.NativeRedo , QuickKeyCategoryIds.OneSourceQuickkeysForUndoRedo },
            {WordCommandIds.NativeMoveLeftOneWord , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeMoveRightOneWord , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeMoveUpOneParagraph , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeMoveDownOneParagraph , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeMovetoTopofScreen , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeMovetoBottomofScreen , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeMovetoNextPage , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeMovetoPreviousPage , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeMovetoEnd , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeMovetoStart , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeFind , QuickKeyCategoryIds.OneSourceQuickkeysForSearchAndReplace },
            {WordCommandIds.NativeReplace , QuickKeyCategoryIds.OneSourceQuickkeysForSearchAndReplace },
            {WordCommandIds.NativeBookmark , QuickKeyCategoryIds.OneSourceQuickkeysForSearchAndReplace },
            {WordCommandIds.NativeGoTo , QuickKeyCategoryIds.OneSourceQuickkeysForCursorMovement },
            {WordCommandIds.NativeSelectUpOneParagraph , QuickKeyCategoryIds.OneSourceQuickkeysForSelectionActions },
            {WordCommandIds.NativeSelectDownOneParagraph , QuickKeyCategoryIds.OneSourceQuickkeysForSelectionActions },
            {WordCommandIds.NativeSelectLeftOneWord , QuickKeyCategoryIds.OneSourceQuickkeysForSelectionActions },
            {WordCommandIds.NativeSelectRightOneWord , QuickKeyCategoryIds.OneSourceQuickkeysForSelectionActions },
            {WordCommandIds.NativeSelecttoEnd , QuickKeyCategoryIds.OneSourceQuickkeysForSelectionActions },
            {WordCommandIds.NativeSelecttoBeginning , QuickKeyCategoryIds.OneSourceQuickkeysForSelectionActions },
            {WordCommandIds.NativeSelecttoBottomofWindow , QuickKeyCategoryIds.OneSourceQuickkeysForSelectionActions },
            {WordCommandIds.NativeSwitchtoNextDocument , QuickKeyCategoryIds.OneSourceQuickkeysForSelectionActions },
            {WordCommandIds.NativeSwitchtoPreviousDocument , QuickKeyCategoryIds.OneSourceQuickkeysForSelectionActions },
            {WordCommandIds.NativePrint , QuickKeyCategoryIds.OneSourceQuickkeysForFiles | QuickKeyCategoryIds.OfficeTools },
            {WordCommandIds.NativeInsertHyperlink , QuickKeyCategoryIds.OneSourceQuickkeysForSearchAndReplace },
            {WordCommandIds.NativeDeleteWordtotheLeft , QuickKeyCategoryIds.OneSourceQuickkeysForSearchAndReplace },
            {WordCommandIds.NativeFontDialog , QuickKeyCategoryIds.OneSourceQuickkeysForSearchAndReplace }
        };

        /// <summary>
        /// Built again on every read. This map needs the same command ids as CommandIdToCaption and
        /// CommandIdToCategoryMap. A missing id leaves that command with no description, and a
        /// duplicate key throws ArgumentException when the map is read.
        /// </summary>
        protected override Dictionary<int, string> CommandIdToDescriptionMap => new Dictionary<int, string>
        {
            {WordCommandIds.PasteRangeAsPicture, Localization.ResourceStrings.Word_OfficeToolsManager_PasteRangeAsPictureDesc },
            {WordCommandIds.GoToSource, Localization.ResourceStrings.Word_OfficeToolsManager_GoToSourceDesc },
            {WordCommandIds.UpdateSelection, Localization.ResourceStrings.Word_OfficeToolsManager_UpdateSelectionDesc },
            {WordCommandIds.PasteRangeAsText, Localization.ResourceStrings.Word_OfficeToolsManager_PasteRangeAsTextDesc },
            {WordCommandIds.UpdatePage, Localization.ResourceStrings.Word_OfficeToolsManager_UpdatePageDesc },
            {WordCommandIds.UpdateDocument, Localization.ResourceStrings.Word_OfficeToolsManager_UpdateDocumentDesc },
            {WordCommandIds.PasteRangeAsTable, Localization.ResourceStrings.Word_OfficeToolsManager_PasteRangeAsTableDesc },
            {WordCommandIds.PasteRangeAsDefault, Localization.ResourceStrings.Word_OfficeToolsManager_PasteRangeAsDefaultDesc },
            {WordCommandIds.UpdateSmart, Localization.ResourceStrings.Word_OfficeToolsManager_UpdateSmartDesc },
            {WordCommandIds.LaunchLinkedItemManager, Localization.ResourceStrings.Word_OfficeToolsManager_LaunchLinkedItemManagerDesc },
            {WordCommandIds.OfficeToolsManager, Localization.ResourceStrings.Word_OfficeToolsManager_OfficeToolsManagerDesc },
            {WordCommandIds.HighlightLinksForSelection, Localization.ResourceStrings.Word_OfficeToolsManager_HighlightLinksForSelectionDesc},
            {WordCommandIds.HighlightLinksForPage, Localization.ResourceStrings.Word_OfficeToolsManager_HighlightLinksForPageDesc},
            {WordCommandIds.HighlightLinksForDocument, Localization.ResourceStrings.Word_OfficeToolsManager_HighlightLinksForDocumentDesc},
            {WordCommandIds.RemoveHighlightLinks, Localization.ResourceStrings.Word_OfficeToolsManager_RemoveHighlightLinksDesc},
            {WordCommandIds.SelectNextLinkedItem, Localization.ResourceStrings.Word_OfficeToolsManager_SelectNextLinkedItemDesc},
            {WordCommandIds.SelectPreviousLinkedItem, Localization.ResourceStrings.Word_OfficeToolsManager_SelectPreviousLinkedItemDesc},

            {ExcelCommandIds.LaunchChartBuilder, Localization.ResourceStrings.Excel_OfficeToolsManager_LaunchChartbuilderDesc},
            {ExcelCommandIds.EditChart, Localization.ResourceStrings.Excel_OfficeToolsManager_EditChartDesc},
            {ExcelCommandIds.RefreshChart, Localization.ResourceStrings.Excel_OfficeToolsManager_RefreshChartDesc},

            {WordCommandIds.LaunchDocumentToolsPanel, Localization.ResourceStrings.Excel_OfficeToolsManager_DocumentToolsDesc},

            {WordCommandIds.NativeOpenFile , Localization.ResourceStrings.Word_OfficeToolsManager_NativeOpenFileDesc },
            {WordCommandIds.NativeCloseDocument , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCloseDocumentDesc },
            {WordCommandIds.NativeDecreaseFontSize , Localization.ResourceStrings.Word_OfficeToolsManager_NativeDecreaseFontSizeDesc },
            {WordCommandIds.NativeIncreaseFontSize , Localization.ResourceStrings.Word_OfficeToolsManager_NativeIncreaseFontSizeDesc },
            {WordCommandIds.NativeSplitDocumentWindow , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSplitDocumentWindowDesc },
            {WordCommandIds.NativeRemoveDocumentWindowSplit2 , Localization.ResourceStrings.Word_OfficeToolsManager_NativeRemoveDocumentWindowSplit2Desc },
            {WordCommandIds.NativeGotoPreviousChanges , Localization.ResourceStrings.Word_OfficeToolsManager_NativeGotoPreviousChangesDesc },
            {WordCommandIds.NativePrintPreview , Localization.ResourceStrings.Word_OfficeToolsManager_NativePrintPreviewDesc },
            {WordCommandIds.NativePrintPreview2 , Localization.ResourceStrings.Word_OfficeToolsManager_NativePrintPreview2Desc },
            {WordCommandIds.NativeSwitchCase , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSwitchCaseDesc },
            {WordCommandIds.NativeSubscript , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSubscriptDesc },
            {WordCommandIds.NativeSuperscript , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSuperscriptDesc },
            {WordCommandIds.NativeOpenFile2 , Localization.ResourceStrings.Word_OfficeToolsManager_NativeOpenFile2Desc },
            {WordCommandIds.NativeCreateNewDocument , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCreateNewDocumentDesc },
            {WordCommandIds.NativeSave , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSaveDesc },
            {WordCommandIds.NativeCloseDocument2 , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCloseDocument2Desc },
            {WordCommandIds.NativeCut , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCutDesc },
            {WordCommandIds.NativeCopy , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCopyDesc },
            {WordCommandIds.NativePaste , Localization.ResourceStrings.Word_OfficeToolsManager_NativePasteDesc },
            {WordCommandIds.NativeSelectAll , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelectAllDesc },
            {WordCommandIds.NativeBold , Localization.ResourceStrings.Word_OfficeToolsManager_NativeBoldDesc },
            {WordCommandIds.NativeItalics , Localization.ResourceStrings.Word_OfficeToolsManager_NativeItalicsDesc },
            {WordCommandIds.NativeUnderline , Localization.ResourceStrings.Word_OfficeToolsManager_NativeUnderlineDesc },
            {WordCommandIds.NativeCenterText , Localization.ResourceStrings.Word_OfficeToolsManager_NativeCenterTextDesc },
            {WordCommandIds.NativeLeftAlignText , Localization.ResourceStrings.Word_OfficeToolsManager_NativeLeftAlignTextDesc },
            {WordCommandIds.NativeRightAlignText , Localization.ResourceStrings.Word_OfficeToolsManager_NativeRightAlignTextDesc },
            {WordCommandIds.NativeJustifyText , Localization.ResourceStrings.Word_OfficeToolsManager_NativeJustifyTextDesc },
            {WordCommandIds.NativeUndo , Localization.ResourceStrings.Word_OfficeToolsManager_NativeUndoDesc },
            {WordCommandIds.NativeRedo , Localization.ResourceStrings.Word_OfficeToolsManager_NativeRedoDesc },
            {WordCommandIds.NativeMoveLeftOneWord , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMoveLeftOneWordDesc },
            {WordCommandIds.NativeMoveRightOneWord , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMoveRightOneWordDesc },
            {WordCommandIds.NativeMoveUpOneParagraph , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMoveUpOneParagraphDesc },
            {WordCommandIds.NativeMoveDownOneParagraph , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMoveDownOneParagraphDesc },
            {WordCommandIds.NativeMovetoTopofScreen , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoTopofScreenDesc },
            {WordCommandIds.NativeMovetoBottomofScreen , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoBottomofScreenDesc },
            {WordCommandIds.NativeMovetoNextPage , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoNextPageDesc },
            {WordCommandIds.NativeMovetoPreviousPage , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoPreviousPageDesc },
            {WordCommandIds.NativeMovetoEnd , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoEndDesc },
            {WordCommandIds.NativeMovetoStart , Localization.ResourceStrings.Word_OfficeToolsManager_NativeMovetoStartDesc },
            {WordCommandIds.NativeFind , Localization.ResourceStrings.Word_OfficeToolsManager_NativeFindDesc },
            {WordCommandIds.NativeReplace , Localization.ResourceStrings.Word_OfficeToolsManager_NativeReplaceDesc },
            {WordCommandIds.NativeBookmark , Localization.ResourceStrings.Word_OfficeToolsManager_NativeBookmarkDesc },
            {WordCommandIds.NativeGoTo , Localization.ResourceStrings.Word_OfficeToolsManager_NativeGoToDesc },
            {WordCommandIds.NativeSelectUpOneParagraph , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelectUpOneParagraphDesc },
            {WordCommandIds.NativeSelectDownOneParagraph , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelectDownOneParagraphDesc },
            {WordCommandIds.NativeSelectLeftOneWord , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelectLeftOneWordDesc },
            {WordCommandIds.NativeSelectRightOneWord , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelectRightOneWordDesc },
            {WordCommandIds.NativeSelecttoEnd , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelecttoEndDesc },
            {WordCommandIds.NativeSelecttoBeginning , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelecttoBeginningDesc },
            {WordCommandIds.NativeSelecttoBottomofWindow , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSelecttoBottomofWindowDesc },
            {WordCommandIds.NativeSwitchtoNextDocument , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSwitchtoNextDocumentDesc },
            {WordCommandIds.NativeSwitchtoPreviousDocument , Localization.ResourceStrings.Word_OfficeToolsManager_NativeSwitchtoPreviousDocumentDesc },
            {WordCommandIds.NativePrint , Localization.ResourceStrings.Word_OfficeToolsManager_NativePrintDesc },
            {WordCommandIds.NativeInsertHyperlink , Localization.ResourceStrings.Word_OfficeToolsManager_NativeInsertHyperlinkDesc },
            {WordCommandIds.NativeDeleteWordtotheLeft , Localization.ResourceStrings.Word_OfficeToolsManager_NativeDeleteWordtotheLeftDesc },
            {WordCommandIds.NativeFontDialog , Localization.ResourceStrings.Word_OfficeToolsManager_NativeFontDialogDesc }
        };

        /// <summary>
        /// Only five commands have a short description. They are the same ids that
        /// GetRecommendedToolIds returns, so the two sets should be changed together. Any other
        /// command id has no entry here.
        /// </summary>
        protected override Dictionary<int, string> CommandIdToShortDescriptionMap => new Dictionary<int, string>
        {
            {WordCommandIds.GoToSource, Localization.ResourceStrings.Word_OfficeToolsManager_GoToSource_ShortDesc},
            {WordCommandIds.HighlightLinksForDocument, Localization.ResourceStrings.Word_OfficeToolsManager_HighlightLinksForDocument_ShortDesc},
            {WordCommandIds.SelectNextLinkedItem, Localization.ResourceStrings.Word_OfficeToolsManager_SelectNextLinkedItem_ShortDesc},
            {WordCommandIds.SelectPreviousLinkedItem, Localization.ResourceStrings.Word_OfficeToolsManager_SelectPreviousLinkedItem_ShortDesc},
            {WordCommandIds.UpdateSmart, Localization.ResourceStrings.Word_OfficeToolsManager_UpdateSmart_ShortDesc}
        };

        /// <summary>
        /// Not needed for Word.
        /// </summary>
        protected override HashSet<int> QuickKeysWithSettings => new HashSet<int>();

        /// <summary>
        /// Lets callers look up a command's default binding by command id. The binding list is only
        /// read and converted on the first access.
        /// </summary>
        public override Dictionary<int, QuickKeyBinding> DefaultKeyBindings
        {
            // Keys are the CommandId of each default binding. A command that the manager gives no
            // default binding has no key here, so callers should use TryGetValue or ContainsKey
            // rather than the indexer when an id may be missing.
            get
            {
                // A null field means the defaults have not been loaded yet. After the first load,
                // the field is never set back to null here.
                if (_defaultKeyBindings == null)
                {
                    // This runs only on the first read after start-up. The result sits in a static
                    // field, so every instance of this adapter shares one copy for the life of the
                    // process. Later changes to the manager's defaults are not picked up.
                    // ToDictionary throws ArgumentException if two default bindings share a
                    // CommandId, and that would make every read of this property fail. The
                    // instance is cast to QuickKeyManager before GetDefaultKeyBindings is called.
                    _defaultKeyBindings = WordQuickKeyManager.Instance.GetDefaultKeyBindings().BindingsList.ToDictionary(binding => binding.CommandId);
                }
                // The cached dictionary itself is returned, not a copy. Every caller therefore
                // shares one object, and an entry added or removed by any caller is seen by all
                // later reads from every instance of this adapter.
                return _defaultKeyBindings;
            }
        }

        /// <summary>
        /// A new list is built on every call, and the filters keep the order of this list. Launch,
        /// Recommended, Favorites and Tables are not given to any command in CommandIdToCategoryMap
        /// here.
        /// </summary>
        protected override List<QuickKeyCategoryIds> GetFilterCategories() => new List<QuickKeyCategoryIds>
        {
            QuickKeyCategoryIds.Launch,
            QuickKeyCategoryIds.Recommended,
            QuickKeyCategoryIds.Favorites,
            QuickKeyCategoryIds.ChartingTools,
            QuickKeyCategoryIds.Tables,
            QuickKeyCategoryIds.DocumentTools,
            QuickKeyCategoryIds.Links,
            QuickKeyCategoryIds.LinksNavigationCategory,
            QuickKeyCategoryIds.OfficeToolsManager,
            QuickKeyCategoryIds.NativeTeamComponentFiles
        };

        /// <summary>
        /// This is the same singleton that the DefaultKeyBindings getter casts and reads its
        /// defaults from.
        /// </summary>
        public override QuickKeyManager QuickKeyManager => WordQuickKeyManager.Instance;

        /// <summary>
        /// Not used for Word
        /// </summary>
        public override MiCycleManager CycleManager => null;

        /// <summary>
        /// A new set is built on every call. Every id here has an entry in
        /// CommandIdToShortDescriptionMap, and that map has exactly these five ids. Add or remove
        /// ids in both places together.
        /// </summary>
        protected override HashSet<int> GetRecommendedToolIds() => new HashSet<int>
        {
            WordCommandIds.GoToSource, WordCommandIds.HighlightLinksForDocument, WordCommandIds.SelectNextLinkedItem, WordCommandIds.SelectPreviousLinkedItem, WordCommandIds.UpdateSmart
        };
    }
}
