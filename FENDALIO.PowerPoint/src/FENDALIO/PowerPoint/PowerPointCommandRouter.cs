/*
 * Routes PowerPoint commands by name and id to handlers on one PowerPointCommandExecutor.
 * InitializeInstanceFields builds a PowerPointAutomationContext from the application wrapper and
 * gives that same context to the executor. BuildCommandMap then registers a name, id and executor
 * method for each handled command, followed by name-to-id entries that have no handler, so it
 * needs the executor to be set first. Key bindings come from the PowerPointQuickKeyManager
 * singleton, and one shared router is exposed through the static Instance field. Dispose releases
 * the automation context, which is the only resource this router releases.
 */
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers;
using FENDALIO.PowerPointWrappers;
using MITEZA.CommandRouter;
using MITEZA.PowerPointAutomation;
using MITEZA.Settings.QuickKeySettings;
using System;

namespace FENDALIO.PowerPoint
{
    /// <summary>
    /// Concrete PowerPoint router that supplies the base class with its fields, command table and
    /// key binding manager through the overrides below. IDisposable lets the owner release the
    /// automation context when routing is no longer needed.
    /// </summary>
    public class PowerPointCommandRouter : AbstractCommandRouter, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Executor whose methods are bound as handlers in BuildCommandMap. It stays null until
        /// InitializeInstanceFields accepts an ApplicationWrapper. While it is null, any handler
        /// binding throws NullReferenceException, because the method group is converted to a
        /// delegate on a null reference.
        /// </summary>
        private PowerPointCommandExecutor _commandExecutor = null;

        /// <summary>
        /// Context shared by reference with the executor built from it. It sits among the private
        /// fields but is public, so outside code can read or overwrite it. Dispose releases
        /// whatever instance the field holds at that moment and then clears it.
        /// </summary>
        public PowerPointAutomationContext _automationContext = null;

        #endregion Private Fields

        #region Protected Methods

        /// <summary>
        /// Accepts only an ApplicationWrapper. Any other IOfficeApplication, and a null argument
        /// (the is test is false for null), goes to the exception branch. Both fields then stay as
        /// they were, so if they were still null, a later BuildCommandMap fails while binding
        /// handlers.
        /// </summary>
        protected override void InitializeInstanceFields(IOfficeApplication application)
        {
            if (application is ApplicationWrapper)
            {
                // The cast cannot fail because the is test has just passed. The context is created
                // first because the executor below is constructed from it; swapping these two
                // lines would hand the executor a null context.
                _automationContext = new PowerPointAutomationContext((ApplicationWrapper)application, null);
                // The executor receives the same context object that is stored in the field.
                // Disposing the field's context therefore disposes the object the executor was
                // given.
                _commandExecutor = new PowerPointCommandExecutor(_automationContext);
            }
            else
            {
                // A plain Exception rather than a specific type, so callers can only tell this
                // failure apart by its message. No field is assigned on this path.
                throw new Exception("Invalid application type passed to PowerPointCommandRouter");
            }
        }

