using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    /// <summary>
    /// Runs a named extension action on behalf of a worksheet function and returns its stored
    /// integer result.
    /// </summary>
    [ComVisible(true)]
    [Guid("189E603D-F022-4282-9721-A4CD8CD0C609")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IFunctionPromptProvider))]
    public class ExcelFunctionPromptProvider : IFunctionPromptProvider
    {
        [Dependency("office\\state")]
        public StorageFolder OfficeStateFolder { get; set; }

        private readonly IUnityContainer container;

        public ExcelFunctionPromptProvider(IUnityContainer container)
        {
            this.container = container;
        }

        public ReferenceCountingProvider<OfficeModel> OfficeModelProvider
        {
            get
            {
                return this.container.Resolve<ReferenceCountingProvider<OfficeModel>>();
            }
        }

        private ExcelModel ExcelModel
        {
            get
            {
                return (ExcelModel)this.OfficeModelProvider.Peek();
            }
        }

        #region IFunctionPromptProvider Members

        /// <summary>
        /// Method which executes a named action in the product office extension,
        /// and retrieves the action result (as an int, corresponds to the caller's need to know)
        /// from the store.
        /// 
        /// While this method will block the main thread watch conditions that will cause it to
        /// exit in an orderly manner.  Currently, these conditions are:
        /// * A member of the action named in actionName exits or returns.  Here there are no guarantees
        ///   made about whether any additional asynchronous behavior remains in progress in the extension.
        /// </summary>
        /// <param name="actionName">The name of an action defined in the Excel extension component that
        /// implements this interface.  To be found, the action must be publicly-visible member of
        /// SpreadsheetDisplayRuntimeExtension.
        /// </param>
        /// <param name="actionArguments">A list of optional action arguments to the action in
        /// actionName.
        /// </param>
        /// <returns>The stored action result, or 0 if there is none.</returns>
        public int ShowPromptAction(string actionName, object[] actionArguments)
        {
            Task actionTask;

            // Wait synchronously on the original thread.

            if (this.ExcelModel.TryInvokeActionByName(actionName, actionArguments, out actionTask))
            {
                if (actionTask != null)
                {
                    // Pumps messages while waiting so the host UI thread keeps processing while
                    // the action runs on it.
                    CommonUtilities.WaitWithMessagePump(actionTask, this.ExcelModel.CancellationToken);
                }

                // The result is read from the store key "actionResult/<name>", so a value left by
                // an earlier run of the same action is returned if this run stores nothing.
                int? lastActionResult = this.OfficeStateFolder.GetStoreItemValue<int?>(string.Format("actionResult/{0}", actionName));
                if (lastActionResult.HasValue)
                {
                    return lastActionResult.Value;
                }
            }

            // 0 is returned both when the action is not found and when it stores no result.
            return 0;
        }

        #endregion
    }
}
