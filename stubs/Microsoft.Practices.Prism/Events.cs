// Stand-in for Prism 4's event aggregator (Microsoft.Practices.Prism.Events): one event object per
// event type; subscribers are held weakly (as callers expect) and called on the publisher's thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out var existing))
                    events[typeof(TEventType)] = existing = new TEventType();
                return (TEventType)existing;
            }
        }
    }

    public class SubscriptionToken
    {
    }

    public abstract class EventBase
    {
    }

    public class CompositePresentationEvent<TPayload> : EventBase
    {
        /// <summary>A subscriber's method and a weak reference to its target (none for static methods).</summary>
        private class Subscription
        {
            public SubscriptionToken Token;
            public MethodInfo Method;
            public WeakReference Target;
            public bool IsStatic;

            public Action<TPayload> GetAction()
            {
                if (IsStatic)
                    return (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), Method);
                var target = Target.Target;
                return target == null ? null : (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), target, Method);
            }
        }

        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            var subscription = new Subscription
            {
                Token = new SubscriptionToken(),
                Method = action.Method,
                Target = new WeakReference(action.Target),
                IsStatic = action.Target == null,
            };
            lock (subscriptions)
                subscriptions.Add(subscription);
            return subscription.Token;
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (subscriptions)
                subscriptions.RemoveAll(s => s.Method == subscriber.Method && (s.IsStatic || ReferenceEquals(s.Target.Target, subscriber.Target)));
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (subscriptions)
                subscriptions.RemoveAll(s => s.Token == token);
        }

        public void Publish(TPayload payload)
        {
            List<Action<TPayload>> actions;
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => !s.IsStatic && !s.Target.IsAlive);
                actions = subscriptions.Select(s => s.GetAction()).Where(a => a != null).ToList();
            }
            foreach (var action in actions)
                action(payload);
        }
    }
}
