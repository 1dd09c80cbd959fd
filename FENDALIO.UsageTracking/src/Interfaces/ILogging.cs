/*
 * Logging contract: informational messages, and errors with or without an exception.
 */
using System;

namespace FENDALIO.UsageTracking.Interfaces
{
    public interface ILogging
    {
        void Log(string message);
        void LogError(string message);
        void LogError(string message, Exception ex);	
    }
}
