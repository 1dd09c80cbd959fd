/*
 * Routes messages to callbacks by the generic type they are published as. Subscribe wraps each
 * callback in a Subscription and adds it to that type's list. Publish copies the list under the
 * lock and runs each subscription's rebuilt delegate. UnSubscribe removes one entry, and all list
 * changes share lockObj.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.PubSub
{
    public class EventAggregator
    {
        private readonly object lockObj = new object();
        /// <summary>
        /// Keyed by typeof(T). Each value is a List&lt;Subscription&lt;T&gt;&gt; for that same T,
        /// which the Cast in Publish relies on.
        /// </summary>
        private Dictionary<Type, IList> subscriber;
        private static EventAggregator eventArg;
        public static EventAggregator getInstance()
        {
            if (eventArg == null)
            {
                eventArg = new EventAggregator();
            }
            return eventArg;
        }
        public EventAggregator()
        {
            subscriber = new Dictionary<Type, IList>();
        }

        public void Publish<TMessageType>(TMessageType message)
        {
            // The key comes from the generic argument, not message.GetType().
            // Publish<Base>(derivedObject) reaches only Base subscribers.
            var messageType = typeof(TMessageType);

            if (subscriber.ContainsKey(messageType))
            {
                List<Subscription<TMessageType>> subscriptionCopy;
                lock (lockObj)
                {
                    // The copy is taken under the lock, so callbacks can subscribe or unsubscribe
                    // during delivery without changing the list being enumerated.
                    subscriptionCopy = new List<Subscription<TMessageType>>(subscriber[messageType].Cast<Subscription<TMessageType>>());
                }
                foreach (var item in subscriptionCopy)
                {
                    var action = item.CreatAction();
                    // The result is null when an instance target has been collected. That
                    // subscriber is skipped but stays in the list.
                    if (action != null)
                    {
                        action(message);
                    }
                }
            }
        }

        public Subscription<TMessageType> Subscribe<TMessageType>(Action<TMessageType> action)
        {
            var messageType = typeof(TMessageType);
            IList subscriptions;
            // This same object is returned so the caller can later pass it to UnSubscribe or
            // Dispose it.
            var subscription = new Subscription<TMessageType>(action, this);
            lock (lockObj)
            {
                if (!subscriber.TryGetValue(messageType, out subscriptions))
                {
                    subscriptions = new List<Subscription<TMessageType>>();
                    subscriptions.Add(subscription);
                    subscriber.Add(messageType, subscriptions);
                    return subscription;
                }
                subscriptions.Add(subscription);
            }
            return subscription;

        }
        public void UnSubscribe<TMessageType>(Subscription<TMessageType> subscription)
        {
            var messageType = typeof(TMessageType);
            if (subscriber.ContainsKey(messageType))
            {
                lock (lockObj)
                {
                    // IList.Remove matches by reference, since Subscription does not override
                    // Equals. A subscription that is not in the list is ignored.
                    subscriber[messageType].Remove(subscription);
                }
                subscription = null;
            }

        }
    }
}
