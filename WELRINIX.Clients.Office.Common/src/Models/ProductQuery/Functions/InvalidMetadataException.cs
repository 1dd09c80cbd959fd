/*
 * Sets a fixed HResult and AllowSubmit to true on a HealthException raised for invalid metadata.
 */
using System;
using WELRINIX.Services.Common.Client.Health.Exceptions;


namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions
{
    public class InvalidMetadataException : HealthException
    {
        public InvalidMetadataException() : this(null) { }

        public InvalidMetadataException(String message) : base(message)
        {
            HResult = -1610350080;
            AllowSubmit = true;
        }
    }
}
