/*
 * Base for health exceptions: AllowSubmit starts true and only subclasses can clear it, which
 * makes ErrorReportExceptionHandler skip the report.
 */
using System;

namespace WELRINIX.Services.Common.Client.Health.Exceptions {
    public abstract class HealthException : Exception {
        public bool AllowSubmit { get; protected set; }
        public bool SurfaceInnerException { get; protected set; }

        protected HealthException() : this(null, null) { }
        protected HealthException(string message) : this(message, null) { }
        protected HealthException(string message, Exception innerException) : base(message, innerException) {
            AllowSubmit = true;
        }
    }
}
