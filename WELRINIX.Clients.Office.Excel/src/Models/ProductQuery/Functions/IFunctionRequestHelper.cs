/*
 * A plain .NET interface, not COM-visible, that turns an untyped request array into a
 * FunctionRequest, either by filling the caller's variable by ref or as a return value.
 */
using WELRINIX.Services.Common.Client.DataContract;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    public interface IFunctionRequestHelper
    {
        void MakeRequest(object[] request, ref FunctionRequest functionRequest);
        FunctionRequest MakeRequest(object[] request);
    }
}
