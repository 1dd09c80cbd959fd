/*
 * Turns raw function error rows into FunctionError records, merges them with the errors already
 * saved in a storage folder, saves the result as JSON and can open the error summary. HandleErrors
 * drives the flow. GenerateErrorMessages reads the stored JSON and groups the new rows by
 * severity. It converts them in parallel into a shared concurrent queue, while a shared set of
 * sheet-and-cell addresses drops addresses already seen. AddToErrorList then folds duplicates into
 * a dictionary. HandleErrors writes the combined set back under the "errors" key that
 * HasStoredErrors checks, so each call carries forward what earlier calls stored.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IFunctionErrorHandler))]
    [Guid("3758D538-A1ED-44CD-BC7D-724E6819FBC6")]
    [ComVisible(true)]
    public class ExcelFunctionErrorHandler : IFunctionErrorHandler
    {

        /// <summary>
        /// Unity fills these [Dependency] properties after the constructor has run, so the
        /// constructor cannot use them; GenerateErrorMessages needs MetadataManager only for
        /// resource-flagged errors.
        /// </summary>
        [Dependency]
        public MetadataManager MetadataManager { get; set; }

        /// <summary>
        /// ShowErrorDialog takes the office model from this reference-counting provider and must
        /// release it after each use.
        /// </summary>
        [Dependency]
        public WELRINIX.Clients.Office.Common.Models.ReferenceCountingProvider<WELRINIX.Clients.Office.Common.Models.OfficeModel> OfficeModelProvider { get; set; }

        public StorageFolder FunctionErrorsFolder { get; set; }

        /// <summary>
        /// Positions within each raw error row: 0 is the function name, 1 the error id, 2 the
        /// severity (cast to int when grouping), and 3 a "Sheet!Cell" address; ThrottleActionType
        /// and Flags both read element 4.
        /// </summary>
        private const int Name = 0;
        private const int ErrorId = 1;
        private const int Severity = 2;
        private const int Site = 3;
        private const int ThrottleActionType = 4;
        private const int Flags = 4;
        private readonly IUnityContainer container;
        /// <summary>
        /// True when the folder holds a non-empty "errors" value, which is the JSON written by
        /// HandleErrors.
        /// </summary>
        public bool HasStoredErrors => !string.IsNullOrEmpty(FunctionErrorsFolder.GetStoreItemValue("errors", default(string)));

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelFunctionErrorHandler"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        public ExcelFunctionErrorHandler(IUnityContainer container)
        {
            this.container = container;
            // The named "errors\\functions" folder is where HandleErrors saves and
            // GenerateErrorMessages reloads the error set.
            this.FunctionErrorsFolder = this.container.Resolve<StorageFolder>("errors\\functions");
        }
        // This method identifies whether the error is a duplicate and updates the sites if it is.  If this is not a duplicate, the error is added to the error list to be shown to the user.
        private void AddToErrorList(FunctionError functionError, IDictionary<string, FunctionError> errorList)
        {
            // With function snlData, severity 2, workbook W, sheet S and message M,
            // errorIdentifier is "SNLDATA_2_W_S" and errorMessageIdentifier is "SNLDATA_2_W_S_M";
            // upper-casing the name makes the case of the function name irrelevant.
            string errorIdentifier = $"{functionError.FunctionName.ToUpper()}_{functionError.Severity}_{functionError.Workbook}_{functionError.Sheet}";
            string errorMessageIdentifier = $"{errorIdentifier}_{functionError.ErrorMessage}";

            if (!errorList.ContainsKey(errorMessageIdentifier)) //error message not a duplicate
            {
                    // SNLDATA errors are keyed by message, so later errors with the same message
                    // land in the branch below; other functions are keyed by cell, so they stay
                    // one entry per cell.
                    string functionErrorKeyValue = functionError.FunctionName.ToUpper() == "SNLDATA" ? errorMessageIdentifier : $"{errorIdentifier}_{functionError.Site}";
                    errorList.Add(functionErrorKeyValue, functionError);
                    Logger.Writer.WriteInfoMessage("HandleErrors errorList addition Site {0} - Key {1}", functionError.Site, functionErrorKeyValue);
            }
            else //error message is a duplicate
            {
                // For an SNLDATA entry, the new cell is appended to a comma-separated Site list
                // only if it is not already there; for example "A1" and then "B2" gives "A1,B2",
                // and a second "A1" changes nothing.
                lock (errorList)
                {
                    FunctionError currentData = new FunctionError();
                    if (errorList.TryGetValue(errorMessageIdentifier, out currentData))
                    {
                        if (currentData.FunctionName?.ToUpper() == "SNLDATA" && !currentData.Site.Split(',').Contains(functionError.Site))
                        {
                            currentData.Site += $",{functionError.Site}";
                            errorList[errorMessageIdentifier] = currentData;
                        }
                    }
                }
            }
        }

        public FunctionError[] GenerateErrorMessages(object[] errors, int errorCount)
        {
            try
            {
                // Returns the converted errors with stored and new entries merged, or an empty
                // array if any step outside the per-row try fails, such as a severity element that
                // is not a boxed int.
                Logger.Writer.WriteInfoMessage("HandleErrors new errors count {0}", errors.Length);

                ConcurrentQueue<FunctionError> errorList = new ConcurrentQueue<FunctionError>();

                // Groups rows by severity; an element that is not an object[] or has no int at
                // index 2 throws here and ends in the outer catch.
                ILookup<int, object[]> errorLookup = errors.ToLookup(e => (int)((object[])e)[Severity], o => (object[])o);

                var storedErrors = this.FunctionErrorsFolder.GetStoreItemValue<string>("errors", default(string));
                FunctionErrors existingErrors = new FunctionErrors();
                if (!string.IsNullOrEmpty(storedErrors))
                {
                    existingErrors = storedErrors.ParseJson<FunctionErrors>();
                    Logger.Writer.WriteInfoMessage("HandleErrors storedErrors count {0}", existingErrors.Errors.Length);
                }

                // The SortedSet holds the distinct severities in ascending order; Reverse below
                // hands them out from the highest severity down.
                SortedSet<int> severityList = new SortedSet<int>();

                foreach (IGrouping<int, object[]> groupedErrorCollection in errorLookup)
                {
                    severityList.Add(groupedErrorCollection.Key);
                }

                // Keys are "Sheet!Cell" addresses. Stored errors seed it first, so a new error at
                // an address already recorded is skipped rather than queued twice.
                ConcurrentDictionary<string, bool> sites = new ConcurrentDictionary<string, bool>();

                if (existingErrors.Errors != null)
                {
                    for (int i = 0; i < existingErrors.Errors.Length; i++)
                    {
                        FunctionError currentError = existingErrors.Errors[i];
                        sites.TryAdd(string.Format("{0}!{1}", currentError.Sheet, currentError.Site), true);
                        errorList.Enqueue(currentError);
                    }
                }

                // The cap is the caller's count plus the stored errors. For example errorCount 5
                // with 3 stored errors gives 8, and the 3 stored errors already in the queue count
                // toward it.
                int prioritizedErrorCount = errorCount + (existingErrors.Errors == null ? 0 : existingErrors.Errors.Length);
                Parallel.ForEach(severityList.Reverse(), severity =>
                {
                    Parallel.ForEach(errorLookup[severity], (error) =>
                    {
                        // Checked before each row, so once the queue reaches the cap the remaining
                        // rows are skipped; the loops run concurrently, so rows already past this
                        // check still finish.
                        if (errorList.Count >= prioritizedErrorCount)
                            return;
                        try
                        {
                            // Rows that are null, too short to hold an address, or have a null
                            // address are only logged and skipped.
                            if (error == null || error.Length <= Site || error[Site] == null)
                            {
                                Logger.Writer.WriteInfoMessage("HandleErrors error object is invalid- {0}", error.ToJson(true, false));
                                return;
                            }

                            string errorSite = error[Site] as string;

                            // If TryAdd fails, another row, or a stored error, has already claimed
                            // this address, so the row is dropped.
                            if (!string.IsNullOrEmpty(errorSite) && !(sites.TryAdd(errorSite, true) || sites.TryAdd(errorSite, true)))
                            {
                                Logger.Writer.WriteInfoMessage("HandleErrors unable to add site address - {0}", errorSite);
                                return;
                            }

                            string sheet = "";
                            string site = "";

                            // "Sheet1!B4" gives sheet "Sheet1" and cell "B4"; an address with no
                            // '!' throws at index 1 and goes to the catch below, which only logs
                            // it.
                            var errorSiteSplit = errorSite.Split('!');
                            sheet = errorSiteSplit[0];
                            site = errorSiteSplit[1];

                            FunctionError functionError = new FunctionError();
                            functionError.FunctionName = Convert.ToString(error[Name]);
                            functionError.Identifier = Convert.ToString(error[ErrorId]);
                            string identifierName = Convert.ToString(error[ErrorId]);
                            string errorMessage = identifierName;
                            int result;
                            // A severity that does not parse leaves result at 0, which fails the
                            // >= 100 test, so the raw id is kept as the message.
                            int.TryParse(error[Severity].ToString(), out result);

                            ErrorFlags flags;
                            // Only severity 100 or more whose element 4 parses to exactly the
                            // Resource value (IsDefined rejects combinations with other bits)
                            // replaces the id with a message from metadata, and only when that
                            // lookup returns non-empty text.
                            if (result >= 100 && error.Length > Flags &&
                                Enum.TryParse(error[Flags].ToString(), out flags) && Enum.IsDefined(typeof(ErrorFlags), flags) &&
                                (flags & ErrorFlags.Resource) == ErrorFlags.Resource)
                            {
                                string message = MetadataManager.GetObject<string>(MetadataType.Message, identifierName);
                                if (!string.IsNullOrEmpty(message))
                                {
                                    errorMessage = message;
                                }
                            }

                            functionError.ErrorMessage = errorMessage;
                            functionError.Severity = severity;
                            functionError.Site = site;
                            functionError.Workbook = "TODO";
                            functionError.Sheet = sheet;

                            // A missing or non-numeric element 4 falls back to 0 instead of
                            // failing the row.
                            try
                            {
                                functionError.ThrottleActionType = Convert.ToInt32(error[ThrottleActionType]);
                            }
                            catch
                            {
                                functionError.ThrottleActionType = 0;
                            }

                            Logger.Writer.WriteInfoMessage("HandleErrors Current Error in Loop {0}", functionError.Site);
                            errorList.Enqueue(functionError);
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from one row are logged and swallowed so other rows keep
                            // converting; nothing is queued for the failed row.
                            Logger.Writer.WriteInfoMessage("HandleErrors Catch Block exception - {0}", ex.Message);
                            Logger.Writer.WriteInfoMessage("error - {0}", error.ToJson(true, false));
                            Logger.Writer.WriteInfoMessage("error[Site] - {0}", error[Site].ToString());
                        }
                    });
                });

                // Folding the queue into a dictionary applies AddToErrorList's duplicate rules to
                // stored and new errors alike.
                Dictionary<string, FunctionError> errorsToShowUser = new Dictionary<string, FunctionError>();
                errorList.ForEach(error => AddToErrorList(error, errorsToShowUser));
                return errorsToShowUser.Select(kvp => kvp.Value).ToArray();
            }
            catch (Exception ex)
            {
                ex.HandleException();
                return Array.Empty<FunctionError>();
            }
        }

        /// <summary>
        /// Generates the error messages, stores them and optionally shows the error dialog.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <param name="errorCount">The error count.</param>
        /// <param name="showErrorDialog">True to show the error dialog.</param>
        public void HandleErrors(object[] errors, int errorCount, bool showErrorDialog = true)
        {
            try
            {
                FunctionErrors functionErrors = new FunctionErrors();
                // GenerateErrorMessages reports failure as an empty array, so an empty set can
                // overwrite the stored errors.
                functionErrors.Errors = GenerateErrorMessages(errors, errorCount);

                Logger.Writer.WriteInfoMessage("HandleErrors FunctionErrors count {0}", functionErrors.Errors.Length);

                // Overwrites the stored "errors" value, which the next GenerateErrorMessages call
                // reads back and merges.
                this.FunctionErrorsFolder.SetStoreItemValue("errors", functionErrors.ToJson(false, false));

                if (showErrorDialog)
                    this.ShowErrorDialog();
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
        }

        /// <summary>
        /// Opens the error summary through the office model, which is assumed to be an ExcelModel;
        /// a failure is passed to HandleException instead of being thrown.
        /// </summary>
        public void ShowErrorDialog()
        {
            try
            {
                ((ExcelModel)OfficeModelProvider.Get()).PromptErrorSummary();
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
            finally
            {
                // In finally, so the reference taken by Get is released even when the prompt
                // throws.
                OfficeModelProvider.Release();
            }
        }

        /// <summary>
        /// Only the Resource bit is defined; GenerateErrorMessages tests it to decide whether the
        /// error id names a metadata message.
        /// </summary>
        [Flags]
        private enum ErrorFlags : uint
        {
            Resource = 0x0001,
        }
    }
}
