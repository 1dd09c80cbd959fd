/*
 * Maps command names to numeric command ids and, for many of them, to handler methods on a
 * WordCommandExecutor, building on the shared AbstractCommandRouter base. InitializeInstanceFields
 * accepts only a Word ApplicationWrapper. It builds a WordAutomationContext from that wrapper and
 * then an executor around the context. BuildCommandMap reads that executor for every handler it
 * registers, so it depends on initialization having run first. Key bindings come from the Word
 * quick key manager singleton, and one shared router is exposed through the static Instance field.
 */
using System;
using FENDALIO.WordWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.Interfaces;
using MITEZA.WordAutomation;
using MITEZA.CommandRouter;
using FENDALIO.Settings;

namespace FENDALIO.Word
{
    public class WordCommandRouter : AbstractCommandRouter
    {
        #region Fields
        /// <summary>
        /// Assigned only in InitializeInstanceFields and null until then; the executor is built on
        /// this same context instance, so both fields refer to one context.
        /// </summary>
        public WordAutomationContext _automationContext;
        /// <summary>
        /// Receiver of every handler delegate registered in BuildCommandMap; if it is still null
        /// there, forming the first delegate throws, and the catch block rewraps that failure as a
        /// map-building error.
        /// </summary>
        private WordCommandExecutor _commandExecutor;

        #endregion

        #region Properties
        /// <summary>
        /// Returns the Word quick key manager singleton; WordQuickKeyRouter reads
        /// KeyBindingsByCommandId from the same instance, so both routers draw on one bindings
        /// source.
        /// </summary>
        protected override MITEZA.Settings.QuickKeySettings.QuickKeyManager KeyBindingManager
        {
            get { return MITEZA.Settings.QuickKeySettings.WordQuickKeyManager.Instance; }
        }

        #endregion

        #region KeyBinding Configuration methods
        /// <summary>
        /// Any other IOfficeApplication, including null (for which the type test is false), raises
        /// a plain Exception with a localized message and leaves both fields unassigned.
        /// </summary>
        protected override void InitializeInstanceFields(IOfficeApplication application)
        {
            if (application is FENDALIO.WordWrappers.ApplicationWrapper)
            {
                // The context is created first because the executor takes it as its constructor
                // argument.
                _automationContext = new WordAutomationContext((FENDALIO.WordWrappers.ApplicationWrapper)application);
                _commandExecutor = new WordCommandExecutor(_automationContext);
            }
            else
            {
                throw new Exception(MITEZA.Localization.ResourceStrings.Word_InvalidAppTypePassedToCommandRouter);
            }
        }

