using FENDALIO.Notification.ToastNotification;
using FENDALIO.Localization;
using static LanbeLio.Excel.Addin;
using FENDALIO.Interfaces;

namespace LanbeLio.OfficeFormula.UI.Excel.Client
{
    /// <summary>
    /// ExcelPluginUtilities Class
    /// </summary>
    public class ExcelPluginUtilities
    {
        /// <summary>
        /// Check whether atleast one workbook is open and give a warning message if false.
        /// </summary>
        /// <param name="functionalityName">Input Functionality name</param>
        /// <returns>boolean that denote whether atleast one workbook is open</returns>
        public static bool ActiveWorkbookExistsElseDisplayError(string functionalityName)
        {
            // Defaults to false, and each branch sets its own value before the method returns.
            bool activeWorkbookExists = false;

            if (!Default.GlobalApplicationWapper_DoNotDispose.HasActiveWorkbook())
            {
                // The localized message is a format string whose first placeholder is filled with
                // functionalityName.
                ToastNotificationManager.Instance.Show(string.Format(LocalString.Get("Excel_General_NoWorkbooksOpenWarning"), functionalityName), ToastNotificationType.Warning);
                activeWorkbookExists = false;
            }
            else
            {
                activeWorkbookExists = true;
            }

            return activeWorkbookExists;
        }

        /// <summary>
        /// Check whether atleast one workbook is open and give a warning message if false.
        /// </summary>
        /// <returns>boolean that denote whether atleast one workbook is open</returns>
        public static bool ActiveWorkbookExistsElseDisplayError()
        {
            bool activeWorkbookExists = false;

            if (!Default.GlobalApplicationWapper_DoNotDispose.HasActiveWorkbook())
            {
                ToastNotificationManager.Instance.Show(LocalString.Get("Excel_ShortCutKeys_NoActiveWorkbookWarning"), ToastNotificationType.Warning);
                activeWorkbookExists = false;
            }
            else
            {
                activeWorkbookExists = true;
            }

            return activeWorkbookExists;
        }

        /// <summary>
        /// Check whether the worksheet is protected and return a boolean value.
        /// Return true if worksheet is not active.
        /// </summary>
        /// <returns>boolean that denote whether active worksheet is protected</returns>
        public static bool IsWorksheetProtected()
        {
            // Starts true, so a failed lookup of the active sheet counts as protected.
            bool result = true;
            FENDALIO.ExcelWrappers.Worksheet worksheet = null;
            if (Default.GlobalApplicationWapper_DoNotDispose.TryGetActiveWorkSheet(out worksheet))
            {
                // The wrapper is disposed once its protection flag has been read.
                using (worksheet)
                {
                    if (!worksheet.IsProtected)
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Check whether the active selected range is locked or not and return the result.
        /// If the range is not selected then the selection shape it returns true;
        /// </summary>
        /// <returns>boolean that denote whether active selected range is locked</returns>
        public static bool IsSelectedRangeLocked()
        {
            // Starts true, so a selection that is not a range, such as a shape, counts as locked.
            bool result = true;
            FENDALIO.ExcelWrappers.Range activeCell = null;
            // Both the selection wrapper and the range taken from it are disposed after the check.
            using (FENDALIO.ExcelWrappers.Selection usedCell = Default.GlobalApplicationWapper_DoNotDispose.Selection)
            {
                if (usedCell.TryGetRange(out activeCell))
                {
                    using (activeCell)
                    {
                        if (!activeCell.Locked)
                        {
                            result = false;
                        }
                    }
                }
            }
            return result;
        }
    }
}
