/*
 * Sets only AllowSubmit to true on a HealthException for a malformed embedded query, leaving
 * HResult as the base class sets it.
 */
using System;
using WELRINIX.Services.Common.Client.Health.Exceptions;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions
{
    public class MalformedEmbeddedQueryException : HealthException
    {
        public MalformedEmbeddedQueryException() : this(null) { }
        public MalformedEmbeddedQueryException(String message) : base(message)
        {
            AllowSubmit = true;
        }
    }
}
