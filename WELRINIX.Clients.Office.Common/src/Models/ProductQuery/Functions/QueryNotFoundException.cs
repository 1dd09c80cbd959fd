/*
 * Sets a fixed HResult and AllowSubmit to false on a HealthException raised when a query cannot be
 * found.
 */
using System;
using WELRINIX.Services.Common.Client.Health.Exceptions;


namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions
{
    public class QueryNotFoundException : HealthException
    {
        public QueryNotFoundException() : this(null) { }

        public QueryNotFoundException(String message) : base(message)
        {
            HResult = -1610350079;
            AllowSubmit = false;
        }
    }
}
