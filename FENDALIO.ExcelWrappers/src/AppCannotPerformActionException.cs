/*
 * Exception type with a default constructor and a message-only constructor.
 */
using System;

public class AppCannotPerformActionException : Exception
{
    public AppCannotPerformActionException()
    {
    }

    public AppCannotPerformActionException(string message)
        : base(message)
    {
    }
}
