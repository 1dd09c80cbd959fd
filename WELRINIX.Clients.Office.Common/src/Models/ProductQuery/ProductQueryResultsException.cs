/*
 * Marks a HealthException that wraps a results failure so that its inner exception is surfaced.
 */
using System;
using WELRINIX.Services.Common.Client.Health.Exceptions;


namespace WELRINIX.Clients.Office.Common.Models.ProductQuery
{
    public class ProductQueryResultsException : HealthException
    {
        public ProductQueryResultsException(string message, Exception innerException) : base(message, innerException)
        {
            SurfaceInnerException = true;
        }

    }
}
