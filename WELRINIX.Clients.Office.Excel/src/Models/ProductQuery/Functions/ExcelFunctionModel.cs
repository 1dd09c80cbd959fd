/*
 * Wraps the Excel Application object for function evaluation. Initialize stores it after the base
 * setup, Evaluate runs expressions through Excel, and DisposeUnmanaged releases the COM reference.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions

{
    using Common;
    using Common.Models;

    public class ExcelFunctionModel : FunctionModel
    {
        public Microsoft.Office.Interop.Excel.Application Application { get; private set; }

        #region methods

        public override void Initialize(object application, OfficeModel officeModel)
        {
            try
            {
                base.Initialize(application, officeModel);

                // The cast throws if the object is not an Excel Application; the catch reports it
                // through HandleException and rethrows, so Initialize fails visibly.
                Application = (Microsoft.Office.Interop.Excel.Application)application;
            }
            catch (Exception exc)
            {
                exc.HandleException();

                throw;
            }
        }

        public override object Evaluate(string expression)
        {
            try

            {
                // When Excel returns a Range, the default absolute arguments and the A1 style give
                // an address string such as "$B$3" instead of the Range COM object; other values
                // pass through unchanged.
                object value = Application.Evaluate(expression);
                // we have to intercept range objects because function writers EXPECT these to be returned as ref format (see SNLSPARKLINE).
                if (value is Microsoft.Office.Interop.Excel.Range)
                    return ((Microsoft.Office.Interop.Excel.Range)value).Address[Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing];
                return value;
            }
            catch (Exception exc)
            {
                exc.HandleException();

                throw;
            }
        }

        public override void DisposeUnmanaged()
        {
            base.DisposeUnmanaged();

            // Released after the base disposal; Application must not be used after this.
            Application.SafeReleaseComObject();
        }

        #endregion
    }
}
