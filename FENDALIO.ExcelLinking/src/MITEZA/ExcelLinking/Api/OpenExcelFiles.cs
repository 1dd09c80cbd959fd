/*
 * Takes a snapshot, at construction, of the full names of workbooks open in the background Excel.
 * It then answers lookups against that snapshot. The list is not refreshed, so workbooks opened or
 * closed later are not seen.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeAutomation;
using MITEZA.Automators;
using MITEZA.Utilities;
using System.Collections.Generic;
using System.IO;

namespace MITEZA.ExcelLinking.Api
{
    public class OpenExcelFiles
    {
        public OpenExcelFiles()
        {
            openWorkBooks = new List<string>();         
             // BuildCache and ReleaseCache bracket the check for running Excel instances.
             OpenExcelApplicationCache.Instance.BuildCache();
            // Without this check, getting the background application would start a new Excel when
            // none is running, so the list stays empty instead.
            if (OpenExcelApplicationCache.Instance.IsAnyOpenApplications())
            {
                // Make sure there is an open Excel before trying to get it, otherwise
                // this will create a new Excel every time.
                using (AutomationContextManager mgr = new AutomationContextManager())
                {
                    // Indicate we want to use  background Excel
                    mgr.SetActiveFor(typeof(BackGroundExcelComAutomator));

                    // Each workbook is disposed right after its name is read, and the collection
                    // is disposed after the loop.
                    using (Workbooks workBooks = BackGroundExcelComAutomator.GetFromContext().GetOrOpenApplication().Workbooks)
                    {
                        foreach (Workbook wb in workBooks)
                        {
                            using (wb)
                            {
                                openWorkBooks.Add(wb.FullName);
                            }
                        }
                    }
                } // End of using (AutomationContextManager mgr = new AutomationContextManager())
            }
            OpenExcelApplicationCache.Instance.ReleaseCache();
        }

        //Check that the work book name exists
        public  bool IsWorkBookOpen(string wbName)
        {
            bool ret = false;
            
            // This is an exact, case-sensitive match against the stored full names, so the caller
            // must pass the full path in the same form Excel reports.
            if (openWorkBooks.Contains(wbName))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Returns true when an open workbook has the same file name but fullPathOfWorkbookOpen is
        /// not among the open paths. For example, with "C:\A\Book.xlsx" open, the name "Book.xlsx"
        /// and the path "C:\B\Book.xlsx" give true.
        /// </summary>
        public bool IsWorkbookWithSameNameFromDifferentPathOpen(string fullPathOfWorkbookOpen, string fileName)
        {
            // A cloud path passed as fileName always gives false.
            if(!CloudFileHelper.IsCloudPath(fileName))
            {
                foreach (string wbName in openWorkBooks)
                {
                    string fileNameInOpenWB;

                    string currentWorkBookName;
                    // Local paths are reduced to a name with FileInfo, and cloud paths through
                    // CloudFileHelper, so both kinds can be compared by name.
                    if(!CloudFileHelper.IsCloudPath(wbName))
                    {
                        currentWorkBookName = new FileInfo(wbName).Name;
                    }
                    else
                    {
                        currentWorkBookName = CloudFileHelper.GetFileNameFromCloudPath(wbName);
                    }

                    fileNameInOpenWB = currentWorkBookName;

                    // Equals here is ordinal and case-sensitive, so "book.xlsx" does not match
                    // "Book.xlsx".
                    if (fileNameInOpenWB.Equals(fileName))
                    {
                        if (!openWorkBooks.Contains(fullPathOfWorkbookOpen))
                        {
                            return true;
                        }
                    }
                }
            }
            
            return false;
        }

        private List<string> openWorkBooks = new List<string>();

        /// <summary>
        /// Returns the live snapshot list itself, so callers that change it also change what the
        /// lookups see.
        /// </summary>
        public List<string> OpenFilesNotInSourceOrPresDocFolder
        {
            get { return openWorkBooks; }
        }
    }
}