        /// <summary>
        /// Each AddCommandRouting call binds a name, an id and a method of _commandExecutor, while
        /// the CommandNameMap.Add calls near the end record only a name and an id, with no handler
        /// supplied by this class.
        /// </summary>
        protected override void BuildCommandMap()
        {
            // Any failure during registration, including an unset executor, is caught below and
            // rethrown with a message naming the map build.
            try
            {
                //All Base Mappings
                AddCommandRouting("PasteRangeAsPicture", WordCommandIds.PasteRangeAsPicture, _commandExecutor.RunPasteRangeAsPicture);
                AddCommandRouting("PasteRangeAsText", WordCommandIds.PasteRangeAsText, _commandExecutor.RunPasteRangeAsText);
                AddCommandRouting("PasteChartAsPicture", WordCommandIds.PasteChartAsPicture, _commandExecutor.RunPasteChartAsPicture);
                AddCommandRouting("PasteRangeAsTable", WordCommandIds.PasteRangeAsTable, _commandExecutor.RunPasteRangeAsTable);

                AddCommandRouting("PasteRangeAsDefault", WordCommandIds.PasteRangeAsDefault, _commandExecutor.RunPasteRangeAsDefault);

                AddCommandRouting("GoToSource", WordCommandIds.GoToSource, _commandExecutor.RunGoToSource);

                AddCommandRouting("UpdateSelection", WordCommandIds.UpdateSelection, _commandExecutor.RunUpdateSelection);
                AddCommandRouting("UpdatePage", WordCommandIds.UpdatePage, _commandExecutor.RunUpdatePage);
                AddCommandRouting("UpdateDocument", WordCommandIds.UpdateDocument, _commandExecutor.RunUpdateDocument);
                AddCommandRouting("Login", WordCommandIds.Login, _commandExecutor.RunLogin);
                AddCommandRouting("UpdateSmart", WordCommandIds.UpdateSmart, _commandExecutor.RunUpdateSmart);

                // This id is a numeric literal rather than a WordCommandIds member, as are the ids
                // of the chart, link highlighting, document tools, task pane and server import
                // entries below.
                AddCommandRouting("AutoBackUpSettings", 197, _commandExecutor.AutoBackUpSettingsAutomationAction);
                AddCommandRouting("ExportSettings", WordCommandIds.ExportSettings, _commandExecutor.ExportSettings);
                AddCommandRouting("ImportSettings", WordCommandIds.ImportSettings, _commandExecutor.ImportSettings);
                AddCommandRouting("LaunchLinkedItemManager", WordCommandIds.LaunchLinkedItemManager, _commandExecutor.RunLaunchLinkedItemManagerAutomationAction);

                AddCommandRouting("OfficeToolsManager", WordCommandIds.OfficeToolsManager, _commandExecutor.RunLaunchOfficeToolsManagerAutomationAction);

                //ChartBuilder
                AddCommandRouting("LaunchChartBuilder", 17, _commandExecutor.LaunchChartBuilder);
                AddCommandRouting("EditMITEZAChart", 18, _commandExecutor.EditMITEZAChart);
                AddCommandRouting("RefreshMITEZAChart", 19, _commandExecutor.RefreshMITEZAChart);
                AddCommandRouting("ValidateChartingGroup", 27, _commandExecutor.ValidateChartingGroup);

                //Link Manager
                AddCommandRouting("HighlightLinksForDocument", 23, _commandExecutor.RunHighlightLinksForDocument);
                AddCommandRouting("HighlightLinksForPage", 22, _commandExecutor.RunHighlightLinksForPage);
                AddCommandRouting("HighlightLinksForSelection", 21, _commandExecutor.RunHighlightLinksForSelection);
                AddCommandRouting("RemoveHighlightLinks", 24, _commandExecutor.RunRemoveHighlightLinksForDocument);
                AddCommandRouting("SelectNextLinkedItem", 25, _commandExecutor.RunSelectNextLinkedItem);
                AddCommandRouting("SelectPreviousLinkedItem", 26, _commandExecutor.RunSelectPreviousLinkedItem);

                AddCommandRouting("LaunchDocumentToolsPanel", 198, _commandExecutor.LaunchDocumentTools);

                //Launch ChartBuilderTaskPane
                AddCommandRouting("LaunchTaskPaneChartBuilder", 199, _commandExecutor.LaunchTaskPaneChartBuilder);
                
                AddCommandRouting("ImportAutobackupSettingsFromServer", 251, _commandExecutor.ImportAutobackupSettingsFromServer);


                //Native Command Mapping
                AddCommandRouting("NativeCloseDocument", WordCommandIds.NativeCloseDocument, _commandExecutor.RunNativeCloseDocument);

                // These native commands still get an executor handler, unlike the name-only
                // entries that follow.
                AddCommandRouting("NativeDecreaseFontSize", WordCommandIds.NativeDecreaseFontSize, _commandExecutor.RunNativeDecreaseFontSize);
                AddCommandRouting("NativeGotoPreviousChanges", WordCommandIds.NativeGotoPreviousChanges, _commandExecutor.RunNativeGotoPreviousChanges);
                AddCommandRouting("NativeIncreaseFontSize", WordCommandIds.NativeIncreaseFontSize, _commandExecutor.RunNativeIncreaseFontSize);

                AddCommandRouting("NativeOpenFile", WordCommandIds.NativeOpenFile, _commandExecutor.RunNativeOpenFile);
                AddCommandRouting("NativePrintPreview", WordCommandIds.NativePrintPreview, _commandExecutor.RunNativePrintPreview);
                AddCommandRouting("NativePrintPreview2", WordCommandIds.NativePrintPreview2, _commandExecutor.RunNativePrintPreview2);
                AddCommandRouting("NativeRemoveDocumentWindowSplit2", WordCommandIds.NativeRemoveDocumentWindowSplit2, _commandExecutor.RunNativeRemoveDocumentWindowSplit2);

                AddCommandRouting("NativeSplitDocumentWindow", WordCommandIds.NativeSplitDocumentWindow, _commandExecutor.RunNativeSplitDocumentWindow);
                AddCommandRouting("NativeSubscript", WordCommandIds.NativeSubscript, _commandExecutor.RunNativeSubscript);
                AddCommandRouting("NativeSuperscript", WordCommandIds.NativeSuperscript, _commandExecutor.RunNativeSuperscript);
                AddCommandRouting("NativeSwitchCase", WordCommandIds.NativeSwitchCase, _commandExecutor.RunNativeSwitchCase);


                // From here on only the name-to-id pair is recorded; this class attaches no
                // executor method to these commands.
                CommandNameMap.Add("NativeBold", WordCommandIds.NativeBold);
                CommandNameMap.Add("NativeBookmark", WordCommandIds.NativeBookmark);
                CommandNameMap.Add("NativeCenterText", WordCommandIds.NativeCenterText);
                CommandNameMap.Add("NativeCloseDocument2", WordCommandIds.NativeCloseDocument2);
                CommandNameMap.Add("NativeCopy", WordCommandIds.NativeCopy);

                CommandNameMap.Add("NativeCreateNewDocument", WordCommandIds.NativeCreateNewDocument);
                CommandNameMap.Add("NativeCut", WordCommandIds.NativeCut);
                CommandNameMap.Add("NativeDeleteWordtotheLeft", WordCommandIds.NativeDeleteWordtotheLeft);
                CommandNameMap.Add("NativeFind", WordCommandIds.NativeFind);
                CommandNameMap.Add("NativeFontDialog", WordCommandIds.NativeFontDialog);
                CommandNameMap.Add("NativeGoTo", WordCommandIds.NativeGoTo);
                CommandNameMap.Add("NativeInsertHyperlink", WordCommandIds.NativeInsertHyperlink);
                CommandNameMap.Add("NativeItalics", WordCommandIds.NativeItalics);
                CommandNameMap.Add("NativeJustifyText", WordCommandIds.NativeJustifyText);

                CommandNameMap.Add("NativeLeftAlignText", WordCommandIds.NativeLeftAlignText);
                CommandNameMap.Add("NativeMoveDownOneParagraph", WordCommandIds.NativeMoveDownOneParagraph);
                CommandNameMap.Add("NativeMoveLeftOneWord", WordCommandIds.NativeMoveLeftOneWord);

                CommandNameMap.Add("NativeMoveRightOneWord", WordCommandIds.NativeMoveRightOneWord);
                CommandNameMap.Add("NativeMovetoBottomofScreen", WordCommandIds.NativeMovetoBottomofScreen);
                CommandNameMap.Add("NativeMovetoEnd", WordCommandIds.NativeMovetoEnd);
                CommandNameMap.Add("NativeMovetoNextPage", WordCommandIds.NativeMovetoNextPage);
                CommandNameMap.Add("NativeMovetoPreviousPage", WordCommandIds.NativeMovetoPreviousPage);
                CommandNameMap.Add("NativeMovetoStart", WordCommandIds.NativeMovetoStart);
                CommandNameMap.Add("NativeMovetoTopofScreen", WordCommandIds.NativeMovetoTopofScreen);
                CommandNameMap.Add("NativeMoveUpOneParagraph", WordCommandIds.NativeMoveUpOneParagraph);
                CommandNameMap.Add("NativeOpenFile2", WordCommandIds.NativeOpenFile2);

                CommandNameMap.Add("NativePaste", WordCommandIds.NativePaste);
                CommandNameMap.Add("NativePrint", WordCommandIds.NativePrint);
                CommandNameMap.Add("NativeRedo", WordCommandIds.NativeRedo);
                CommandNameMap.Add("NativeReplace", WordCommandIds.NativeReplace);
                CommandNameMap.Add("NativeRightAlignText", WordCommandIds.NativeRightAlignText);

                CommandNameMap.Add("NativeSave", WordCommandIds.NativeSave);
                CommandNameMap.Add("NativeSelectAll", WordCommandIds.NativeSelectAll);
                CommandNameMap.Add("NativeSelectDownOneParagraph", WordCommandIds.NativeSelectDownOneParagraph);
                CommandNameMap.Add("NativeSelectLeftOneWord", WordCommandIds.NativeSelectLeftOneWord);
                CommandNameMap.Add("NativeSelectRightOneWord", WordCommandIds.NativeSelectRightOneWord);
                CommandNameMap.Add("NativeSelecttoBeginning", WordCommandIds.NativeSelecttoBeginning);
                CommandNameMap.Add("NativeSelecttoBottomofWindow", WordCommandIds.NativeSelecttoBottomofWindow);
                CommandNameMap.Add("NativeSelecttoEnd", WordCommandIds.NativeSelecttoEnd);
                CommandNameMap.Add("NativeSelectUpOneParagraph", WordCommandIds.NativeSelectUpOneParagraph);

                CommandNameMap.Add("NativeSwitchtoNextDocument", WordCommandIds.NativeSwitchtoNextDocument);
                CommandNameMap.Add("NativeSwitchtoPreviousDocument", WordCommandIds.NativeSwitchtoPreviousDocument);
                CommandNameMap.Add("NativeUnderline", WordCommandIds.NativeUnderline);
                CommandNameMap.Add("NativeUndo", WordCommandIds.NativeUndo);

            }
            catch (Exception ex)
            {
                // The rethrown Exception's message is the localized template filled with the
                // original message, and the original is kept as InnerException so its type and
                // stack trace stay available.
                throw new Exception(string.Format(MITEZA.Localization.ResourceStrings.Word_ErrorBuildingCommandNameMap, ex.Message), ex);
            }
        }

        //Empty implementation required only for Powerpoint
        public override void SetApplicationInteractivityStatus(bool status)
        {
        }

        #endregion

        /// <summary>
        /// Created by the static initializer on first use of WordCommandRouter; every
        /// WordQuickKeyRouter passes this one instance to its base constructor, so they all share
        /// this router and its command map.
        /// </summary>
        public static WordCommandRouter Instance = new WordCommandRouter();
    }
}
