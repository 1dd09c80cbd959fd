/*
 * Routes each add-in command to an automation action, in one of two modes chosen by a boolean
 * flag. In check mode, most commands build the action and return the answer from
 * CanExecuteAction(true). In run mode they build a new instance, call Execute and return true.
 * Several groups (native PowerPoint commands, manager launchers, library views, alignment and
 * distribution) never ask the action, so a check on them either returns true without work or runs
 * the command anyway. The constructor stores the shared context and its application wrapper, which
 * later calls read. It also prepares the quick-key singleton that the cycle commands index by key.
 */
using System;
using MITEZA.Localization;
using FENDALIO.PowerPointWrappers;
using MITEZA.PowerPointAutomation;
using MITEZA.PowerPointCharting;
using MITEZA.PowerPointCharting.AutomationAction;
using MITEZA.PowerPointLayout;
using MITEZA.PowerPointLayoutApi;
using MITEZA.PowerPointLinking;
using MITEZA.PowerPointLinkingApi;
using MITEZA.PowerPoint;
using MITEZA.PowerPointOfficeToolsManagerApi;
using MITEZA.UiOfficeComBridge;
using FENDALIO.Automation;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using FENDALIO.OfficeAutomation;

namespace FENDALIO.PowerPoint
{
    /// <summary>
    /// Dispatches add-in commands to automation actions. Every public command takes
    /// onlyCheckIfCanExecute: when true it asks the action whether it can run and returns that
    /// answer without running it. When false it runs the action and returns true, so in run mode
    /// the return value never carries the outcome of the action.
    /// </summary>
    internal class PowerPointCommandExecutor
    {
        /// <summary>
        /// Holds the wrapper that the context's PowerPointApplication returned when this executor
        /// was built. The linking, layout, native, notes and highlight commands pass this stored
        /// value to their actions. The chart-builder and login commands read the property from the
        /// context on each call instead. The two paths see the same object only while the context
        /// keeps returning it.
        /// </summary>
        private ApplicationWrapper _application;

        /// <summary>
        /// The library, footer, update, customizing-tool and cycle-step actions receive this whole
        /// context, not just the application. It is assigned here only in the constructor.
        /// _application is taken from it once, at that moment, and is not refreshed if this field
        /// later changes.
        /// </summary>
        public PowerPointAutomationContext _automationContext;



        /// <summary>
        /// Stores the context and keeps its PowerPoint application wrapper, which most commands
        /// pass to their actions. The cycle commands later read
        /// PowerpointQuickKeyAutomationActionMap.Instance, so that singleton must be initialized
        /// here before any of them run.
        /// </summary>
        public PowerPointCommandExecutor(PowerPointAutomationContext automationContext)
        {
            // The field is set before Initialize runs because Initialize is handed this field, not
            // the parameter. At this point both refer to the same object, so the map and the
            // executor start out sharing one context.
            _automationContext = automationContext;
            // Read a single time. If the context later returns a different application object,
            // every command that uses _application keeps working with this first one, while the
            // chart and login commands would pick up the new one.
            _application = automationContext.PowerPointApplication;
            // Pass this execution context whenver Quickkey button is clicked
            PowerpointQuickKeyAutomationActionMap.Instance.Initialize(_automationContext);
        }

        /// <summary>
        /// Executes the Paste Range As Picture Automation.
        /// </summary>
        public bool RunPasteRangeAsPicture(bool onlyCheckIfCanExecute = false)
        {
            // Starts as true so that run mode always reports success. Only the check branch
            // replaces it with the action's own answer.
            var result = true;
            // Example: RunPasteRangeAsPicture(true) builds an action, asks it, and returns its
            // answer, for instance false, without pasting anything. RunPasteRangeAsPicture() skips
            // the question, runs the paste and returns true even if the action did nothing.
            if (onlyCheckIfCanExecute)
            {
                // The check branch and the run branch each build their own action instance. The
                // constructor arguments must stay the same in both branches, or the check would
                // judge a different command from the one that runs.
                var automation = new PasteIntoActivePowerPointSelectionAutomationAction(_application,DestinationType.PasteRangeAsPicture,"PasteRangeAsPicture","LINKING");
                // Every CanExecuteAction call in this class passes true. What that argument
                // controls is decided inside the action, so a new command of this shape should
                // pass the same value to match its neighbours.
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteIntoActivePowerPointSelectionAutomationAction(_application, DestinationType.PasteRangeAsPicture, "PasteRangeAsPicture", "LINKING");
                // This is a separate instance from any that a check call created. A check followed
                // by a run therefore builds two actions, and nothing the first one learned carries
                // into the second. An exception from Execute is not caught here and reaches the
                // caller directly.
                automation.Execute();
            }

            // In run mode this is still true however the paste went. A failure inside Execute
            // reaches the caller only as an exception.
            return result;
        }

