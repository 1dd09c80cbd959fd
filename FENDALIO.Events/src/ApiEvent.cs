/*
 * Holds an event identifier plus an ordered list of named argument values. Both are set once in
 * the constructor and cannot be reassigned from outside, since the setters are private.
 */
using System;
using System.Collections.Generic;

namespace FENDALIO.Events
{
    public class ApiEvent
    {
        public ApiEvent(string eventId, params ApiEventArg[] args)
        {
            // A null or empty id is rejected up front, so every instance carries a usable EventId.
            if (String.IsNullOrEmpty(eventId)) { throw new ArgumentNullException("eventId"); }
            EventId = eventId;
            // Copying into a new list means later changes to the caller's array do not reach
            // Arguments.
            List<ApiEventArg> newArgs = new List<ApiEventArg>(args.Length);
            newArgs.AddRange(args);
            Arguments = newArgs;
        }

        public string EventId { get; private set; }
        public IList<ApiEventArg> Arguments { get; private set; }
    }

    public class ApiEventArg
    {
        public ApiEventArg(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }
}
