using System;
using FENDALIO.ExcelWrappers;

namespace LanbeLio.Excel.Trace
{
    /// <summary>
    /// An entry that points into another workbook. It keeps the workbook's path so the workbook
    /// can be opened again when the reference can no longer be reached.
    /// </summary>
    public class RemoteTracedParameter : TracedParameter
    {
        public RemoteTracedParameter(string address, string workbookPath)
            : base(null)
        {
            Text = address;
            WorkbookPath = workbookPath;
        }

        public string WorkbookPath { get; private set; }

        /// <summary>
        /// Opens the workbook at WorkbookPath in the add-in's Excel and resolves the address
        /// again; TargetRange stays null when it still can't be parsed.
        /// </summary>
        public void RetryOpen()
        {
            if (Addin.Default == null)
                throw new InvalidOperationException("The add-in has not been initialized.");

            Application application = Addin.Default.GlobalApplicationWapper_DoNotDispose;
            using (application.Workbooks.Open(WorkbookPath))
            {
            }

            Range range;
            TargetRange = application.TryParseAsRange(Text, out range) ? range : null;
        }
    }
}
