/*
 * Turns service responses and failures into the shapes the Excel side renders.
 * MakeRenderableResponse passes the result and the error through ExcelFunctionResponseVisitor.
 * When the error comes back as an array, it copies the severity, message and throttle action onto
 * an ExcelDataResponse. CreateErrorResponse and CreatePendingResponse build a one-element array
 * holding an ExcelDataResponse whose data is a single cell.
 */
using Newtonsoft.Json.Linq;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.Visitors;
using WELRINIX.Services.Common.Client.DataContract;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
    public class ExcelFunctionResponseHelper : IFunctionResponseHelper
    {
        public object MakeRenderableResponse(FunctionRequest functionRequest,
                                             FunctionResponse functionResponse)
        {
            var responseVisitor = new ExcelFunctionResponseVisitor();
            var result = responseVisitor.Visit(functionResponse.Result);

            // The error is visited with a fresh visitor and is used only if it comes back as
            // object[]; anything else leaves the result untouched.
            var error = new ExcelFunctionResponseVisitor().Visit(functionResponse.Error) as object[]; 
            
            if(error != null)
            {
                // Error layout is index 1 severity, index 2 message and index 3 throttle action,
                // defaulting to Critical, empty and 0 when the array is shorter. Example: {x, 2,
                // "Busy"} sets severity 2, message "Busy" and throttle 0. An existing
                // ExcelDataResponse is updated and returned as is, while any other result is
                // wrapped as Data in a new response inside a one-element array.
                if (result is ExcelDataResponse)
                {
                    ExcelDataResponse resp = (ExcelDataResponse)result;
                    resp.Severity = error.Length > 1 ? Convert.ToInt32(error[1]) : (int)WELRINIX.Clients.Office.Common.OfficeLogSeverity.Critical;
                    resp.ErrorMessage = error.Length > 2 ? Convert.ToString(error[2]) : string.Empty;
                    resp.ThrottleActionType = error.Length > 3 ? Convert.ToInt32(error[3]) : 0;
                }
                else
                {
                    ExcelDataResponse resp = new ExcelDataResponse() { Data = result };
                    resp.ErrorMessage = error.Length > 2 ? Convert.ToString(error[2]) : string.Empty;
                    resp.Severity = error.Length > 1 ? Convert.ToInt32(error[1]) : (int)WELRINIX.Clients.Office.Common.OfficeLogSeverity.Critical;
                    resp.ThrottleActionType = error.Length > 3 ? Convert.ToInt32(error[3]) : 0;

                    return new object[] { resp };                    
                }
                
            }

            return result;
        }

        public object CreateErrorResponse(FunctionRequest functionRequest,
                                          Exception exception)
        {
            // A Source starting with '#' is shown in the cell as given; any other source, or none,
            // shows "#ERROR".
            var exceptionSource = exception.Source != null && exception.Source.StartsWith("#")
                                      ? exception.Source
                                      : "#ERROR";
            var exceptionMessage = exception.Message;

            var aggregateException = exception as AggregateException;
            if (aggregateException != null)
            {
                var flattenedExceptions = aggregateException.Flatten();
                // With several inner exceptions, each distinct message is kept once, in first-seen
                // order and one per line. With a single one, its message replaces the outer
                // message.
                if (flattenedExceptions.InnerExceptions.Count > 1)
                {
                    var distinctMessageSet = new HashSet<string>();
                    var sb = new StringBuilder();
                    foreach (var inner in flattenedExceptions.InnerExceptions)
                    {
                        if (!distinctMessageSet.Contains(inner.Message))
                        {
                            distinctMessageSet.Add(inner.Message);
                            sb.AppendLine(inner.Message);
                        }

                    }

                    exceptionMessage = sb.ToString();
                }
                else
                {
                    exceptionMessage = flattenedExceptions.InnerException.Message;
                }
            }

            return new object[] { new ExcelDataResponse()
                                      {
                                          Data = new object[,] {{exceptionSource}},
                                          ErrorMessage = exceptionMessage,
                                          Severity = (int)OfficeLogSeverity.Critical
                                      }};
        }

        public object CreatePendingResponse(FunctionRequest functionRequest)
        {
            return new object[] { new ExcelDataResponse()
                                      {
                                          Data = new object[,] {{"#PEND"}}
                                      }};
        }
    }
}
