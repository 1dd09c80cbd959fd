// Part of the worksheet functions' automation add-in (see Functions.cs): the batch the channel renders into.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;

namespace WELRINIX.Clients.Office.Excel.Functions
{
    /// <summary>
    /// The requests of one submission; FunctionChannel.SubmitRequests renders their responses through it, in
    /// the order of the requests.
    /// </summary>
    internal class FunctionRequestCollection : IFunctionRequestCollection
    {
        private readonly Functions functions;

        public FunctionRequestCollection(Functions functions, IList<FunctionRequest> requests)
        {
            this.functions = functions;
            this.Requests = requests;
        }

        public IList<FunctionRequest> Requests { get; private set; }

        public IFunctionStrategy Strategy { get; set; }

        public IDocumentManager DocumentManager { get; set; }

        public IFunctionMetadata Metadata { get; set; }

        public IFunctionErrorHandler ErrorHandler { get; set; }

        public IFunctionTraceWriter TraceWriter { get; set; }

        /// <summary>
        /// Each response's value goes to its cell, which is calculated again to show it; the errors the responses
        /// carry go to the error handler, which keeps them and asks for the error summary.
        /// </summary>
        public void Render(object[] responses, object varContext, bool autosizeColumns)
        {
            var errors = new List<object>();
            for (int i = 0; i < this.Requests.Count; i++)
            {
                this.functions.Answer(this.Requests[i], CellValue(responses[i]));
                object[] error = Error(this.Requests[i], responses[i]);
                if (error != null)
                {
                    errors.Add(error);
                }
            }
            if (errors.Count > 0)
            {
                this.ErrorHandler.HandleErrors(errors.ToArray(), errors.Count, true);
            }
            foreach (FunctionRequest request in this.Requests)
            {
                request.Site.Calculate();
                if (autosizeColumns)
                {
                    request.Site.Columns.AutoFit();
                }
            }
        }

        /// <summary>
        /// What a cell shows of a response: an error's or a data response's first value (an error's message where
        /// it carries no value), an array's first element.
        /// </summary>
        private static object CellValue(object response)
        {
            if (response is ExcelDataResponse)
            {
                var data = (ExcelDataResponse)response;
                object value = CellValue(data.Data);
                return string.IsNullOrEmpty(Convert.ToString(value)) && !string.IsNullOrEmpty(data.ErrorMessage) ? data.ErrorMessage : value;
            }
            var array = response as Array;
            if (array == null)
            {
                return response;
            }
            if (array.Length == 0)
            {
                return null;
            }
            return CellValue(array.Rank == 2 ? array.GetValue(array.GetLowerBound(0), array.GetLowerBound(1)) : array.GetValue(array.GetLowerBound(0)));
        }

        /// <summary>A response's error as the error handler reads it: function name, message id, severity, site (sheet!cell), throttle action.</summary>
        private static object[] Error(FunctionRequest request, object response)
        {
            var wrapped = response as object[];
            object single = wrapped != null && wrapped.Length == 1 ? wrapped[0] : response;
            if (!(single is ExcelDataResponse) || string.IsNullOrEmpty(((ExcelDataResponse)single).ErrorMessage))
            {
                return null;
            }
            var data = (ExcelDataResponse)single;
            string site = request.Site.Worksheet.Name + "!" + request.Site.get_Address(false, false, XlReferenceStyle.xlA1, false, Type.Missing);
            return new object[] { request.Name, data.ErrorMessage, data.Severity, site, data.ThrottleActionType };
        }

        public bool TryGetResult(object[] request, object site, out object result)
        {
            return this.functions.TryGetResult(request, (Range)site, out result);
        }

        public bool IsSiteInCompletedRequests(object varSite)
        {
            return this.Requests.Any(r => r.Site == varSite);
        }

        // The native engine's own calls (its request contexts, caches and proxy); nothing in managed code makes them.

        public void AddRequest(IFunctionRequestContext context)
        {
            throw new NotSupportedException();
        }

        public void Submit(IFunctionChannel channel, IFunctionManager proxy, object varContext)
        {
            throw new NotSupportedException();
        }

        public void MergeCache(object cacheSurrogate)
        {
            throw new NotSupportedException();
        }
    }
}
