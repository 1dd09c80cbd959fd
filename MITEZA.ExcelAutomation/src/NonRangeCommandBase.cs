/*
 * Runs a command that does not act on a selected range, through a fixed sequence in Invoke. It
 * requires an active workbook and that Excel is not in edit mode, then asks CanExecute, then
 * CommandValidate, then asks the user to accept that the action has no undo, and only then calls
 * the subclass's Execute. Each failure before Execute is tracked as a usage failure and, when it
 * raised an exception, shown as a toast. After Execute, the shared IsDirty flag decides whether
 * CommandUndoStep is registered with the undo service or just disposed.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.UsageTracking;

namespace MITEZA.ExcelAutomation
{
    public abstract class NonRangeCommandBase : CommandBase
    {
        protected abstract void Execute();

        protected NonRangeCommandBase(ExcelAutomationContext context) : base(context)
        {
        }

        /// <summary>
        /// Text shown by WarnAboutNoActiveWorkbook; it is protected and not readonly, so a subclass
        /// can replace it before Invoke runs.
        /// </summary>
        protected string NoActiveWorkbookWarning = ResourceStrings.Excel_ShortCutKeys_NoActiveWorkbookWarning;

        /// <summary>
        /// Default hook that accepts everything; an override returns false to stop the command
        /// quietly, or throws to have its message shown as a toast and logged.
        /// </summary>
        protected virtual bool CommandValidate()
        {
            return true;
        }

        /// <summary>
        /// Returns true both when the active sheet is protected and when there is no active
        /// worksheet, after showing the empty-range warning, so a true result means the caller
        /// should not go on.
        /// </summary>
        protected bool CheckifActiveSheetIsProtected()
        {
            try
            {
                using (var worksheet = _automationContext.ExcelApplication.GetActiveWorksheet())
                {
                    if (worksheet.IsProtected)
                    {
                        return true;
                    }
                }
            }
            catch (NoActiveWorksheetException)
            {
                WarnAboutEmptyRange();
                return true;
            }

            return false;
        }

        protected bool CheckIfGivenWorksheetIsProtected(Worksheet ws)
        {
            if (ws.IsProtected)
            {
                return true;
            }

            return false;
        }

        protected override void WarnAboutNoActiveWorkbook()
        {
            ToastNotificationManager.Instance.Show(NoActiveWorkbookWarning, ToastNotificationType.Information);
        }

        public override void Invoke()
        {
            try
            {
                if (!_automationContext.ExcelApplication.HasActiveWorkbook())
                {
                    WarnAboutNoActiveWorkbook();
                    return;
                }

                if (!ExcelEditModeVerified())
                {
                    // The thrown exception lands in the outer catch, which shows EditModeWarning
                    // as a toast and tracks the failure.
                    throw new Exception(EditModeWarning);
                }

                try
                {
                    if (!CanExecute(false))
                    {
                        UsageTracking.TrackFailure(CommandUsageTrackingToken);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    ToastNotificationManager.Instance.Show(ex.Message);
                    UsageTracking.TrackFailure(CommandUsageTrackingToken);
                    return;
                }
                try
                {
                    if (!CommandValidate())
                    {
                        UsageTracking.TrackFailure(CommandUsageTrackingToken);
                        return;
                    }
                }
                catch (Exception e)
                {
                    ToastNotificationManager.Instance.Show(e.Message);
                    Logger.Default.Error(e.Message);
                    UsageTracking.TrackFailure(CommandUsageTrackingToken);
                    return;
                }

                if (!_automationContext.PromptManager.WarnAboutNoUndo())
                {
                    return;
                }

                if (this.CommandUsageTrackingToken != null && !DelayTrackDuration)
                {
                    this.CommandUsageTrackingToken.StartTrackDuration();
                }
                
                // Set before Execute so a subclass that changes nothing can clear it; only a true
                // value lets the undo step below be registered.
                IsDirty = true;
                Execute();
                UsageTracking.TrackSuccess(CommandUsageTrackingToken);

                if (CommandUndoStep != null && IsDirty != null && IsDirty == true)
                {
                    UndoService.RegisterUndoStep(_automationContext.ExcelApplication, CommandUndoStep,CommandUndoText,SupportsSheetRenaming);
                }
                else
                {
                    // An unregistered undo step is disposed here; the using statement does nothing
                    // when CommandUndoStep is null.
                    using (CommandUndoStep)
                    {}
                }
            }
            catch (Exception e)
            {
                ToastNotificationManager.Instance.Show(e.Message);
                UsageTracking.TrackFailure(CommandUsageTrackingToken);
                using (CommandUndoStep)
                {}
                Logger.Default.Error(e);
                // DirtyFlagNotSetException is the only exception passed on to the caller; every
                // other one ends here after the toast, tracking and log.
                if (e is DirtyFlagNotSetException)
                {
                    throw;
                }
                else
                {
                    return;
                }
            }
        }
    }
}
