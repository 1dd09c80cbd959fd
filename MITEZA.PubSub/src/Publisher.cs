/*
 * Holds one event and raises it with sender and message only when handlers exist.
 */
using System;

namespace MITEZA.PubSub
{
    public class Publisher
    {
        public event EventHandler<Message> Event;

        public void Notify(object sender, Message msg)
        {
            if (this.Event != null)
            {
                this.Event(sender, msg);
            }
        }
    }
}
