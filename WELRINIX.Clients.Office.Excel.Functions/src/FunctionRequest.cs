// Part of the worksheet functions' automation add-in (see Functions.cs): one cell's request.
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace WELRINIX.Clients.Office.Excel.Functions
{
    /// <summary>A cell's function call as the channel takes it (its DispId, then its arguments), and its result once rendered.</summary>
    internal class FunctionRequest
    {
        public FunctionRequest(Range site, object[] request)
        {
            this.Site = site;
            this.Request = request;
            this.SiteKey = site.get_Address(true, true, XlReferenceStyle.xlA1, true, Type.Missing);
        }

        public Range Site { get; private set; }

        public string SiteKey { get; private set; }

        public object[] Request { get; private set; }

        /// <summary>The function's name in the catalogue.</summary>
        public string Name { get; set; }

        public object Result { get; set; }

        public bool Matches(FunctionRequest other)
        {
            return this.Request.SequenceEqual(other.Request);
        }
    }
}
