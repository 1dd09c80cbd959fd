/*
 * A non-COM helper that turns a FunctionRequest into a response object: a renderable one from a
 * service response, an error one from an exception, or a pending placeholder.
 */
using System;
using WELRINIX.Services.Common.Client.DataContract;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    public interface IFunctionResponseHelper
    {
        object MakeRenderableResponse(FunctionRequest functionRequest, FunctionResponse functionResponse);
        object CreateErrorResponse(FunctionRequest functionRequest, Exception exception);
        object CreatePendingResponse(FunctionRequest functionRequest);

    }
}