        /// <summary>
        /// Fills the base class tables in two parts. First, AddCommandRouting rows tie a command
        /// name and id to an executor method; then CommandNameMap rows record only a name and id,
        /// with no handler from this class. Every handler row reads _commandExecutor, so
        /// InitializeInstanceFields must already have accepted an application. All rows share one
        /// try block, so the first row that throws stops registration: the rows below it stay
        /// unregistered and the error surfaces wrapped.
        /// </summary>
        protected override void BuildCommandMap()
        {
            try
            {
                // Each row gives the name string, the id and the handler. The name string is the
                // lookup key and need not match the executor method name. For example,
                // CopySizeOrPosition is handled by RunCopySizeAndPosition, and OfficeToolsManager
                // by RunLaunchOfficeToolsManagerAutomationAction.
                AddCommandRouting("PasteRangeAsPicture", PowerPointCommandIds.PasteRangeAsPicture, _commandExecutor.RunPasteRangeAsPicture);
                AddCommandRouting("PasteRangeAsText", PowerPointCommandIds.PasteRangeAsText, _commandExecutor.RunPasteRangeAsText);
                // Some rows pass a literal number as the id instead of a PowerPointCommandIds
                // member. The router receives exactly the value written here, so renumbering such
                // a command means editing the literal in its row.
                AddCommandRouting("PasteRangeAsChart", 134, _commandExecutor.RunPasteRangeAsChart);
                AddCommandRouting("GoToSource", PowerPointCommandIds.GoToSource, _commandExecutor.RunGoToSource);
                AddCommandRouting("UpdateSelection", PowerPointCommandIds.UpdateSelection, _commandExecutor.RunUpdateSelection);
                AddCommandRouting("UpdatePresentation", PowerPointCommandIds.UpdatePresentation, _commandExecutor.RunUpdatePresentation);
                AddCommandRouting("UpdateSlide", PowerPointCommandIds.UpdateSlide, _commandExecutor.RunUpdateSlide);
                AddCommandRouting("UpdateSmart", PowerPointCommandIds.UpdateSmart, _commandExecutor.RunUpdateSmart);
                AddCommandRouting("PasteRangeAsTable", PowerPointCommandIds.PasteRangeAsTable, _commandExecutor.RunPasteRangeAsTable);
                AddCommandRouting("PasteRangeAsDefault", PowerPointCommandIds.PasteRangeAsDefault, _commandExecutor.RunPasteRangeAsDefault);
                AddCommandRouting("CopySizeOrPosition", PowerPointCommandIds.CopySizeOrPosition, _commandExecutor.RunCopySizeAndPosition);
                AddCommandRouting("PasteSizeOrPosition", PowerPointCommandIds.PasteSizeOrPosition, _commandExecutor.RunPasteSizeAndPosition);
                AddCommandRouting("PasteTopAndLeft", PowerPointCommandIds.PasteTopAndLeft, _commandExecutor.RunPasteTopAndLeft);
                AddCommandRouting("PastePositionMidpoint", PowerPointCommandIds.PastePositionMidpoint, _commandExecutor.RunPastePositionMidpoint);
                AddCommandRouting("PasteTop", PowerPointCommandIds.PasteTop, _commandExecutor.RunPasteTop);
                AddCommandRouting("PasteVerticalMidpoint", PowerPointCommandIds.PasteVerticalMidpoint, _commandExecutor.RunPasteVerticalMidpoint);
                AddCommandRouting("PasteBottom", PowerPointCommandIds.PasteBottom, _commandExecutor.RunPasteBottom);
                AddCommandRouting("PasteLeft", PowerPointCommandIds.PasteLeft, _commandExecutor.RunPasteLeft);
                AddCommandRouting("PasteHorizontalMidpoint", PowerPointCommandIds.PasteHorizontalMidpoint, _commandExecutor.RunPasteHorizontalMidpoint);
                AddCommandRouting("PasteRight", PowerPointCommandIds.PasteRight, _commandExecutor.RunPasteRight);
                AddCommandRouting("PasteSize", PowerPointCommandIds.PasteSize, _commandExecutor.RunPasteSize);
                AddCommandRouting("PasteHeight", PowerPointCommandIds.PasteHeight, _commandExecutor.RunPasteHeight);
                AddCommandRouting("PasteWidth", PowerPointCommandIds.PasteWidth, _commandExecutor.RunPasteWidth);
                AddCommandRouting("MatchSize", PowerPointCommandIds.MatchSize, _commandExecutor.RunMatchSize);
                AddCommandRouting("MatchHeight", PowerPointCommandIds.MatchHeight, _commandExecutor.RunMatchHeight);
                AddCommandRouting("MatchWidth", PowerPointCommandIds.MatchWidth, _commandExecutor.RunMatchWidth);
                // Settings actions are routed through the same table as editing commands: this
                // row, the export and import rows, and the server import row further down. Like
                // any other command, they are reached by name or id.
                AddCommandRouting("AutoBackUpSettings", PowerPointCommandIds.AutoBackUpSettings, _commandExecutor.AutoBackUpSettingsAutomationAction);
                AddCommandRouting("ExportSettings", 156, _commandExecutor.ExportSettings);
                AddCommandRouting("ImportSettings", 158, _commandExecutor.ImportSettings);
                AddCommandRouting("PasteToSelectedSlides", PowerPointCommandIds.PasteToSelectedSlides, _commandExecutor.RunPasteToSelectedSlides);
                AddCommandRouting("NextTextPlaceholder", PowerPointCommandIds.NextTextPlaceholder, _commandExecutor.RunSelectNextTextPlaceHolder);
                AddCommandRouting("PreviousTextPlaceholder", PowerPointCommandIds.PreviousTextPlaceholder, _commandExecutor.RunSelectPreviousTextPlaceHolder);
                AddCommandRouting("OpenLayoutsTool", PowerPointCommandIds.OpenLayoutTools, _commandExecutor.RunOpenLayoutsTool);
                AddCommandRouting("OpenPropertiesDialog", PowerPointCommandIds.OpenPropertiesDialog, _commandExecutor.RunOpenPropertiesDialog);
                AddCommandRouting("IncreaseShapeSize", 41, _commandExecutor.RunIncreaseShapeSizeAutomationAction);
                AddCommandRouting("DecreaseShapeSize", 42, _commandExecutor.RunDecreaseShapeSizeAutomationAction);
                AddCommandRouting("SwapPositions", 88, _commandExecutor.RunSwapPositionsAutomationAction);
                AddCommandRouting("LaunchLinkedItemManager", PowerPointCommandIds.LaunchLinkedItemManager, _commandExecutor.RunLaunchLinkedItemManagerAutomationAction);
                AddCommandRouting("OfficeToolsManager", PowerPointCommandIds.OfficeToolsManager, _commandExecutor.RunLaunchOfficeToolsManagerAutomationAction);
                AddCommandRouting("VerticalDistributionCycle", 96, _commandExecutor.RunVerticalDistributionCycleCommand);
                AddCommandRouting("HorizontalDistributionCycle", 97, _commandExecutor.RunHorizontalDistributionCycleCommand);
                AddCommandRouting("CustomPaste", PowerPointCommandIds.CustomPaste, _commandExecutor.RunCustomPaste);
                AddCommandRouting("LaunchSetScale", PowerPointCommandIds.LaunchSetScale, _commandExecutor.RunLaunchSetScaleAutomationAction);
                AddCommandRouting("HighlightLinksPresentation", PowerPointCommandIds.HighlightLinksPresentation, _commandExecutor.RunHighlightLinkedContentForPresentation);
                AddCommandRouting("HighlightLinksSelection", PowerPointCommandIds.HighlightLinksSelection, _commandExecutor.RunHighlightLinkedContentForCurrentSelection);
                AddCommandRouting("HighlightLinksSlides", PowerPointCommandIds.HighlightLinksSlides, _commandExecutor.RunHighlightLinkedContentForCurrentSlide);
                AddCommandRouting("RemoveHighlightedLinksFromPresentation", PowerPointCommandIds.RemoveHighlightedLinksFromPresentation, _commandExecutor.RunRemoveHighlightedLinksFromPresentation);
                AddCommandRouting("PasteFormat", PowerPointCommandIds.PasteFormat, _commandExecutor.RunPasteFormat);
                AddCommandRouting("PasteColor", PowerPointCommandIds.PasteColor, _commandExecutor.RunPasteColor);
                AddCommandRouting("PasteAlignment", PowerPointCommandIds.PasteAlignment, _commandExecutor.RunPasteAlignment);
                AddCommandRouting("PasteMargin", PowerPointCommandIds.PasteMargin, _commandExecutor.RunPasteMargin);
                AddCommandRouting("HorizontalResizeAndDistribute", 133, _commandExecutor.RunHorizontalResizeAndDistribute);
                AddCommandRouting("VerticalResizeAndDistribute", 132, _commandExecutor.RunVerticalResizeAndDistribute);
                AddCommandRouting("LaunchChartBuilder", 117, _commandExecutor.LaunchChartBuilder);
                AddCommandRouting("RefreshMITEZAChart", 119, _commandExecutor.RefreshMITEZAChart);
                AddCommandRouting("EditMITEZAChart", 118, _commandExecutor.EditMITEZAChart);
                AddCommandRouting("ValidateChartingGroup", 123, _commandExecutor.ValidateChartingGroup);
                AddCommandRouting("LaunchTaskPaneChartBuilder", 162, _commandExecutor.LaunchTaskPaneChartBuilder);
                // Names starting with NativePowerPoint in this table still get executor handlers,
                // unlike the NativePowerPoint names added to CommandNameMap below. The prefix
                // alone does not decide whether a handler is bound.
                AddCommandRouting("NativePowerPointAddSection", PowerPointCommandIds.NativePowerPointAddSection, _commandExecutor.RunNativePowerPointAddSection);
                AddCommandRouting("NativePowerPointIncreaseFontSize", PowerPointCommandIds.NativePowerPointIncreaseFontSize, _commandExecutor.RunNativePowerPointIncreaseFontSize);
                AddCommandRouting("NativePowerPointDecreaseFontSize", PowerPointCommandIds.NativePowerPointDecreaseFontSize, _commandExecutor.RunNativePowerPointDecreaseFontSize);
                AddCommandRouting("NativePowerPointFontProperties", PowerPointCommandIds.NativePowerPointFontProperties, _commandExecutor.RunNativePowerPointFontProperties);
                AddCommandRouting("NativePowerPointDuplicateSelectedShapes", PowerPointCommandIds.NativePowerPointDuplicateSelectedShapes, _commandExecutor.RunNativePowerPointDuplicateSelectedShapes);
                AddCommandRouting("NativePowerPointPasteSpecial", PowerPointCommandIds.NativePowerPointPasteSpecial, _commandExecutor.RunNativePowerPointPasteSpecial);
                AddCommandRouting("NativePowerPointGroupObjects", PowerPointCommandIds.NativePowerPointGroupObjects, _commandExecutor.RunNativePowerPointGroupObjects);
                AddCommandRouting("NativePowerPointUngroupObjects", PowerPointCommandIds.NativePowerPointUngroupObjects, _commandExecutor.RunNativePowerPointUngroupObjects);
                AddCommandRouting("NativePowerPointResetTextFormatting", PowerPointCommandIds.NativePowerPointResetTextFormatting, _commandExecutor.RunNativePowerPointResetTextFormatting);
                AddCommandRouting("UnlinkSelection", PowerPointCommandIds.UnlinkSelection, _commandExecutor.RunUnlinkSelection);
                AddCommandRouting("UnlinkSlide", PowerPointCommandIds.UnlinkSlide, _commandExecutor.RunUnlinkSlide);
                AddCommandRouting("UnlinkPresentation", PowerPointCommandIds.UnlinkPresentation, _commandExecutor.RunUnlinkPresentation);
                AddCommandRouting("SelectNextLinkedItem", PowerPointCommandIds.SelectNextLinkedItem, _commandExecutor.RunSelectNextLinkedItem);
                AddCommandRouting("SelectPreviousLinkedItem", PowerPointCommandIds.SelectPreviousLinkedItem, _commandExecutor.RunSelectPreviousLinkedItem);
                AddCommandRouting("NativePowerPointBringObjectForward", PowerPointCommandIds.NativePowerPointBringObjectForward, _commandExecutor.RunNativePowerPointBringObjectForward);
                AddCommandRouting("NativePowerPointBringObjectToFront", PowerPointCommandIds.NativePowerPointBringObjectToFront, _commandExecutor.RunNativePowerPointBringObjectToFront);
                AddCommandRouting("NativePowerPointSendObjectBackward", PowerPointCommandIds.NativePowerPointSendObjectBackward, _commandExecutor.RunNativePowerPointSendObjectBackward);
                AddCommandRouting("NativePowerPointSendObjectToBack", PowerPointCommandIds.NativePowerPointSendObjectToBack, _commandExecutor.RunNativePowerPointSendObjectToBack);
                AddCommandRouting("NativePowerPointHeaderFooter", PowerPointCommandIds.NativePowerPointHeaderFooter, _commandExecutor.RunNativePowerPointHeaderFooter);
                AddCommandRouting("NativePowerPointHeaderFooter2", PowerPointCommandIds.NativePowerPointHeaderFooter2, _commandExecutor.RunNativePowerPointHeaderFooter2);
                AddCommandRouting("NativePowerPointHeaderFooter3", PowerPointCommandIds.NativePowerPointHeaderFooter3, _commandExecutor.RunNativePowerPointHeaderFooter3);
                AddCommandRouting("NativePowerPointHeaderFooter4", PowerPointCommandIds.NativePowerPointHeaderFooter4, _commandExecutor.RunNativePowerPointHeaderFooter4);
                AddCommandRouting("MoveSlidesNotesToASlide", PowerPointCommandIds.MoveSlidesNotesToASlide, _commandExecutor.RunMoveNotesToSlide);
                AddCommandRouting("DeleteAllSlidesNotes", PowerPointCommandIds.DeleteAllSlidesNotes, _commandExecutor.RunDeleteAllSlideNotes);
                // Handlers are passed as delegates, so any executor method with a compatible
                // signature can be bound whatever its name. InvokeLogin here and the chart methods
                // above, for example, lack the Run prefix that most handlers use.
                AddCommandRouting("Login", PowerPointCommandIds.Login, _commandExecutor.InvokeLogin);
                AddCommandRouting("ImportAutobackupSettingsFromServer", 251, _commandExecutor.ImportAutobackupSettingsFromServer);
                AddCommandRouting("EmpowerNewPresentation", PowerPointCommandIds.EmpowerNewPresentation, _commandExecutor.RunEmpowerNewPresentation);
                AddCommandRouting("EmpowerFavorites", PowerPointCommandIds.EmpowerFavorites, _commandExecutor.RunEmpowerFavorites);
                AddCommandRouting("EmpowerPresentation", PowerPointCommandIds.EmpowerPresentation, _commandExecutor.RunEmpowerPresentation);
                AddCommandRouting("EmpowerSlides", PowerPointCommandIds.EmpowerSlides, _commandExecutor.RunEmpowerSlides);
                AddCommandRouting("EmpowerIcons", PowerPointCommandIds.EmpowerIcons, _commandExecutor.RunEmpowerIcons);
                AddCommandRouting("EmpowerImages", PowerPointCommandIds.EmpowerImages, _commandExecutor.RunEmpowerImages);
                AddCommandRouting("EmpowerTextElements", PowerPointCommandIds.EmpowerTextElements, _commandExecutor.RunEmpowerTextElements);
                AddCommandRouting("EmpowerChart", PowerPointCommandIds.EmpowerChart, _commandExecutor.RunEmpowerChart);
                AddCommandRouting("EmpowerTable", PowerPointCommandIds.EmpowerTable, _commandExecutor.RunEmpowerTable);
                AddCommandRouting("EmpowerAgenda", PowerPointCommandIds.EmpowerAgenda, _commandExecutor.RunEmpowerAgenda);
                AddCommandRouting("EmpowerDesignCheck", PowerPointCommandIds.EmpowerDesignCheck, _commandExecutor.RunEmpowerDesignCheck);
                AddCommandRouting("EmpowerContentLibrarySave", PowerPointCommandIds.EmpowerContentLibrarySave, _commandExecutor.RunContentLibrarySave);
                AddCommandRouting("EmpowerContentLibraryFooter", PowerPointCommandIds.EmpowerContentLibraryFooter, _commandExecutor.RunContentLibraryFooter);
                AddCommandRouting("EmpowerContentLibraryPresentationSettings", PowerPointCommandIds.EmpowerContentLibraryPresentationSettings, _commandExecutor.RunContentLibraryPresentationSettings);
                AddCommandRouting("EmpowerContentLibraryGoTo", PowerPointCommandIds.EmpowerContentLibraryGoTo, _commandExecutor.RunContentLibraryGoTo);
                AddCommandRouting("EmpowerContentLibraryFullLibrary", PowerPointCommandIds.EmpowerContentLibraryFullLibrary, _commandExecutor.RunContentLibraryFullLibrary);
                AddCommandRouting("EmpowerUpdate", PowerPointCommandIds.EmpowerUpdate, _commandExecutor.RunEmpowerUpdate);
                AddCommandRouting("EmpowerContentLibraryCustomizingTool", PowerPointCommandIds.EmpowerContentLibraryCustomizingTool, _commandExecutor.RunContentLibraryCustomizingTool);
                // The distribute rows and the native align rows are the last handler
                // registrations. Every entry after them is name-to-id only.
                AddCommandRouting("DistributeHorizontally", PowerPointCommandIds.DistributeHorizontally, _commandExecutor.RunDistributeHorizontally);
                AddCommandRouting("DistributeHorizontallyEdgeToEdge", PowerPointCommandIds.DistributeHorizontallyEdgeToEdge, _commandExecutor.RunDistributeHorizontallyEdgeToEdge);
                AddCommandRouting("DistributeToSlideHorizontally", PowerPointCommandIds.DistributeToSlideHorizontally, _commandExecutor.RunDistributeToSlideHorizontally);
                AddCommandRouting("DistributeVertically", PowerPointCommandIds.DistributeVertically, _commandExecutor.RunDistributeVertically);
                AddCommandRouting("DistributeVerticallyEdgeToEdge", PowerPointCommandIds.DistributeVerticallyEdgeToEdge, _commandExecutor.RunDistributeVerticallyEdgeToEdge);
                AddCommandRouting("DistributeToSlideVertically", PowerPointCommandIds.DistributeToSlideVertically, _commandExecutor.RunDistributeToSlideVertically);
                AddCommandRouting("NativeAlignShapeLeft", PowerPointCommandIds.NativeAlignShapeLeft, _commandExecutor.RunAlignLeft);
                AddCommandRouting("NativeAlignShapeCenter", PowerPointCommandIds.NativeAlignShapeCenter, _commandExecutor.RunAlignCenter);
                AddCommandRouting("NativeAlignShapeRight", PowerPointCommandIds.NativeAlignShapeRight, _commandExecutor.RunAlignRight);
                AddCommandRouting("NativeAlignShapeTop", PowerPointCommandIds.NativeAlignShapeTop, _commandExecutor.RunAlignTop);
                AddCommandRouting("NativeAlignShapeMiddle", PowerPointCommandIds.NativeAlignShapeMiddle, _commandExecutor.RunAlignMiddle);
                AddCommandRouting("NativeAlignShapeBottom", PowerPointCommandIds.NativeAlignShapeBottom, _commandExecutor.RunAlignBottom);

                // From here on only name-to-id entries are added. They let a name such as
                // NativePowerPointUndo resolve to its id, but nothing in this class binds an
                // executor method to them.
                CommandNameMap.Add("NativePowerPointCopy", PowerPointCommandIds.NativePowerPointCopy);
                CommandNameMap.Add("NativePowerPointCopyFormat", PowerPointCommandIds.NativePowerPointCopyFormat);
                CommandNameMap.Add("NativePowerPointCut", PowerPointCommandIds.NativePowerPointCut);
                CommandNameMap.Add("NativePowerPointPaste", PowerPointCommandIds.NativePowerPointPaste);
                CommandNameMap.Add("NativePowerPointPasteFormat", PowerPointCommandIds.NativePowerPointPasteFormat);
                CommandNameMap.Add("NativePowerPointDeleteWordToLeft", PowerPointCommandIds.NativePowerPointDeleteWordToLeft);
                CommandNameMap.Add("NativePowerPointInsertNewSlide", PowerPointCommandIds.NativePowerPointInsertNewSlide);
                CommandNameMap.Add("NativePowerPointBold", PowerPointCommandIds.NativePowerPointBold);
                CommandNameMap.Add("NativePowerPointCenterText", PowerPointCommandIds.NativePowerPointCenterText);
                CommandNameMap.Add("NativePowerPointItalics", PowerPointCommandIds.NativePowerPointItalics);
                CommandNameMap.Add("NativePowerPointLeftAlignText", PowerPointCommandIds.NativePowerPointLeftAlignText);
                CommandNameMap.Add("NativePowerPointRightAlignText", PowerPointCommandIds.NativePowerPointRightAlignText);
                CommandNameMap.Add("NativePowerPointUnderline", PowerPointCommandIds.NativePowerPointUnderline);
                CommandNameMap.Add("NativePowerPointMoveDownOneParagraph", PowerPointCommandIds.NativePowerPointMoveDownOneParagraph);
                CommandNameMap.Add("NativePowerPointMoveLeftOneWord", PowerPointCommandIds.NativePowerPointMoveLeftOneWord);
                CommandNameMap.Add("NativePowerPointMoveRightOneWord", PowerPointCommandIds.NativePowerPointMoveRightOneWord);
                CommandNameMap.Add("NativePowerPointMoveToEnd", PowerPointCommandIds.NativePowerPointMoveToEnd);
                CommandNameMap.Add("NativePowerPointMoveToStart", PowerPointCommandIds.NativePowerPointMoveToStart);
                CommandNameMap.Add("NativePowerPointMoveUpOneParagraph", PowerPointCommandIds.NativePowerPointMoveUpOneParagraph);
                CommandNameMap.Add("NativePowerPointSelectAll", PowerPointCommandIds.NativePowerPointSelectAll);
                CommandNameMap.Add("NativePowerPointSelectLeftOneWord", PowerPointCommandIds.NativePowerPointSelectLeftOneWord);
                CommandNameMap.Add("NativePowerPointSelectRightOneWord", PowerPointCommandIds.NativePowerPointSelectRightOneWord);
                CommandNameMap.Add("NativePowerPointSelectToEnd", PowerPointCommandIds.NativePowerPointSelectToEnd);
                CommandNameMap.Add("NativePowerPointSelectToStart", PowerPointCommandIds.NativePowerPointSelectToStart);
                CommandNameMap.Add("NativePowerPointCloseWindow", PowerPointCommandIds.NativePowerPointCloseWindow);
                CommandNameMap.Add("NativePowerPointCreateNewPresentation", PowerPointCommandIds.NativePowerPointCreateNewPresentation);
                CommandNameMap.Add("NativePowerPointOpenFile", PowerPointCommandIds.NativePowerPointOpenFile);
                CommandNameMap.Add("NativePowerPointPrint", PowerPointCommandIds.NativePowerPointPrint);
                CommandNameMap.Add("NativePowerPointQuit", PowerPointCommandIds.NativePowerPointQuit);
                CommandNameMap.Add("NativePowerPointSave", PowerPointCommandIds.NativePowerPointSave);
                CommandNameMap.Add("NativePowerPointDuplicatePresentation", PowerPointCommandIds.NativePowerPointDuplicatePresentation);
                CommandNameMap.Add("NativePowerPointFind", PowerPointCommandIds.NativePowerPointFind);
                CommandNameMap.Add("NativePowerPointInsertHyperlink", PowerPointCommandIds.NativePowerPointInsertHyperlink);
                CommandNameMap.Add("NativePowerPointRedo", PowerPointCommandIds.NativePowerPointRedo);
                CommandNameMap.Add("NativePowerPointReplace", PowerPointCommandIds.NativePowerPointReplace);
                CommandNameMap.Add("NativePowerPointUndo", PowerPointCommandIds.NativePowerPointUndo);
            }
            catch (Exception ex)
            {
                // Wraps any failure with the router name and the inner message, keeping the
                // original exception as InnerException so its stack trace survives. A
                // NullReferenceException from an unset executor also arrives here.
                throw new Exception("PowerPointCommandRouter: Error Building Command Name Map(" + ex.Message + ")", ex);
            }
        }

