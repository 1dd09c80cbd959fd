namespace FENDALIO.ExcelWrappers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using FENDALIO.Exceptions;
    using FENDALIO.Logging;
    using FENDALIO.PlatformInvoke;
    using FENDALIO.WindowsHelper;
    using Microsoft.Win32;
    using MITEZA.Localization;
    using MITEZA.WindowsHelper;

    /// <summary>
    /// Singleton class responsible to access excel range from the clipboard.
    /// </summary>
    public sealed class ExcelClipboardHelper
    {
        /// <summary>
        /// The clipboard format that holds the link source of a copied range.
        /// </summary>
        private const string LINKSOURCE_CLIPBOARD_FORMAT = "Link Source";

        /// <summary>
        /// Index of the workbook moniker in the split composite moniker.
        /// </summary>
        private const int INT_WorkbookMonikerIndex = 0;

        /// <summary>
        /// Index of the range moniker in the split composite moniker.
        /// </summary>
        private const int INT_RangeMonikerIndex = 1;

        /// <summary>
        /// Registry path of the excel options.
        /// </summary>
        private const string EXCEL_OPTIONS_REGISTRY_PATH = "HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\14.0\\Excel\\Options";

        /// <summary>
        /// Registry value that turns off the formula paste warning.
        /// </summary>
        private const string EXCEL_IGNOREPASTEWARNING_REGISTIER_FLAG = "IgnoreFormulaLostOnPasteAlert";

        /// <summary>
        /// Lazy implementation of excel singleton.
        /// </summary>
        private static readonly Lazy<ExcelClipboardHelper>
            Lazy = new Lazy<ExcelClipboardHelper>(() => new ExcelClipboardHelper());

        /// <summary>
        /// Prevents a default instance of the <see cref="ExcelClipboardHelper"/> class from being created.
        /// </summary>
        private ExcelClipboardHelper()
        {
            // added for documentation purpose
        }

        /// <summary>
        /// Gets instance of Excel Helper singleton.
        /// </summary>
        /// <value>ExcelClipboardHelper singleton instance</value>
        public static ExcelClipboardHelper Default
        {
            // Lazy<T> defaults to thread-safe initialisation, so concurrent first calls still
            // create only one instance.
            get { return Lazy.Value; }
        }

        /// <summary>
        /// Gets an excel range from the clip board.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns>
        /// The excel range associated with the clipboard.
        /// </returns>
        public Range GetRange(Application application)
        {
            // When the clipboard has no "Link Source" format this is null and the overload below
            // throws ArgumentNullException, so callers get an exception rather than a null range.
            IDataObject dataObject = GetLinkSourceDataObject();
            return GetRange(application, dataObject);
        }

        /// <summary>
        /// Gets the range from the data object.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="dataObject">The data object that contains a range.</param>
        /// <returns>
        /// The excel range asscociated with the data object.
        /// </returns>
        private Range GetRange(Application application, IDataObject dataObject)
        {
            if (dataObject == null)
            {
                throw new ArgumentNullException(ResourceStrings.ExcelClipBoardHelper_compositeMoniker);
            }

            // The steps depend on each other in order: data object, then stream, then moniker,
            // then range.
            IStream stream = GetCOMStreamFromLinkSourceDataObject(dataObject);

            // GetIMoniker returns null when loading fails; SplitCompositeMoniker then throws
            // ArgumentNullException.
            IMoniker compositeMoniker = GetIMoniker(stream);

            // Can still be null when binding or parsing fails inside, because those failures are
            // caught and logged there.
            return GetExcelRangeFromCompositeMoniker(application, compositeMoniker);
        }

        /// <summary>
        /// If the data object given is of LinkSource type then return it otherwise return null
        /// </summary>
        /// <returns>Link source data object</returns>
        private IDataObject GetLinkSourceDataObject()
        {
            IDataObject dataObject = null;
            // Checking the format first means the data object is only fetched when a copied range
            // link is present.
            if (ClipboardWrapper.ContainsData(LINKSOURCE_CLIPBOARD_FORMAT))
            {
                // The ClipboardState text is built only when verbose tracing is on, so its cost is
                // skipped otherwise.
                if (TraceLogger.Instance.ShouldTrace(System.Diagnostics.TraceEventType.Verbose))
                {
                    string message = string.Format(
                        "ExcelClipboardHelper::GetLinkSourceDataObject()");
                    string logMessage = new ClipboardState().ToString(message);
                    TraceLogger.Instance.Get(TraceCategory.SPG).TraceEvent(
                                                              System.Diagnostics.TraceEventType.Verbose,
                                                              (int)SuperPowerTraceMessages.Empty,
                                                              logMessage);
                }
                // The as cast yields null when the clipboard object does not implement the COM
                // IDataObject interface.
                dataObject = ClipboardWrapper.GetDataObject() as IDataObject;
            }

            return dataObject;
        }

        /// <summary>
        /// Gets the com stream to interpret the LinkSource data object.
        /// </summary>
        /// <param name="dataObject">Link source data object.</param>
        /// <returns>COM stream</returns>
        private IStream GetCOMStreamFromLinkSourceDataObject(IDataObject dataObject)
        {
            if (dataObject == null)
            {
                throw new ArgumentNullException(ResourceStrings.ExcelClipboard_dataObject);
            }

            STGMEDIUM stgMedium;
            // lindex -1 asks for all of the data, a zero ptd asks for device-independent data, and
            // TYMED_ISTREAM asks for a stream, so unionmember holds an IStream pointer.
            FORMATETC formatEtc = new FORMATETC
            {
                cfFormat = (short)System.Windows.Forms.DataFormats.GetFormat(LINKSOURCE_CLIPBOARD_FORMAT).Id,
                dwAspect = DVASPECT.DVASPECT_CONTENT,
                lindex = -1,
                ptd = IntPtr.Zero,
                tymed = TYMED.TYMED_ISTREAM
            };

            // With this interop declaration a failing HRESULT surfaces here as an exception rather
            // than a return code.
            dataObject.GetData(ref formatEtc, out stgMedium);

            // Null if the pointer does not expose IStream; GetIMoniker then throws
            // ArgumentNullException.
            return Marshal.GetObjectForIUnknown(stgMedium.unionmember) as IStream;
        }

        /// <summary>
        /// Gets the i moniker.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns>An i moniker that describes the path to the excel cell.</returns>
        private IMoniker GetIMoniker(IStream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(ResourceStrings.ExcelClipboard_stream);
            }

            object comObject = default(object);
            // Asking for plain IUnknown lets any persisted object load; it is narrowed to IMoniker
            // after loading.
            Guid iid = Marshal.GenerateGuidForType(typeof(stdole.IUnknown));
            // Rewind first, because OleLoadFromStream reads the class id from the current position
            // and the stream may not start at zero.
            stream.Seek(0, 0, IntPtr.Zero);

            // Zero is S_OK; any other result, or an object that is not a moniker, yields null.
            if (Ole32.OleLoadFromStream(stream, ref iid, ref comObject) == 0)
            {
                return comObject as IMoniker;
            }

            return null;
        }

        /// <summary>
        /// Gets the excel range from composite moniker.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="compositeMoniker">The composite moniker that describes the path to the excel cell.</param>
        /// <returns>
        /// An excel range that is associated with the given composite moniker
        /// </returns>
        private Range GetExcelRangeFromCompositeMoniker(Application application, IMoniker compositeMoniker)
        {
            List<IMoniker> monikers = SplitCompositeMoniker(compositeMoniker);
            // Exactly two parts are expected: the workbook file moniker first and the item moniker
            // second, matching the index constants.
            if (monikers.Count != 2)
            {
                throw new ArgumentException(ResourceStrings.ExcelClipBoardHelper_compositeMoniker);
            }

            IBindCtx bindCtx = null;

            try
            {
                // Error when calling CreateBindCtx
                if (Ole32.CreateBindCtx(0, ref bindCtx) > 0 || bindCtx == null)
                {
                    throw new InvalidOperationException(string.Format(ResourceStrings.ExcelClipBoardHelper_CannotCreateBinding, GetType()));
                }

                // Workbook is not in Running Object Table (ROT)
                if (monikers[INT_WorkbookMonikerIndex].IsRunning(bindCtx, null, null) > 0)
                {
                    // Registering the open workbook lets BindToObject below find this running
                    // instance instead of resolving the file path.
                    RegisterWorkbookMonikerInRot(application, bindCtx, monikers);
                }

                object excelItemAsObject = null;
                // The workbook IID is requested so the bound object can be wrapped as a Workbook.
                Guid workbookIid = Marshal.GenerateGuidForType(Types.WorkbookType);

                monikers[INT_WorkbookMonikerIndex].BindToObject(
                    bindCtx,
                    null,
                    ref workbookIid,
                    out excelItemAsObject);

                // The wrapper is disposed once the range has been read; the returned range is a
                // separate object.
                using (Workbook workbook = Workbook.CreateWrapper(excelItemAsObject as Microsoft.Office.Interop.Excel.Workbook))
                {
                    ExcelMonikerHelper excelMonikerHelper = new ExcelMonikerHelper(monikers[INT_RangeMonikerIndex], bindCtx, workbook);
                    return excelMonikerHelper.GetRange(workbook);
                }
            }
            catch (IndexOutOfRangeException)
            {
                // ExcelMonikerHelper.ParseWorksheetName relies on filespec!A1 having a regionname
                // in position [1] of its '!'-delimited name parts.
                // If not, then IndexOutOfRangeException is thrown
                return null;
            }
            catch (Exception e)
            {
                // Every other failure is logged as a warning and the method returns null, so
                // callers must handle a null range.
                Logger.Default.Warn(e);
            }
            finally
            {
                if (bindCtx != null)
                {
                    // Released in finally so the bind context is freed on every path, including
                    // the return inside the using block.
                    Marshal.ReleaseComObject(bindCtx);
                }
            }

            return null;
        }

        /// <summary>
        /// Registers the workbook moniker in running object table.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="bindingContext">The binding context.</param>
        /// <param name="monikers">A list of monikers that should contain at least two monikers where the first represents the workbook and the second pepresents the cell.</param>
        private void RegisterWorkbookMonikerInRot(Application application, IBindCtx bindingContext, List<IMoniker> monikers)
        {
            IRunningObjectTable rot = null;
            object workbook = null;
            try
            {
                // Get running object table.
                bindingContext.GetRunningObjectTable(out rot);

                // Get display name of the workbook moniker
                string displayName;
                monikers[INT_WorkbookMonikerIndex].GetDisplayName(bindingContext, null, out displayName);
                // The Workbooks collection is indexed by file name without folder, e.g.
                // "C:\Data\Book1.xlsx" becomes "Book1.xlsx".
                string workbookFilename = System.IO.Path.GetFileName(displayName);

                // Get workbook by name
                using (Workbooks workbooks = application.Workbooks)
                {
                    // Throws when no open workbook has that name; the exception reaches the
                    // caller's catch and is logged there.
                    workbook = workbooks[workbookFilename].GetUnsafeWorkbook();
                }

                // Add workbook to running object table
                rot.Register(0, workbook, monikers[INT_WorkbookMonikerIndex]);
            }
            finally
            {
                if (rot != null)
                {
                    // Released in finally so a failure part-way through still frees the table and
                    // the workbook reference.
                    Marshal.ReleaseComObject(rot);
                }

                if (workbook != null)
                {
                    Marshal.ReleaseComObject(workbook);
                }
            }
        }

        /// <summary>
        /// Gets list of monikers from the given composite moniker.
        /// </summary>
        /// <param name="compositeMoniker">
        /// The composite moniker that describes the path to the excel cell.
        /// </param>
        /// <returns>
        /// List of IMoniker objects.
        /// </returns>
        private List<IMoniker> SplitCompositeMoniker(IMoniker compositeMoniker)
        {
            if (compositeMoniker == null)
            {
                throw new ArgumentNullException(ResourceStrings.ExcelClipBoardHelper_compositeMoniker);
            }

            List<IMoniker> monikers = new List<IMoniker>();

            IEnumMoniker enumMoniker;
            // true enumerates left to right, which keeps the workbook moniker at index 0; the
            // enumerator is null for a non-composite moniker.
            compositeMoniker.Enum(true, out enumMoniker);
            if (enumMoniker != null)
            {
                IMoniker[] tempMoniker = new IMoniker[] { null };
                // Next returns 0 (S_OK) while one moniker is fetched; any other result ends the
                // loop.
                while (enumMoniker.Next(1, tempMoniker, IntPtr.Zero) == 0)
                {
                    monikers.Add(tempMoniker[0]);
                }

                return monikers;
            }

            throw new ApplicationException(ResourceStrings.ExcelClipBoardHelper_IMonikerNotComposite);
        }

        /// <summary>
        /// Disables the formula paste warning to turn off the messages in excel.
        /// </summary>
        /// <returns>
        /// boolean value:
        /// true if the value changed,
        /// false if it wasn't changed ( the registry is still wrong and need changing)
        /// </returns>
        public static bool DisableFormulaPasteWarning()
        {
            // A missing key gives null and a missing value gives the default 0, so both count as
            // changed; only a stored 0 returns true. A stored value that is not an int makes the
            // cast throw.
            bool valueChanged = (int)(Registry.GetValue(EXCEL_OPTIONS_REGISTRY_PATH, EXCEL_IGNOREPASTEWARNING_REGISTIER_FLAG, 0) ?? 0) == 0;
            // Written every time, even when the value is already 1.
            Registry.SetValue(EXCEL_OPTIONS_REGISTRY_PATH, EXCEL_IGNOREPASTEWARNING_REGISTIER_FLAG, 1);
            return valueChanged;
        }

        /// <summary>
        /// Enables the formula paste warning to restore the excel default value.
        /// </summary>
        public static void EnableFormulaPasteWarning()
        {
             // Writes 0 rather than deleting the value, so the value exists afterwards either way.
             Registry.SetValue(EXCEL_OPTIONS_REGISTRY_PATH, EXCEL_IGNOREPASTEWARNING_REGISTIER_FLAG, 0);
        }
    }
}
