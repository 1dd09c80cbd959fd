/*
 * Sets a fixed HResult and AllowSubmit to false on a HealthException raised for a bad function
 * argument.
 */
using System;
using WELRINIX.Services.Common.Client.Health.Exceptions;


namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions
{
    public class FunctionArgumentException : HealthException
    {
        public FunctionArgumentException() : this(null) { }

        public FunctionArgumentException(String message) : base(message)
        {
            HResult = -2147024809;
            AllowSubmit = false;
        }
    }
}