        #endregion Protected Methods

        #region Protected Properties

        /// <summary>
        /// Returns the PowerPointQuickKeyManager singleton. PowerPointQuickKeyRouter reads its
        /// bindings from the same object, so both routers work from one set of key bindings.
        /// </summary>
        protected override QuickKeyManager KeyBindingManager
        {
            get { return PowerPointQuickKeyManager.Instance; }
        }

        #endregion Protected Properties

        /// <summary>
        /// Ignores the status argument: whatever value is passed, the call changes nothing for this
        /// router.
        /// </summary>
        public override void SetApplicationInteractivityStatus(bool status)
        {
        }

        /// <summary>
        /// Shared instance, created when the type is first initialized through the implicit
        /// parameterless constructor. It is a public mutable field rather than a read-only
        /// property. Assigning a new router here changes what every later reader gets, including
        /// each PowerPointQuickKeyRouter constructed afterwards.
        /// </summary>
        public static PowerPointCommandRouter Instance = new PowerPointCommandRouter();

        /// <summary>
        /// Releases only the automation context and leaves _commandExecutor in place. Clearing the
        /// field after disposing makes a second Dispose call do nothing, instead of disposing the
        /// same context twice.
        /// </summary>
        public void Dispose()
        {
            if (_automationContext != null)
            {
                _automationContext.Dispose();
                _automationContext = null;
            }
        }
    }
}
