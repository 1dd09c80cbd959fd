using System;

namespace MITEZA.PubSub
{
    /// <summary>
    /// Defines a simple generic message class to hold pubsub message data. You could extend this to hold lists of objects and write wrapper
    /// functions for frequently used combinations of data so that you don't have to cast back to object each time.
    /// </summary>
    public class Message : EventArgs
    {
        /// <summary>
        /// Shared instance with null Content; since Content has a public setter, a change to it is
        /// seen by every user of Empty.
        /// </summary>
        public static readonly Message Empty = new Message(null);

        public object Content { get; set; }

        /// <summary>
        /// Initializes a new instance of Message
        /// </summary>
        public Message(object content)
        {
            this.Content = content;
        }
    }
}
