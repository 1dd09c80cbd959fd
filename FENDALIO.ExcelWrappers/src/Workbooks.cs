using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Wrapper for Excel's Workbooks object.  The object is a collection of Excel Workbook objects,
    /// so you will typically use this object to iterate the collection or look up specific workbooks by name.
    /// </summary>
    public class Workbooks : ComWrapper<Microsoft.Office.Interop.Excel.Workbooks>, IEnumerable<Workbook>, IEnumerableComWrapper<Workbook>
    {
        // HRESULT returned by the collection indexer when no item matches (DISP_E_BADINDEX)
        private const int DispatchBadIndexError = unchecked((int)0x8002000B);

        // HRESULT 0x800A03EC raised by Excel for application-defined errors
        private const int ExcelApplicationError = unchecked((int)0x800A03EC);

        #region Constructors and Destructors
        // constructor is private; use static CreateWrapper instead to use object pooling effectively
        private Workbooks(Microsoft.Office.Interop.Excel.Workbooks wrappedObject)
            : base(wrappedObject)
        { }
        #endregion Constructors and Destructors

        #region class methods
        /// <summary>
        /// A pooled wrapper is reused and re-pointed at the new COM object when the pool has one;
        /// otherwise a new wrapper is built, which is why the constructor is private.
        /// </summary>
        public static Workbooks CreateWrapper(Microsoft.Office.Interop.Excel.Workbooks wrappedObject)
        {
            Workbooks retVal = WrapperPoolsManager.GetWrapper(typeof(Workbooks)) as Workbooks;
            if (retVal != null)
            {
                retVal.Initialize(wrappedObject);
            }
            else
            {
                retVal = new Workbooks(wrappedObject);
            }
            return retVal;
        }
        #endregion class methods

        #region Methods and Properties

        #region Explicitly defined properties and methods

        #region NoActiveWorkbooksException
        /// <summary>
        /// Exception class thrown when there are no active workbooks.  When Excel has no open workbooks,
        /// and a call is made to quit, Excel displays a dialog asking you if you'd like to save the objects,
        /// in the Clipboard to make them available for use in other programs.  When you click Cancel, Excel gives a rather
        /// cryptic error 0x800A03EC.  MS's recommended workaround is to catch this error and add a dummy workbook before quitting Excel.
        /// </summary>
        public class NoActiveWorkbooksException : Exception
        {
            public NoActiveWorkbooksException()
            { }

            public NoActiveWorkbooksException(string message)
                : base(message)
            { }
        }
        #endregion

        #region WorkbookPasswordProtectedException
        /// <summary>
        /// Exception class thrown if a workbook that requires a password is not opened because the user does
        /// not provide that password.
        /// </summary>
        public class WorkbookPasswordProtectedException : Exception
        {
            public WorkbookPasswordProtectedException()
            { }

            public WorkbookPasswordProtectedException(string message)
                : base(message)
            { }
        }
        #endregion

        #region WorkbookWithSameNameAlreadyOpenException
        /// <summary>
        /// There is no reasonable way to have more than one workbook open with the same name, so while
        /// we probably an implement support for it if we really need it, I doubt we'd ever need it.  In the meantime,
        /// we'll throw this error if somebody tries to open a workbook with the same name as another workbook that's already open.
        /// </summary>
        public class WorkbookWithSameNameAlreadyOpenException : Exception
        {
            public WorkbookWithSameNameAlreadyOpenException()
            { }

            public WorkbookWithSameNameAlreadyOpenException(string message)
                : base(message)
            { }
        }
        #endregion

        #region WorkbookFileFormatNotValidException
        /// <summary>
        /// Exception class thrown if a workbook is opened in which the file extension
        /// does not match the file format -- typical when a file is renamed.
        /// </summary>
        public class WorkbookFileFormatOrExtensionNotValidException : Exception
        {
            public WorkbookFileFormatOrExtensionNotValidException()
            { }

            public WorkbookFileFormatOrExtensionNotValidException(string message)
                : base(message)
            { }
        }
        #endregion

        #region WorkbookCannotBeOpened
        /// <summary>
        /// Exception class thrown if Excel fails to open a workbook at the given path.
        /// </summary>
        public class WorkbookCannotBeOpened : Exception
        {
            public WorkbookCannotBeOpened(string filePath)
                : base(string.Format(MITEZA.Localization.ResourceStrings.Excel_General_WorkbookCannotBeOpened, filePath)) { }
        }
        #endregion
        /// <summary>
        /// Determines if the Workbooks collection contains a workbook
        /// </summary>
        /// <param name="bookName">String name of workbook</param>
        /// <param name="returnedBook">Book object to return, if found</param>
        /// <returns>True if collection contains book, false if not</returns>
        public bool TryGetWorkbook(string bookName, out Workbook returnedBook)
        {
            // Only the not-found case becomes false; any other failure from the lookup still
            // propagates to the caller.
            try
            {
                returnedBook = this[bookName];
                return true;
            }
            catch (IndexOutOfRangeException)
            {
                returnedBook = null;
                return false;
            }
        }

        /// <summary>
        /// Indicates if the Workbooks collection contains the specified workbook
        /// </summary>
        /// <param name="bookName">The workbook's name (excluding the folder).</param>
        /// <returns>True if collection contains workbook, false if not</returns>
        public bool Contains(string bookName)
        {
            try
            {
                // The wrapper is disposed at once because only its existence is needed.
                using (Workbook book = this[bookName])
                {
                    return true;
                }
            }
            catch (IndexOutOfRangeException)
            {
                return false;
            }
        }

        /// <summary>
        /// Use this to grab either a workbook by name or by full-path.
        /// </summary>
        /// <param name="wbname"></param>
        /// <returns></returns>
        public Workbook this[string wbname]
        {
            get
            {
                try
                {
                    return Workbook.CreateWrapper(this.WrappedObject[wbname], false);
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    // Only the bad-index HRESULT is turned into IndexOutOfRangeException, which
                    // TryGetWorkbook, Contains and IsDifferentWorkbookWithSameNameOpen depend on
                    // to mean "not found"; every other COM error is rethrown as is.
                    if (e.ErrorCode == DispatchBadIndexError)
                    {
                        throw new IndexOutOfRangeException(String.Format(MITEZA.Localization.ResourceStrings.NotWorkbookInCollection, wbname));
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a workbook by its index, where the indeces run from 0
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Workbook this[int index]
        {
            get
            {
                // Valid indices run from 0 to Count - 1; with an empty collection every index is
                // rejected. Count is read from Excel on each call.
                if ((index < 0) || (index > this.Count - 1))
                {
                    throw new IndexOutOfRangeException(
                        string.Format(
                            MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage,
                            index,
                            this.Count,
                            MITEZA.Localization.ResourceStrings.Workbooks));
                }

                // Shift index by one because Excel's indices start at 1
                return Workbook.CreateWrapper(WrappedObject[index + 1], false);
            }
        }

        /// <summary>
        /// Adds a new workbook to the Worbooks collection.
        /// </summary>
        /// <returns>The newly created workbook object.</returns>
        public Workbook AddNewBook(Missing templateObject = null)
        {
            // Any non-null value passed in is handed straight to Excel as the template argument;
            // with null the call is made with Type.Missing, so Excel creates a default blank
            // workbook.
            if (templateObject != null)
            {
                return (Workbook.CreateWrapper(WrappedObject.Add(templateObject), false));
            }
            else
            {
                return (Workbook.CreateWrapper(WrappedObject.Add(System.Type.Missing), false));
            }
        }

        public int Count
        {
            get
            {
                return this.WrappedObject.Count;
            }
        }
        /// <summary>
        /// Adds a new workbook made from a template file to the Workbooks collection.
        /// </summary>
        /// <param name="templateFilePath">Complete path to a file containing a valid Excel template.</param>
        /// <returns>The newly created Workbook object.</returns>
        public Workbook AddBookUsingTemplate(string templateFilePath)
        {
            // Only template files are accepted here; regular workbooks must go through Open.
            if (!Workbook.IsExcelTemplateFile(templateFilePath))
            {
                throw new ArgumentException("AddBookUsingTemplate(" + templateFilePath + ") must be called with a template.");
            }

            // Since I'm passing the template file path to the underlying object,
            // it doesn't automatically expand the env variable.  So, I need to do it
            // or it creates a workbook called %USERPROFILE%, which isn't right.
            templateFilePath = Environment.ExpandEnvironmentVariables(templateFilePath);

            // Excel creates a new unsaved workbook based on the template, leaving the template
            // file itself untouched.
            return (Workbook.CreateWrapper(WrappedObject.Add(templateFilePath), false));
        }

        /// <summary>
        /// Opens a writable copy of a template file, i.e., in such a way that you may write to it
        /// and save it back to its original location.
        /// </summary>
        /// <param name="templateFilePath">File path to an excel template file e.g. C:\input.xlt.</param>
        /// <returns>The opened template workbook.</returns>
        public Workbook OpenTemplateForEditing(string templateFilePath)
        {
            if (!Workbook.IsExcelTemplateFile(templateFilePath))
            {
                throw new ArgumentException("OpenTemplateForEditing(" + templateFilePath + ") must be called with a template.");
            }

            // Opening the template itself, rather than adding a copy, lets it be saved back to its
            // original path. Its path is passed on without expanding environment variables.
            return (Workbook.CreateWrapper(WrappedObject.Open(templateFilePath,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    true, // IgnoreReadOnlyRecommended = true
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing,
                    Type.Missing
                    ), false));
        }

        /// <summary>
        /// Open the specified workbook, using the default parameters:
        /// <para>Links will NOT be automatically updated (UpdateLinks=None)</para>
        /// <para>Password prompting is ENABLED (if password protected, will throw a prompt automatically)</para>
        /// <para>Read-only is DISABLED (we can write to the file and save it under its same name)</para>
        /// <para>No exception will be thrown if links can't be resolved.</para>
        /// </summary>
        /// <param name="filePath">The full path to the excel workbook being opened.</param>
        /// <returns>A new Workbook Object</returns>
        ///
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookWithSameNameAlreadyOpenException"></exception>
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookFileFormatOrExtensionNotValidException"></exception>
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookPasswordProtectedException"></exception>
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookCannotBeOpened"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        public Workbook Open(string filePath)
        {
            // Defaults to no link updates, writable, with password prompting on.
            return Open(filePath, ExcelUpdateLinks.None, false);
        }

        /// <summary>
        /// Open the specified workbook, setting the updateLinks and readOnly properties
        /// Password prompting is ENABLED (if password protected, will throw a prompt automatically).
        /// No exception will be thrown if links can't be resolved.
        /// </summary>
        /// <param name="filePath">The full path to the excel workbook being opened.</param>
        /// <param name="updateLinks">Allow Excel to update any links in the old copy, from new source files.</param>
        /// <param name="readOnly">Allow or disallow writing to the workbook.</param>
        /// <returns>A new Workbook Object</returns>
        ///
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookWithSameNameAlreadyOpenException"></exception>
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookFileFormatOrExtensionNotValidException"></exception>
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookPasswordProtectedException"></exception>
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookCannotBeOpened"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        public Workbook Open(string filePath, ExcelUpdateLinks updateLinks, bool readOnly)
        {
            return Open(filePath, updateLinks, readOnly, true);
        }

        /// <summary>
        /// Open the specified workbook, setting the updateLinks, readOnly, and promptForPasswordIfProtected properties.
        /// No exception will be thrown if links can't be resolved.
        /// </summary>
        /// <param name="filePath">The full path to the excel workbook being opened.</param>
        /// <param name="updateLinks">Allow Excel to update any links in the old copy, from new source files.</param>
        /// <param name="readOnly">Allow or disallow writing to the workbook.</param>
        /// <param name="promptForPasswordIfProtected">
        ///    If a workbook is password-protected, enabling this flag will prompt for a password (either on the application's UI
        ///       or via Excel's generic password prompt).
        ///    If left at its default value (enabled) and a password is required, but not supplied, a WorkbookPasswordProtectedException will be thrown.
        /// </param>
        /// <returns>A new Workbook Object</returns>
        ///
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookWithSameNameAlreadyOpenException"></exception>
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookFileFormatOrExtensionNotValidException"></exception>
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookPasswordProtectedException"></exception>
        /// <exception cref="ExcelWrappers.Workbooks.WorkbookCannotBeOpened"></exception>
        /// <exception cref="System.IO.FileNotFoundException"></exception>
        public Workbook Open(
            string filePath,
            ExcelUpdateLinks updateLinks,
            bool readOnly,
            bool promptForPasswordIfProtected)
        {
            string tooManyWorkbooksMessage = MITEZA.Localization.ResourceStrings.workbookWithSameNameOpenedErrorMessage;
            // Templates are refused because opening one here would edit the template file; callers
            // must use AddBookUsingTemplate or OpenTemplateForEditing.
            if (Workbook.IsExcelTemplateFile(filePath))
            {
                throw new ArgumentException("Open(" + filePath + ") cannot be called with a template.  Use one of the template methods instead. ");
            }
            // Checked before calling Excel because a second book with the same file name from
            // another folder would show up twice in the collection, and a lookup by name would
            // return only one of them.
            if (IsDifferentWorkbookWithSameNameOpen(filePath))
            {
                throw new WorkbookWithSameNameAlreadyOpenException(tooManyWorkbooksMessage);
            }

            try
            {
                // Leaving Password missing lets Excel show its own prompt; passing an empty string
                // supplies a blank password instead, so a protected book fails without a dialog.
                object passwordError = promptForPasswordIfProtected ? Type.Missing : string.Empty;
                Microsoft.Office.Interop.Excel.Workbook unsafeWorkbook = this.WrappedObject.Open(
                        filePath,
                        updateLinks,
                        readOnly,
                        Type.Missing,
                        passwordError,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing,
                        Type.Missing);

                return WrapOpenedUnsafeWorkbook(unsafeWorkbook, filePath);
            }
            catch (COMException COMe)
            {
                // Excel reports most open failures as the same HRESULT 0x800A03EC, so the cause
                // can only be told apart by the start of the message text; these prefixes match
                // English messages, and with other text the COM error is rethrown unchanged.
                if (COMe.ErrorCode == ExcelApplicationError &&
                    !string.IsNullOrEmpty(COMe.Message) &&
                    (COMe.Message.StartsWith("A document with the name") || COMe.Message.StartsWith(tooManyWorkbooksMessage)))
                {
                    throw new WorkbookWithSameNameAlreadyOpenException(COMe.Message);
                }
                if (COMe.ErrorCode == ExcelApplicationError &&
                    !string.IsNullOrEmpty(COMe.Message) &&
                    COMe.Message.StartsWith("Excel cannot open the file"))
                {
                    throw new WorkbookFileFormatOrExtensionNotValidException(COMe.Message);
                }
                if (COMe.ErrorCode == ExcelApplicationError &&
                    !string.IsNullOrEmpty(COMe.Message) &&
                    COMe.Message.StartsWith("The password you supplied is not correct.")) // note the period is essential unless cases are changed
                {
                    throw new WorkbookPasswordProtectedException(COMe.Message);
                }
                // With prompting on, a cancelled password prompt comes back as the bare HRESULT
                // text rather than a descriptive message, so this pattern is read as a refusal;
                // with prompting off it falls through.
                if (COMe.ErrorCode == ExcelApplicationError &&
                    !string.IsNullOrEmpty(COMe.Message) &&
                    promptForPasswordIfProtected &&
                    COMe.Message.StartsWith("Exception from HRESULT: 0x800A03EC") &&
                    promptForPasswordIfProtected)
                {
                    throw new WorkbookPasswordProtectedException("Password prompt cancelled.  Cannot open workbook.");
                }
                else
                    if (COMe.Message.StartsWith("The password you supplied is not correct.")) // note the period is essential unless cases are changed
                    {
                        throw new WorkbookPasswordProtectedException(COMe.ToString());
                    }

                throw;
            }
        }

        /// <summary>
        /// Given a workbook path on DISK, does that path match the path of any workbook that is ALREADY OPEN,
        /// despite being a different path.  In other words ... for reasons we are unsure, there is a case where
        /// a workbook is opened twice, at different path names, and then it appears in the Workbooks collection twice,
        /// under different names. ?!?!! If you attempt to retrieve the workbook by name from the collection, however, you'll only
        /// see one of the copies, and you'll get the wrong one if you grab it by the wrong name.  This test checks
        /// if we're trying to open a file using a path for which a file is already open in Excel, despite that path being
        /// different than the path we're opening.
        /// <para>Paths are compared without regard to upper/lower case.</para>
        /// </summary>
        /// <param name="filePath">Path to the new file we about to try to open.</param>
        /// <returns>True if a workbook with the same file name but a different path is open; otherwise false.</returns>
        public bool IsDifferentWorkbookWithSameNameOpen(string filePath)
        {
            bool retVal = false;
            try
            {
                // The collection is keyed by file name without the folder, so only the name is
                // used for the lookup; the full path is compared below.
                string wbname = Path.GetFileName(filePath);
                using (Workbook existingBook = this[wbname])
                {
                    // A workbook with the same NAME is open (above)
                    // this next bit just determines if it's in the same directory ALSO.
                    string workbookPathOnDisk = existingBook.FullName;
                    // The same path under a different case means the same file, so it is not
                    // treated as a conflict and Excel is left to handle reopening it.
                    if (string.Equals(filePath, workbookPathOnDisk, StringComparison.OrdinalIgnoreCase))
                    {
                        retVal = false;
                        // we do nothing (skip, return false) if we're opening the exact same one.
                    }
                    else
                    {
                        string filePathLower, workbookPathOnDiskLower;
                        try
                        {
                            // compare the unescaped paths, which catches some weird edge cases
                            // such as escaped characters in one of the paths
                            filePathLower = System.Uri.UnescapeDataString(filePath).ToUpperInvariant();
                            workbookPathOnDiskLower = System.Uri.UnescapeDataString(workbookPathOnDisk).ToUpperInvariant();
                        }
                        catch (System.UriFormatException)
                        {
                            // workaround alternative pass at uppercase comparison without escaping from above, we saw an exception for no reason
                            filePathLower = filePath.ToUpperInvariant();
                            workbookPathOnDiskLower = workbookPathOnDisk.ToUpperInvariant();
                        }
                        // True only when the names match but the paths still differ after
                        // unescaping and uppercasing.
                        retVal = !filePathLower.Equals(workbookPathOnDiskLower);
                    }
                }
            }
            catch (IndexOutOfRangeException) { } // no workbook by that name, nothing to worry about
            return retVal;
        }

        private Workbook WrapOpenedUnsafeWorkbook(Microsoft.Office.Interop.Excel.Workbook unsafeWorkbook, string filePath)
        {
            // Excel can return null without raising a COM error; this is logged and turned into
            // WorkbookCannotBeOpened so callers never get a null workbook.
            if (unsafeWorkbook == null)
            {
                string errorMsg = "Excel's native workbook.Open method returned null while trying to open " + filePath;
                Logger.Default.Error(errorMsg);
                throw new WorkbookCannotBeOpened(filePath);
            }
            return Workbook.CreateWrapper(unsafeWorkbook, false);
        }
        #endregion Explicitly defined properties and methods

        #region Passtrough methods and properties

        /// <summary>
        /// Close ALL open workbooks in the collection, one at a time.
        /// </summary>
        public void Close()
        {
            // Passes straight through to Excel, which closes every open workbook in the
            // collection.
            this.WrappedObject.Close();
        }
        #endregion Passthrough methods and properties

        #region enumeration support
        public IEnumerator<Workbook> GetEnumerator()
        {
            // The enumerator walks this collection through the wrapper's own access, so items come
            // back as Workbook wrappers.
            return new ComWrapperEnumerator<Workbook>(this);
        }

        // required for non-generic foreach
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Forwards to the generic enumerator so both foreach forms give the same sequence.
            return GetEnumerator();
        }
        #endregion enumeration support

        #endregion Methods and Properties
    }
}