        /// <summary>
        /// Executes the Paste Range As Text Automation.
        /// </summary>
        public bool RunPasteRangeAsText(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Same flow as the picture paste, with DestinationType.PasteRangeAsText and the name
            // string that matches it. In all five paste-range commands the group string stays
            // "LINKING" and the action type stays
            // PasteIntoActivePowerPointSelectionAutomationAction.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteIntoActivePowerPointSelectionAutomationAction(_application, DestinationType.PasteRangeAsText, "PasteRangeAsText", "LINKING");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteIntoActivePowerPointSelectionAutomationAction(_application, DestinationType.PasteRangeAsText, "PasteRangeAsText", "LINKING");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Executes the Paste Range As Chart Automation.
        /// </summary>
        public bool RunPasteRangeAsChart(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Chart destination. As in each paste-range command, the name string is spelled
            // exactly like the DestinationType member, and both branches must keep that pairing
            // when either one is edited.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteIntoActivePowerPointSelectionAutomationAction(_application, DestinationType.PasteRangeAsChart, "PasteRangeAsChart", "LINKING");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteIntoActivePowerPointSelectionAutomationAction(_application, DestinationType.PasteRangeAsChart, "PasteRangeAsChart", "LINKING");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Go to source.
        /// </summary>
        public bool RunGoToSource(bool onlyCheckIfCanExecute = false)
        {
            // This uses the same check-or-run pattern as the paste commands, with an action that
            // needs only the application.
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                // No name or group string is passed, unlike the paste commands. The action type
                // alone is what identifies this command.
                var automation = new GoToSourceAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new GoToSourceAutomationAction(_application);
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Executes the Update selection.
        /// </summary>
        public bool RunUpdateSelection(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Selection, slide and presentation updates use three distinct action types rather
            // than one type with a scope argument. To change the scope of a command, swap the type
            // in both branches, not an argument value.
            if (onlyCheckIfCanExecute)
            {
                var automation = new UpdateActivePowerPointSelectionAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new UpdateActivePowerPointSelectionAutomationAction(_application);
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Executes the Update presentation.
        /// </summary>
        public bool RunUpdatePresentation(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                // Presentation-wide update. Compared with the selection and slide commands, only
                // the action type changes; the flow, the application argument and the return rules
                // are identical.
                var automation = new UpdateActivePresentationAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new UpdateActivePresentationAutomationAction(_application);
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Executes the Update Slide.
        /// </summary>
        public bool RunUpdateSlide(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                // Slide-level update, between the selection and presentation scopes. It takes the
                // same single application argument as the other update types.
                var automation = new UpdateActiveSlideAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new UpdateActiveSlideAutomationAction(_application);
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Executes the Update Smart.
        /// </summary>
        public bool RunUpdateSmart(bool onlyCheckIfCanExecute = false)
        {
            // The action takes no scope argument. What it updates is decided inside
            // UpdateSmartAutomationAction.
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                // Shares the constructor shape of the scoped update actions, so a caller can
                // switch between smart and scoped updates without any other argument changing.
                var automation = new UpdateSmartAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new UpdateSmartAutomationAction(_application);
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Executes the Paste Range As Table Automation.
        /// </summary>
        public bool RunPasteRangeAsTable(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Table destination of the same paste action. Like the other four, it passes the name
            // string spelled as the DestinationType member and the group "LINKING".
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteIntoActivePowerPointSelectionAutomationAction(_application, DestinationType.PasteRangeAsTable, "PasteRangeAsTable", "LINKING");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteIntoActivePowerPointSelectionAutomationAction(_application, DestinationType.PasteRangeAsTable, "PasteRangeAsTable", "LINKING");
                automation.Execute();
            }

            return result;
        }


        /// <summary>
        /// Executes the Paste Range As Default Automation.
        /// </summary>
        public bool RunPasteRangeAsDefault(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // DestinationType.PasteRangeAsDefault is passed. Which concrete format "default"
            // resolves to is decided inside the action, not by this executor.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteIntoActivePowerPointSelectionAutomationAction(_application, DestinationType.PasteRangeAsDefault, "PasteRangeAsDefault", "LINKING");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteIntoActivePowerPointSelectionAutomationAction(_application, DestinationType.PasteRangeAsDefault, "PasteRangeAsDefault", "LINKING");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Copies the size and position.
        /// </summary>
        public bool RunCopySizeAndPosition(bool onlyCheckIfCanExecute = false)
        {
            // The copy step has no activity or name arguments. The Paste* and Match* commands
            // below take their source from whatever this action copied.
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new CopyFormatAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new CopyFormatAutomationAction(_application);
                // Run mode returns true whether or not anything was copied. A caller cannot learn
                // from this result whether a later paste or match command will find a source to
                // read from.
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the size and position.
        /// </summary>
        public bool RunPasteSizeAndPosition(bool onlyCheckIfCanExecute = false)
        {
            // All Paste* layout commands below share PasteFormatAutomationAction. They differ only
            // in the PasteActivity value and the command name, and every one passes the group
            // "LAYOUT" as the last argument.
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                // The strings here are "PasteSizeOrPosition" with Or, while the method name says
                // And. Only the strings and the PasteActivity member reach the action; the method
                // name does not.
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteSizeOrPosition, "PasteSizeOrPosition", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteSizeOrPosition, "PasteSizeOrPosition", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the top and left.
        /// </summary>
        public bool RunPasteTopAndLeft(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Top and left are carried by one activity value. This is a single paste, not a call
            // to RunPasteTop followed by RunPasteLeft.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteTopAndLeft, "PasteTopAndLeft", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteTopAndLeft, "PasteTopAndLeft", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the position midpoint.
        /// </summary>
        public bool RunPastePositionMidpoint(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Position midpoint. The vertical and horizontal midpoint commands below each pass
            // their own single-axis PasteActivity member instead of this combined one.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PastePositionMidpoint, "PastePositionMidpoint", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PastePositionMidpoint, "PastePositionMidpoint", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the top.
        /// </summary>

        public bool RunPasteTop(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Each of Top, Bottom, Left and Right has its own PasteActivity member. Adding another
            // edge means a new member and another method of this shape, with identical arguments
            // in both branches.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteTop, "PasteTop", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteTop, "PasteTop", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the vertical midpoint.
        /// </summary>
        public bool RunPasteVerticalMidpoint(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Vertical-axis midpoint, kept apart from PastePositionMidpoint. A caller can
            // therefore move a shape on one axis without touching the other.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteVerticalMidpoint, "PasteVerticalMidpoint", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteVerticalMidpoint, "PasteVerticalMidpoint", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the bottom.
        /// </summary>

        public bool RunPasteBottom(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Bottom-edge variant of the single-edge group. It differs from RunPasteTop only in
            // the PasteActivity member and the name string.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteBottom, "PasteBottom", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteBottom, "PasteBottom", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the left.
        /// </summary>

        public bool RunPasteLeft(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Left-edge variant. Both branches pass PasteActivity.PasteLeft with the name
            // "PasteLeft".
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteLeft, "PasteLeft", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteLeft, "PasteLeft", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the horizontal midpoint.
        /// </summary>
        public bool RunPasteHorizontalMidpoint(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Horizontal-axis counterpart of RunPasteVerticalMidpoint. It follows the same shape
            // and uses the same group.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteHorizontalMidpoint, "PasteHorizontalMidpoint", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteHorizontalMidpoint, "PasteHorizontalMidpoint", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the right.
        /// </summary>

        public bool RunPasteRight(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Right-edge variant. It completes the four single-edge commands, which all go through
            // the same action type.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteRight, "PasteRight", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteRight, "PasteRight", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the size.
        /// </summary>

        public bool RunPasteSize(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // PasteSize covers both dimensions. PasteHeight and PasteWidth below each pass a
            // one-dimension member instead, so use those when only one side should change.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteSize, "PasteSize", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteSize, "PasteSize", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the height.
        /// </summary>

        public bool RunPasteHeight(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Height only. It follows the same check-or-run shape as every
            // PasteFormatAutomationAction command here.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteHeight, "PasteHeight", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteHeight, "PasteHeight", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Pastes the width.
        /// </summary>

        public bool RunPasteWidth(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            // Width only, mirroring RunPasteHeight with its own activity member and name string.
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteWidth, "PasteWidth", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteWidth, "PasteWidth", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// onlyCheckIfCanExecute is ignored, so even a check call runs the backup. Only
        /// ExportActionFailedException becomes false; any other exception reaches the caller.
        /// </summary>
        public bool AutoBackUpSettingsAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            // The constructor and Execute are both inside the try. An ExportActionFailedException
            // from either one turns into false, and the true below is reached only when neither
            // throws.
            try
            {
                // The full namespace is written out, which fixes which type is built regardless of
                // the using directives. The method around it carries the same name.
                var automation = new FENDALIO.OfficeAutomation.AutoBackUpSettingsAutomationAction();
                automation.Execute();
            }
            catch (ExportActionFailedException)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Exports the settings.
        /// </summary>
        public bool ExportSettings(bool OnlycheckIfCanExecute = false)
        {
            // As in the backup command, the flag is not read, so any call exports. Construction
            // and execution sit in the try, so an ExportActionFailedException gives false and any
            // other exception escapes to the caller.
            try
            {
                // Built with no arguments. The export receives neither the context nor the
                // application from this executor.
                ExportSettingsAutomationAction exportSettingsAction = new ExportSettingsAutomationAction();
                exportSettingsAction.Execute();
            }
            catch (ExportActionFailedException)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Imports the settings.
        /// </summary>
        public bool ImportSettings(bool OnlycheckIfCanExecute = false)
        {
            // Import counterpart. Here ImportActionFailedException is the type turned into false.
            // An ExportActionFailedException or any other exception thrown from this block is not
            // caught and reaches the caller.
            try
            {
                // The only constructor argument is null. How the import behaves without that value
                // is decided inside the action.
                ImportSettingsAutomationAction importAction = new ImportSettingsAutomationAction(null);
                importAction.Execute();
            }
            catch (ImportActionFailedException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Matches the size.
        /// </summary>
        public bool RunMatchSize(bool onlyCheckIfCanExecute = false)
        {
            // MatchSize goes through PasteFormatAutomationAction like the layout pastes, with its
            // own PasteActivity member and the group "LAYOUT", so it reads the same copied source
            // as they do.
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.MatchSize, "MatchSize", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.MatchSize, "MatchSize", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// The check branch passes "LAYOUT" and "MatchHeight" in the reverse order from the run
        /// branch, so the two branches do not build the action with identical arguments.
        /// </summary>
        public bool RunMatchHeight(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.MatchHeight, "LAYOUT", "MatchHeight");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.MatchHeight, "MatchHeight", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Width member of the match commands. Both branches pass the name "MatchWidth" before
        /// "LAYOUT", the order most commands in this class use.
        /// </summary>
        public bool RunMatchWidth(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.MatchWidth, "MatchWidth", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.MatchWidth, "MatchWidth", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Uses a separate action type from the layout pastes and passes the group "COPY_PASTE".
        /// </summary>
        public bool RunPasteToSelectedSlides(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                // Only a name and a group go to the constructor. There is no activity value,
                // because this action type serves just this one command here.
                var automation = new PasteToSelectedSlidesAutomationAction(_application, "PasteToSelectedSlides", "COPY_PASTE");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteToSelectedSlidesAutomationAction(_application, "PasteToSelectedSlides", "COPY_PASTE");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// The navigation action takes a NavigateActivity value and a name but no group argument.
        /// </summary>
        public bool RunSelectNextTextPlaceHolder(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new NavigateNextOrPreviousTextPlaceHolderAutomationAction(_application, NavigateActivity.GotoNextTextPlaceholder, "NextTextPlaceholder");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new NavigateNextOrPreviousTextPlaceHolderAutomationAction(_application, NavigateActivity.GotoNextTextPlaceholder, "NextTextPlaceholder");
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Mirror of the next-placeholder command. Only the NavigateActivity member and the name
        /// string change, and there is still no group argument.
        /// </summary>
        public bool RunSelectPreviousTextPlaceHolder(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new NavigateNextOrPreviousTextPlaceHolderAutomationAction(_application, NavigateActivity.GotoPreviousTextPlaceholder, "PreviousTextPlaceholder");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new NavigateNextOrPreviousTextPlaceHolderAutomationAction(_application, NavigateActivity.GotoPreviousTextPlaceholder, "PreviousTextPlaceholder");
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// The layout tools command does ask its action in check mode, so it can report that it
        /// cannot run. The linked item and office tools managers further down open even when only a
        /// check was requested.
        /// </summary>
        public bool RunOpenLayoutsTool(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new OpenLayoutToolsAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new OpenLayoutToolsAutomationAction(_application);
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Opens the properties dialog for the current PowerPoint object. It uses the check-or-run
        /// shape and builds its action from the application only.
        /// </summary>
        public bool RunOpenPropertiesDialog(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new OpenPowerPointObjectPropertiesAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new OpenPowerPointObjectPropertiesAutomationAction(_application);
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// The last constructor argument picks the direction: true here to increase, false in the
        /// decrease command below. The name and group are the same in both branches.
        /// </summary>
        public bool RunIncreaseShapeSizeAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new IncreaseDecreaseShapeSizeAutomationAction(_application, "IncreaseShapeSize", "LAYOUT", true);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new IncreaseDecreaseShapeSizeAutomationAction(_application, "IncreaseShapeSize", "LAYOUT", true);
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Decrease counterpart. Both branches pass "DecreaseShapeSize" and false. The group stays
        /// "LAYOUT", so only the name and the direction flag separate it from the increase command.
        /// </summary>
        public bool RunDecreaseShapeSizeAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new IncreaseDecreaseShapeSizeAutomationAction(_application, "DecreaseShapeSize", "LAYOUT", false);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new IncreaseDecreaseShapeSizeAutomationAction(_application, "DecreaseShapeSize", "LAYOUT", false);
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Native commands never check. Even with onlyCheckIfCanExecute true they execute the
        /// PowerPoint command, and they always return true. The two false arguments are the same in
        /// every native command here.
        /// </summary>
        public bool RunNativePowerPointAddSection(bool onlyCheckIfCanExecute = false)
        {
            // The order of the two strings differs between native commands: here and in a few
            // others the group comes first, while most pass the command name first.
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointAddSection, "EDIT", "NativePowerPointAddSection");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// Usual argument order: the name "NativePowerPointDecreaseFontSize" first, then the group
        /// "FORMATTING". The constructor takes the strings by position, so each method's order must
        /// be kept exactly as written.
        /// </summary>
        public bool RunNativePowerPointDecreaseFontSize(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointDecreaseFontSize, "NativePowerPointDecreaseFontSize", "FORMATTING");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// Group first, then name, in the same order as AddSection. The LAYOUT group here covers a
        /// command that copies shapes rather than moving them.
        /// </summary>
        public bool RunNativePowerPointDuplicateSelectedShapes(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointDuplicateSelectedShapes, "LAYOUT", "NativePowerPointDuplicateSelectedShapes");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// Opens PowerPoint's own font dialog through the same native action, in the FORMATTING
        /// group with the name first.
        /// </summary>
        public bool RunNativePowerPointFontProperties(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointFontProperties, "NativePowerPointFontProperties", "FORMATTING");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// Increase twin of the decrease font command. It passes the same group and argument order
        /// with a different PowerPointidMso member.
        /// </summary>
        public bool RunNativePowerPointIncreaseFontSize(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointIncreaseFontSize, "NativePowerPointIncreaseFontSize", "FORMATTING");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// PowerPoint's own paste special, in the group "COPY_PASTE". That is the same group string
        /// that RunPasteToSelectedSlides passes to its action.
        /// </summary>
        public bool RunNativePowerPointPasteSpecial(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointPasteSpecial, "NativePowerPointPasteSpecial", "COPY_PASTE");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// Group and ungroup use separate PowerPointidMso members. Both pass the name first and
        /// "LAYOUT" as the group.
        /// </summary>
        public bool RunNativePowerPointGroupObjects(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointGroupObjects, "NativePowerPointGroupObjects", "LAYOUT");
            automationAction.Execute();
            return true;
        }

        public bool RunNativePowerPointUngroupObjects(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointUngroupObjects, "NativePowerPointUngroupObjects", "LAYOUT");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// Resets text formatting through the native command. Like the font-size commands it
        /// belongs to the FORMATTING group, and it has no check.
        /// </summary>
        public bool RunNativePowerPointResetTextFormatting(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointResetTextFormatting, "NativePowerPointResetTextFormatting", "FORMATTING");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// Swap positions in the check-or-run shape. The action takes only the application, so
        /// which shapes swap, and how many must be selected, is decided inside it.
        /// </summary>
        public bool RunSwapPositionsAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new SwapPositionsAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new SwapPositionsAutomationAction(_application);
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// There is no check branch, so a check call opens the manager and returns true.
        /// </summary>
        public bool RunLaunchLinkedItemManagerAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            var linkedItemManagerAction = new LaunchLinkedItemManagerAutomationAction(_application);
            // Execute runs on every call, so anything that polls this method for enabled state
            // would open the manager each time.
            linkedItemManagerAction.Execute();
            return true;
        }

        /// <summary>
        /// Same no-check shape as the linked item manager. The tools manager opens even when only a
        /// check was requested, and true comes back either way.
        /// </summary>
        public bool RunLaunchOfficeToolsManagerAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            var officeToolsManagerAction = new OfficeToolsManagerAutomationAction(_application);
            officeToolsManagerAction.Execute();
            return true;
        }

        /// <summary>
        /// A check always reports that the command can run, because no action is asked. Run mode
        /// executes the cycle registered under this key in the map. A missing key throws
        /// KeyNotFoundException, which is a standard Dictionary indexer behavior if CycleInstances
        /// is a dictionary.
        /// </summary>
        public bool RunVerticalDistributionCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            // The check returns before the map is touched. A check can therefore never fail on a
            // missing key, and a missing key shows up only on an actual run.
            if (onlyCheckIfCanExecute)
            {
                return true;
            }
            //run the next autoamtion available in the cycle using the PowerpointQuickKeyAutomationActionMap
            PowerpointQuickKeyAutomationActionMap.Instance.CycleInstances["VerticalDistributionCycle"].Execute();
            // Whatever the cycle entry did, the caller receives true. Only an exception from
            // Execute can signal a problem.
            return true;
        }
        /// <summary>
        /// Horizontal twin of the vertical cycle command. The key differs only in Horizontal versus
        /// Vertical and must match the key held in CycleInstances exactly, including case.
        /// </summary>
        public bool RunHorizontalDistributionCycleCommand(bool onlyCheckIfCanExecute = false)
        {
            if (onlyCheckIfCanExecute)
            {
                return true;
            }
            //run the next autoamtion available in the cycle using the PowerpointQuickKeyAutomationActionMap
            PowerpointQuickKeyAutomationActionMap.Instance.CycleInstances["HorizontalDistributionCycle"].Execute();
            return true;
        }

        /// <summary>
        /// Unlinking mirrors the update commands. Selection, slide and presentation each have their
        /// own action type, built from the application alone.
        /// </summary>
        public bool RunUnlinkSelection(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new UnlinkActivePowerPointSelectionAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new UnlinkActivePowerPointSelectionAutomationAction(_application);
                automation.Execute();
            }
            return result;
        }

        public bool RunUnlinkSlide(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                // The type name UnlnkActiveSlideAutomationAction is spelled as the referenced
                // class declares it.
                var automation = new UnlnkActiveSlideAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new UnlnkActiveSlideAutomationAction(_application);
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Presentation-wide unlink. It is the widest of the three unlink scopes and has the same
        /// check-or-run shape as the others.
        /// </summary>
        public bool RunUnlinkPresentation(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new UnlinkActivePresentationAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new UnlinkActivePresentationAutomationAction(_application);
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Linked-item navigation passes the group "LINKING". The text-placeholder navigation above
        /// uses a different action type that takes no group.
        /// </summary>
        public bool RunSelectNextLinkedItem(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new NavigateNextOrPreviousLinkedItemAutomationAction(_application, NavigateActivity.GotoNextLinkedItem, "SelectNextLinkedItem", "LINKING");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new NavigateNextOrPreviousLinkedItemAutomationAction(_application, NavigateActivity.GotoNextLinkedItem, "SelectNextLinkedItem", "LINKING");
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Previous linked item. Only the NavigateActivity member and the name string differ from
        /// the next-item command.
        /// </summary>
        public bool RunSelectPreviousLinkedItem(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new NavigateNextOrPreviousLinkedItemAutomationAction(_application, NavigateActivity.GotoPreviousLinkedItem, "SelectPreviousLinkedItem", "LINKING");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new NavigateNextOrPreviousLinkedItemAutomationAction(_application, NavigateActivity.GotoPreviousLinkedItem, "SelectPreviousLinkedItem", "LINKING");
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// CustomPaste is one more PasteFormatAutomationAction activity in the "LAYOUT" group.
        /// Which attributes it pastes is decided inside the action, not chosen here.
        /// </summary>
        public bool RunCustomPaste(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.CustomPaste, "CustomPaste", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.CustomPaste, "CustomPaste", "LAYOUT");
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Group first, then name, like AddSection. The other three z-order commands below pass the
        /// name first.
        /// </summary>
        public bool RunNativePowerPointBringObjectToFront(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointBringObjectToFront, "LAYOUT", "NativePowerPointBringObjectToFront");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// One step forward in the stacking order. Name first, group "LAYOUT".
        /// </summary>
        public bool RunNativePowerPointBringObjectForward(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointBringObjectForward, "NativePowerPointBringObjectForward", "LAYOUT");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// One step backward. This is the counterpart of BringObjectForward, with the same argument
        /// order.
        /// </summary>
        public bool RunNativePowerPointSendObjectBackward(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointSendObjectBackward, "NativePowerPointSendObjectBackward", "LAYOUT");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// To the back. This is the counterpart of BringObjectToFront, but its two strings come in
        /// the name-first order.
        /// </summary>
        public bool RunNativePowerPointSendObjectToBack(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointSendObjectToBack, "NativePowerPointSendObjectToBack", "LAYOUT");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// The first of four header-footer entry points. All four pass the same PowerPointidMso
        /// member and the group "LAYOUT".
        /// </summary>
        public bool RunNativePowerPointHeaderFooter(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointHeaderFooter, "NativePowerPointHeaderFooter", "LAYOUT");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// The three HeaderFooter variants all run the same
        /// PowerPointidMso.NativePowerPointHeaderFooter. They differ only in the command name
        /// passed, which lets separate entry points map to one native command.
        /// </summary>
        public bool RunNativePowerPointHeaderFooter2(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointHeaderFooter, "NativePowerPointHeaderFooter2", "LAYOUT");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// Third name over the same native command. Only "NativePowerPointHeaderFooter3" separates
        /// it from its siblings.
        /// </summary>
        public bool RunNativePowerPointHeaderFooter3(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointHeaderFooter, "NativePowerPointHeaderFooter3", "LAYOUT");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// Fourth name over the same native command. It runs the same PowerPoint dialog as the
        /// other three.
        /// </summary>
        public bool RunNativePowerPointHeaderFooter4(bool onlyCheckIfCanExecute = false)
        {
            var automationAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, PowerPointidMso.NativePowerPointHeaderFooter, "NativePowerPointHeaderFooter4", "LAYOUT");
            automationAction.Execute();
            return true;
        }

        /// <summary>
        /// No check. The scale dialog launches even when only a check was requested, and true is
        /// returned in both modes.
        /// </summary>
        public bool RunLaunchSetScaleAutomationAction(bool onlyCheckIfCanExecute = false)
        {
            var scaleOperationAutomationAction = new LaunchSetScaleAutomationAction(_application);
            scaleOperationAutomationAction.Execute();
            return true;
        }

        /// <summary>
        /// Highlighting has the check-or-run shape for presentation, selection and slide scopes,
        /// each with its own action type. Removal below has only a presentation-level command in
        /// this class.
        /// </summary>
        public bool RunHighlightLinkedContentForPresentation(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new HighlightPresentationLinksAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new HighlightPresentationLinksAutomationAction(_application);
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Selection scope of the highlight commands, built from the application only, like its
        /// presentation and slide siblings.
        /// </summary>
        public bool RunHighlightLinkedContentForCurrentSelection(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new HighlightPowerPointSelectionLinksAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new HighlightPowerPointSelectionLinksAutomationAction(_application);
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Slide scope. Its type name is singular (HighlightActiveSlideLinkAutomationAction), which
        /// differs from the plural used by its siblings.
        /// </summary>
        public bool RunHighlightLinkedContentForCurrentSlide(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new HighlightActiveSlideLinkAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new HighlightActiveSlideLinkAutomationAction(_application);
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Removal exists here only at presentation level. There is no selection or slide variant
        /// to pair with the scoped highlight commands.
        /// </summary>
        public bool RunRemoveHighlightedLinksFromPresentation(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new RemoveHighlightedLinksFromPresentationAutomationAction(_application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new RemoveHighlightedLinksFromPresentationAutomationAction(_application);
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Launches the chart builder.
        /// </summary>
        public bool LaunchChartBuilder(bool onlyCheckIfCanExecute = false)
        {
            // The check branch returns the action's answer directly. Run mode always returns true.
            if (onlyCheckIfCanExecute)
            {
                // Reads the application from the context on each call rather than using
                // _application. The name and the operation type must match in both branches.
                var automation = new LaunchChartBuilderAutomationAction(_automationContext.PowerPointApplication, "LaunchChartBuilder", ChartOperationType.NewChart);
                return automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new LaunchChartBuilderAutomationAction(_automationContext.PowerPointApplication, "LaunchChartBuilder", ChartOperationType.NewChart);
                automation.Execute();
            }
            // Reached only in run mode, because the check branch has already returned. A failed
            // launch can only surface as an exception from Execute.
            return true;
        }

        /// <summary>
        /// Launches the edit Chart.
        /// </summary>
        public bool EditMITEZAChart(bool onlyCheckIfCanExecute = false)
        {
            // This uses the same action type as the new-chart command.
            // ChartOperationType.EditChart selects editing, and the name string identifies the
            // command.
            if (onlyCheckIfCanExecute)
            {
                var automation = new LaunchChartBuilderAutomationAction(_automationContext.PowerPointApplication, "EditMITEZAChart", ChartOperationType.EditChart);
                return automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new LaunchChartBuilderAutomationAction(_automationContext.PowerPointApplication, "EditMITEZAChart", ChartOperationType.EditChart);
                automation.Execute();
            }
            return true;
        }

        /// <summary>
        /// Refreshes the selected chart.
        /// </summary>
        public bool RefreshMITEZAChart(bool onlyCheckIfCanExecute = false)
        {
            // Refresh uses the same action type, with RefreshSelectedChart and its own name. A
            // check asks the action whether a refresh is possible right now.
            if (onlyCheckIfCanExecute)
            {
                var automation = new LaunchChartBuilderAutomationAction(_automationContext.PowerPointApplication, "RefreshMITEZAChart", ChartOperationType.RefreshSelectedChart);
                return automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new LaunchChartBuilderAutomationAction(_automationContext.PowerPointApplication, "RefreshMITEZAChart", ChartOperationType.RefreshSelectedChart);
                automation.Execute();
            }
            return true;
        }

        /// <summary>
        /// Validates the chart.
        /// </summary>
        public bool ValidateChartingGroup(bool onlyCheckIfCanExecute = false)
        {
            // This command only answers the check. Called in run mode it does nothing and returns
            // true, so it acts as an enabled-state probe for a charting group.
            if (onlyCheckIfCanExecute)
            {
                var automation = new LaunchChartBuilderAutomationAction(_automationContext.PowerPointApplication, "ValidateChartingGroup", ChartOperationType.ValidateSelectedChart);
                return automation.CanExecuteAction(true);
            }
            return true;
        }

        public bool RunMoveNotesToSlide(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                // The boolean selects the notes operation: true moves the notes onto a slide,
                // false deletes them, as the two commands here pass it.
                var automation = new ManagePowerPointNotesAutomationAction(_application,true,"MoveSlidesNotesToASlide");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new ManagePowerPointNotesAutomationAction(_application, true, "MoveSlidesNotesToASlide");
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Delete counterpart of the notes commands. Both branches pass false with the name
        /// "DeleteAllSlidesNotes".
        /// </summary>
        public bool RunDeleteAllSlideNotes(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new ManagePowerPointNotesAutomationAction(_application, false, "DeleteAllSlidesNotes");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new ManagePowerPointNotesAutomationAction(_application, false, "DeleteAllSlidesNotes");
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// There is no check branch, so a check call also triggers the login UI. The action goes
        /// through the UI COM bridge rather than an automation action.
        /// </summary>
        public bool InvokeLogin(bool onlyCheckIfCanExecute = false)
        {
            // A new bridge wraps the application on every call. No bridge is cached between
            // logins.
            var automation = new PowerPointUiComBridge(_automationContext.PowerPointApplication);
            // UiActionConstants.Login selects which UI action the bridge invokes. Any result from
            // InvokeAction is not used, and true is returned.
            automation.InvokeAction(FENDALIO.Interfaces.UiActionConstants.Login);
            return true;
        }

        /// <summary>
        /// Paste format, color, alignment and margin are further PasteFormatAutomationAction
        /// activities in the "LAYOUT" group. Each pairs its member with a name string spelled the
        /// same way.
        /// </summary>
        public bool RunPasteFormat(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteFormat, "PasteFormat", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteFormat, "PasteFormat", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Color only, passed as its own activity member. It differs from RunPasteFormat only in
        /// that member and the name.
        /// </summary>
        public bool RunPasteColor(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteColor, "PasteColor", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteColor, "PasteColor", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Alignment as a pasted attribute. This is different from the native alignment commands at
        /// the end of this class, which go through PowerPoint commands instead.
        /// </summary>
        public bool RunPasteAlignment(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteAlignment, "PasteAlignment", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteAlignment, "PasteAlignment", "LAYOUT");
                automation.Execute();
            }

            return result;
        }

        /// <summary>
        /// Margin variant. Both branches pass PasteActivity.PasteMargin and "PasteMargin".
        /// </summary>
        public bool RunPasteMargin(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteMargin, "PasteMargin", "LAYOUT");
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new PasteFormatAutomationAction(_application, PasteActivity.PasteMargin, "PasteMargin", "LAYOUT");
                automation.Execute();
            }
            return result;
        }

        public bool RunHorizontalResizeAndDistribute(bool onlyCheckIfCanExecute = false)
        {
            // The result is never changed, so this returns true in both modes just like the cycle
            // commands above.
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                return true;
            }
            //run the next autoamtion available in the cycle using the PowerpointQuickKeyAutomationActionMap
            PowerpointQuickKeyAutomationActionMap.Instance.CycleInstances["HorizontalResizeAndDistribute"].Execute();
            return result;
        }

        /// <summary>
        /// Vertical twin of the horizontal resize command. The key "VerticalResizeAndDistribute"
        /// must exist in the map, or the run fails while the check still returns true.
        /// </summary>
        public bool RunVerticalResizeAndDistribute(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                return true;
            }
            //run the next autoamtion available in the cycle using the PowerpointQuickKeyAutomationActionMap
            PowerpointQuickKeyAutomationActionMap.Instance.CycleInstances["VerticalResizeAndDistribute"].Execute();
            return result;
        }

        /// <summary>
        /// Library commands answer true to a check without asking the action. They run it only when
        /// not checking.
        /// </summary>
        public bool RunEmpowerNewPresentation(bool onlyCheckIfCanExecute = false)
        {
            if(!onlyCheckIfCanExecute)
            {
                // This is the only library view opened with the final flag set to true; the other
                // views pass false.
                var lbAction = new MITEZA.EmpowerApi.OpenLibraryAutomationAction(_automationContext, FENDALIO.Interfaces.Empower.LibraryView.NewPresentation, "EmpowerNewPresentation", true);
                lbAction.Execute();
            }
            
            return true;
        }

        /// <summary>
        /// Favorites view, with false as the last argument. As in every library-view command, the
        /// name string is the method name without its Run prefix.
        /// </summary>
        public bool RunEmpowerFavorites(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenLibraryAutomationAction(_automationContext, FENDALIO.Interfaces.Empower.LibraryView.Favorites, "EmpowerFavorites", false);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// LibraryView.EmpowerPresentations is passed while the name string is
        /// "EmpowerPresentation". The view member and the name are independent values, so each must
        /// be kept as written.
        /// </summary>
        public bool RunEmpowerPresentation(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenLibraryAutomationAction(_automationContext, FENDALIO.Interfaces.Empower.LibraryView.EmpowerPresentations, "EmpowerPresentation", false);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Slides view. Like each library view, it builds the action only in run mode, so a check
        /// never reflects the action's own state.
        /// </summary>
        public bool RunEmpowerSlides(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenLibraryAutomationAction(_automationContext, FENDALIO.Interfaces.Empower.LibraryView.Slides, "EmpowerSlides", false);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Icons view, passing the context, a view member, a name and false.
        /// </summary>
        public bool RunEmpowerIcons(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenLibraryAutomationAction(_automationContext, FENDALIO.Interfaces.Empower.LibraryView.Icons, "EmpowerIcons", false);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Images view, with the same shape and the same false final argument.
        /// </summary>
        public bool RunEmpowerImages(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenLibraryAutomationAction(_automationContext, FENDALIO.Interfaces.Empower.LibraryView.Images, "EmpowerImages", false);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Text elements view. LibraryView.TextElements is paired with the name
        /// "EmpowerTextElements".
        /// </summary>
        public bool RunEmpowerTextElements(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenLibraryAutomationAction(_automationContext, FENDALIO.Interfaces.Empower.LibraryView.TextElements, "EmpowerTextElements", false);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// The name "EmpowerChart" goes with LibraryView.Charts. This library view is separate from
        /// the chart-builder commands above, which use a different action type.
        /// </summary>
        public bool RunEmpowerChart(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenLibraryAutomationAction(_automationContext, FENDALIO.Interfaces.Empower.LibraryView.Charts, "EmpowerChart", false);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Tables view. It is the last of the views opened through OpenLibraryAutomationAction.
        /// </summary>
        public bool RunEmpowerTable(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenLibraryAutomationAction(_automationContext, FENDALIO.Interfaces.Empower.LibraryView.Tables, "EmpowerTable", false);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Agenda, design check and content library save each take only the context. They get no
        /// view member and no name string.
        /// </summary>
        public bool RunEmpowerAgenda(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenAgendaAutomationAction(_automationContext);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Design check opens in run mode only. A check returns true without building the action.
        /// </summary>
        public bool RunEmpowerDesignCheck(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenDesignCheckAutomationAction(_automationContext);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Save to the content library, with the same no-check shape and a context-only
        /// constructor.
        /// </summary>
        public bool RunContentLibrarySave(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.ContentLibrarySaveAutomationAction(_automationContext);
                lbAction.Execute();
            }

            return true;
        }


        /// <summary>
        /// Unlike its neighbours, the footer action takes both the context and the application, and
        /// it supports a real check.
        /// </summary>
        public bool RunContentLibraryFooter(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new MITEZA.EmpowerApi.ContentLibraryFooterAutomationAction(_automationContext, _application);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new MITEZA.EmpowerApi.ContentLibraryFooterAutomationAction(_automationContext, _application);
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Presentation settings, go-to and full library follow the no-check shape with a
        /// context-only constructor.
        /// </summary>
        public bool RunContentLibraryPresentationSettings(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.OpenPresentationSettingsAutomationAction(_automationContext);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Go-to command of the content library. It runs only when not checking and always returns
        /// true.
        /// </summary>
        public bool RunContentLibraryGoTo(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.ContentLibraryGoToAutomationAction(_automationContext);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Opens the full library view. The action is built from the context only, and nothing is
        /// asked in check mode.
        /// </summary>
        public bool RunContentLibraryFullLibrary(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                var lbAction = new MITEZA.EmpowerApi.ContentLibraryFullLibraryAutomationAction(_automationContext);
                lbAction.Execute();
            }

            return true;
        }

        /// <summary>
        /// Update with a real check, built from the context only rather than the application. This
        /// differs from the linking update commands above.
        /// </summary>
        public bool RunEmpowerUpdate(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new MITEZA.EmpowerApi.UpdateAutomationAction(_automationContext);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new MITEZA.EmpowerApi.UpdateAutomationAction(_automationContext);
                automation.Execute();
            }
            return result;
        }


        /// <summary>
        /// Customizing tool, also with a real check over an action built from the context only.
        /// </summary>
        public bool RunContentLibraryCustomizingTool(bool onlyCheckIfCanExecute = false)
        {
            var result = true;
            if (onlyCheckIfCanExecute)
            {
                var automation = new MITEZA.EmpowerApi.OpenCustomizingToolAutomationAction(_automationContext);
                result = automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new MITEZA.EmpowerApi.OpenCustomizingToolAutomationAction(_automationContext);
                automation.Execute();
            }
            return result;
        }

        /// <summary>
        /// Launches the chart builder.
        /// </summary>
        public bool LaunchTaskPaneChartBuilder(bool onlyCheckIfCanExecute = false)
        {
            // Same NewChart operation as LaunchChartBuilder. Only the name string
            // "LaunchTaskPaneChartBuilder" differs.
            if (onlyCheckIfCanExecute)
            {
                var automation = new LaunchChartBuilderAutomationAction(_automationContext.PowerPointApplication, "LaunchTaskPaneChartBuilder", ChartOperationType.NewChart);
                return automation.CanExecuteAction(true);
            }
            else
            {
                var automation = new LaunchChartBuilderAutomationAction(_automationContext.PowerPointApplication, "LaunchTaskPaneChartBuilder", ChartOperationType.NewChart);
                automation.Execute();
            }
            return true;
        }

        /// <summary>
        /// A check returns true without contacting the server. Run mode imports the latest backup,
        /// and its outcome is not reflected in the return value.
        /// </summary>
        public bool ImportAutobackupSettingsFromServer(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                //Import the latest autobackup from the server.
                var action = new MITEZA.OfficeAutomation.ImportLatestAutobackupFromServerAutomationAction();
                // Nothing is caught here, unlike the export and import commands. Any exception
                // from the server import reaches the caller, while a normal return still gives
                // true.
                action.Execute();
            }            
            return true;
        }

        /// <summary>
        /// Plain distribution has no check. The edge-to-edge and to-slide variants below instead
        /// run one fixed step of a format cycle.
        /// </summary>
        public bool RunDistributeHorizontally(bool onlyCheckIfCanExecute = false)
        {
            // Plain horizontal distribution, built from the application only. A check returns true
            // without building anything.
            if (!onlyCheckIfCanExecute)
            {
                var automation = new ShapeHorizontalDistributeAutomationAction(_application);
                automation.Execute();
            }
            return true;
        }

        public bool RunDistributeHorizontallyEdgeToEdge(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                // This cast requires PowerpointCycleManager.Instance to be a MiCycleManager;
                // otherwise it throws InvalidCastException.
                var qckySettings = PowerpointCycleManager.Instance.CycleSettings;
                // The enum value is used as the step index into the cycle. The cycle's steps must
                // be ordered to match Resize_Operation_Type, or a different operation would run.
                var index = (int)Resize_Operation_Type.RESIZE_OPERATION_DISTRIBUTE_EDGE_TO_EDGE;
                // This picks the step directly by index, so unlike
                // RunHorizontalDistributionCycleCommand it does not move to the next step of the
                // cycle.
                var automationAction = new ShapeFormatCycleStepAutomationAction(_automationContext, "DistributeHorizontallyEdgeToEdge", "LAYOUT", qckySettings.FormatCycles["HorizontalDistributionCycle"], index);
                // An exception from the cycle step, or a missing "HorizontalDistributionCycle"
                // key, reaches the caller. A check never gets this far.
                automationAction.Execute();
            }

            return true;
        }

        public bool RunDistributeToSlideHorizontally(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                // The index comes from the to-slide horizontal member and selects the matching
                // step of the horizontal cycle. The "HorizontalDistributionCycle" key must exist
                // in FormatCycles.
                var index = (int)Resize_Operation_Type.RESIZE_OPERATION_DISTRIBUTE_TO_SLIDE_HORIZONTAL;
                // Declared with its type, QuickKeySettings. The edge-to-edge commands get the same
                // type through var from the identical expression.
                QuickKeySettings qckySettings = PowerpointCycleManager.Instance.CycleSettings;
                // The name differs from the edge-to-edge command, but both read the same
                // horizontal cycle by key and differ only in the step index.
                var automationAction = new ShapeFormatCycleStepAutomationAction(_automationContext, "DistributeToSlideHorizontally", "LAYOUT", qckySettings.FormatCycles["HorizontalDistributionCycle"], index);
                automationAction.Execute();
            }
            return true;
        }

        public bool RunDistributeVertically(bool onlyCheckIfCanExecute = false)
        {
            if(!onlyCheckIfCanExecute)
            {
                // Vertical distribution mirrors the horizontal one with its own action type and
                // the same no-check rule.
                var automation = new ShapeVerticalDistributeAutomationAction(_application);
                automation.Execute();
            }
            return true;
        }

        public bool RunDistributeVerticallyEdgeToEdge(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                // The cycle settings are read on every call and never stored in this class.
                var qckySettings = PowerpointCycleManager.Instance.CycleSettings;
                var index = (int)Resize_Operation_Type.RESIZE_OPERATION_DISTRIBUTE_EDGE_TO_EDGE;
                // Uses the same edge-to-edge index as the horizontal command, applied to the
                // vertical cycle's own step list.
                var automationAction = new ShapeFormatCycleStepAutomationAction(_automationContext, "DistributeVerticallyEdgeToEdge", "LAYOUT", qckySettings.FormatCycles["VerticalDistributionCycle"], index);
                // A missing "VerticalDistributionCycle" key fails only in run mode, because a
                // check returns true before this block.
                automationAction.Execute();
            }

            return true;
        }

        public bool RunDistributeToSlideVertically(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                // The to-slide vertical member indexes the vertical cycle. This matches how the
                // horizontal to-slide command pairs its own member with the horizontal cycle.
                var index = (int)Resize_Operation_Type.RESIZE_OPERATION_DISTRIBUTE_TO_SLIDE_VERTICAL;
                var qckySettings = PowerpointCycleManager.Instance.CycleSettings;
                var automationAction = new ShapeFormatCycleStepAutomationAction(_automationContext, "DistributeToSlideVertically", "LAYOUT", qckySettings.FormatCycles["VerticalDistributionCycle"], index);
                automationAction.Execute();
            }
            return true;
        }

        /// <summary>
        /// Alignment delegates to native PowerPoint Smart alignment commands. There is no check,
        /// and true is returned in both modes.
        /// </summary>
        public bool RunAlignLeft(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                // Each align command pairs one Smart idMso member with a NativeAlign name. Unlike
                // NativePowerPointFunctionalityAutomationAction, this action takes no group string
                // and no boolean flags.
                var automationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignLeftSmart, "NativeAlignShapeLeft");
                automationAction.Execute();
            }
            return true;
        }

        public bool RunAlignCenter(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                // The horizontal-center member is paired with the name "NativeAlignShapeCenter".
                // The word Horizontal is in the idMso member but not in the name.
                var automationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignCenterHorizontalSmart, "NativeAlignShapeCenter");
                automationAction.Execute();
            }
            return true;
        }

        public bool RunAlignRight(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                // Right alignment, the mirror of RunAlignLeft, with its own Smart member and name.
                var automationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignRightSmart, "NativeAlignShapeRight");
                automationAction.Execute();
            }
            return true;
        }

        public bool RunAlignTop(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                // The top-edge align command, paired with the name "NativeAlignShapeTop".
                var automationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignTopSmart, "NativeAlignShapeTop");
                automationAction.Execute();
            }
            return true;
        }

        public bool RunAlignMiddle(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                // The vertical-middle member is paired with the name "NativeAlignShapeMiddle". It
                // is the vertical counterpart of the center command.
                var automationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignMiddleVerticalSmart, "NativeAlignShapeMiddle");
                automationAction.Execute();
            }
            return true;
        }

        public bool RunAlignBottom(bool onlyCheckIfCanExecute = false)
        {
            if (!onlyCheckIfCanExecute)
            {
                // Bottom alignment, the last of the six align commands. Like the others, it runs
                // only when not checking and always returns true.
                var automationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignBottomSmart, "NativeAlignShapeBottom");
                automationAction.Execute();
            }
            return true;
        }

    }
}
