/*
 * Declares the logging calls the program makes at error, warning, info and debug levels, most with
 * a form that takes an exception, plus a flag telling whether debug output is enabled.
 */
using System;

namespace FENDALIO.Logging
{
    public interface ILogger
    {
        void Error(string message);
        void Error(Exception e);
        void Error(Exception e, string message);

        void ErrorWithNoDebugMessage(string message);
        void ErrorWithNoDebugMessage(Exception e);
        void ErrorWithNoDebugMessage(Exception e, string message);

        void Warn(object message);
        void Warn(object message, Exception exception);

        void Info(string message);
        void Info(Exception e, string message);

        void Debug(string message);

        bool IsDebugEnabled { get; }
    }
}
