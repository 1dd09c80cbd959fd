using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using System.Windows;
using Application = FENDALIO.ExcelWrappers.Application;

namespace FENDALIO.ExcelUndo
{
    /// <summary>
    /// This helper class will temporarily protect the clipboard contents and cut/copy selection from interfering with the serialization process.
    /// When object is disposed or RestoreState() is called explicitly, the clipboard/cut/copy state is restored back to its previous state.
    /// </summary>
    class RangeSerializationStateProtector : IDisposable
    {
        /// <summary>
        /// Null when the clipboard is not protected or has already been restored.
        /// </summary>
        UndoCacheHelper clipboardHelper;

        ExcelCutCopyMode previousCutCopyMode;
        Range previousCutCopyRange;
        /// <summary>
        /// Starts true even when the cut/copy state is not captured, so RestoreState still runs the
        /// restore with the default mode.
        /// </summary>
        bool cutCopyStateProtected = true;

        internal RangeSerializationStateProtector(Application application,  bool protectClipboard = true, bool protectCutCopyState = true)
        {
            if (protectClipboard)
            {
                // saving the clipboard contents before serialization (to prevent loss of the data during range serialization
                clipboardHelper = new UndoCacheHelper();
                clipboardHelper.BackupClipboard();
            }
            if (protectCutCopyState)
            {
                // saving the cut/copy state - during the undo Copy is executed so the cut selection may get unselected
                cutCopyStateProtected = true;
                // Taken before serialization runs, because the Copy used then clears the user's
                // marching-ants selection.
                GetCutCopyState(application, out this.previousCutCopyMode, out this.previousCutCopyRange);
            }
        }

        internal void RestoreState()
        {
            // The saved selection is reapplied before the clipboard backup is restored, since Copy
            // and Cut overwrite the clipboard.
            if (cutCopyStateProtected)
            {
                // returning back cut/copy
                RestoreCutCopyState(previousCutCopyMode, previousCutCopyRange);
                if (this.previousCutCopyRange != null)
                {
                    this.previousCutCopyRange.Dispose();
                }
            }

            if (clipboardHelper != null)
            {
                clipboardHelper.RestoreClipboard();
                // Cleared so a second RestoreState or Dispose does not restore the clipboard
                // again.
                clipboardHelper = null;
            }
        }

        #region IDisposable Members
        public void Dispose()
        {
            RestoreState();
        }
        #endregion


        #region Copy hexagon of death protection
        /// <summary>
        /// Gets the current cut/copy mode and the range of the cut/copy selection ("copy hexagon of death")
        /// </summary>
        /// <param name="application">application containing the objects</param>
        /// <param name="cutCopyMode">mode of the hexagon of death </param>
        /// <param name="cutCopyRange">selected range</param>
        static void GetCutCopyState(Application application, out ExcelCutCopyMode cutCopyMode, out Range cutCopyRange)
        {
            cutCopyMode = application.CutCopyMode;
            cutCopyRange = null;
            try
            {
                if (cutCopyMode != ExcelCutCopyMode.xlCopyModeNone)
                {
                    // Only asked for when a cut or copy is active; with none, the range stays
                    // null.
                    cutCopyRange = ExcelClipboardHelper.Default.GetRange(application);
                }

            }
            catch (Exception ex)
            {
                // If the range cannot be read the mode drops to none, so the restore later does
                // not act on a null range.
                cutCopyMode = ExcelCutCopyMode.xlCopyModeNone;
                Logger.Default.Error(ex, "Could not get range of current CutCopySelection from clipboard.");
            }
        }

        /// <summary>
        /// Restores the cut and copy selection in the application
        /// </summary>
        /// <param name="cutCopyMode">mode of the hexagon of death </param>
        /// <param name="cutCopyRange">selected range</param>
        static void RestoreCutCopyState(ExcelCutCopyMode cutCopyMode, Range cutCopyRange)
        {
            try
            {
                if (cutCopyMode == ExcelCutCopyMode.xlCopyModeCopy)
                {
                    // Copy or Cut is run again on the saved range to bring back the selection; a
                    // failure is only logged.
                    cutCopyRange.Copy();
                }
                else if (cutCopyMode == ExcelCutCopyMode.xlCopyModeCut)
                {
                    cutCopyRange.Cut();
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Could not restore current CutCopySelection.");
            }
        }
        #endregion
    }
}
