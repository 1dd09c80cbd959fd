/*
 * A static entry point that opens the metric lookup dialog and, on OK, writes the chosen metric
 * into Excel's active cell. Before showing the dialog, it skips any work when CheckActiveForm
 * reports true. It also refuses, with a warning toast, while Excel is in cell edit mode or when no
 * workbook is open. Any exception is logged rather than thrown, and the caller gets the dialog
 * result, or None when the form never opened.
 */
using System.Windows.Forms;
using LanbeLio.Client.Menus;
using FENDALIO.Localization;
using LanbeLio.Excel;
using LanbeLio.OfficeFormula.UI.Windows;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using LanbeLio.OfficeFormulas.MetricLookup;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Interfaces;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
    /// <summary>
    /// Primary interface for calling the Metric Lookup
    /// </summary>
    public static class MetricLookupManager
    {
        /// <summary>
        /// Shows the metric lookup form.
        /// </summary>
        /// <returns></returns>
        public static DialogResult ShowForm()
        {
            // A null initial search text opens the lookup with no starting query.
            return ShowForm(null);
        }

        /// <summary>
        /// Shows the metric lookup form.
        /// </summary>
        /// <returns></returns>
        public static DialogResult ShowForm(string initialSearchText)
        {
            DialogResult result = DialogResult.None;

            try
            {
                // When CheckActiveForm returns true, nothing is shown and None is returned.
                if (!BaseOfficeWinForm.CheckActiveForm())
                {
                    // Writing a formula requires Excel to be out of cell edit mode, so the method
                    // warns and stops early.
                    if(Addin.Default.ExcelInfo.isExcelEditMode())
                    {
                        ToastNotificationManager.Instance.Show(LocalString.Get("Excel_ShortcutKeys_EditModeWarning"), ToastNotificationType.Warning);
                        return result;
                    }

                    if (!Addin.Default.GlobalApplicationWapper_DoNotDispose.HasActiveWorkbook())
                    {
                        ToastNotificationManager.Instance.Show(LocalString.Get("Excel_FormulaLookup_NoOpenWorksheet"), ToastNotificationType.Warning);
                        return result;
                    }

                    var view = new MetricLookupView(initialSearchText);

                    //place it to the left a bit.
                    result = view.ShowOfficeDialog(0, -175);

                    if (result == DialogResult.OK)
                    {
                        // The value is wrapped as a string formula: a selected value X becomes
                        // ="X", which Excel shows as the text X. The cell wrapper is disposed
                        // right after the write.
                        using (var cell = Addin.Default.GlobalApplicationWapper_DoNotDispose.GetActiveCell())
                            cell.SetFormula("=\"" + view.SelectedResult.Value + "\"", true);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Errors are logged and swallowed, so the result is whatever was reached before
                // the failure.
                Logger.Default.Error(e);
            }

            return result;
        }
    }
}
