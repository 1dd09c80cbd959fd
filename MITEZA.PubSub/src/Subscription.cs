/*
 * Stores a callback as its MethodInfo plus a weak reference to its target, so the subscription
 * does not keep the target alive. CreatAction rebuilds the delegate on every publish, and Dispose
 * removes the subscription from its aggregator.
 */
using System;
using System.Reflection;

namespace MITEZA.PubSub
{
    public class Subscription<Tmessage> : IDisposable
    {
        public readonly MethodInfo MethodInfo;
        private readonly EventAggregator EventAggregator;
        public readonly WeakReference TargetObjet;
        public readonly bool IsStatic;
        bool isDisposed;
        public Subscription(Action<Tmessage> action, EventAggregator eventAggregator)
        {
            MethodInfo = action.Method;
            // A null Target means a static method. IsStatic lets CreatAction tell this apart from
            // an instance target that has since been collected.
            if (action.Target == null)
            {
                IsStatic = true;

            }
            TargetObjet = new WeakReference(action.Target);
            EventAggregator = eventAggregator;
        }

        ~Subscription()
        {
            if (!isDisposed)
            {
                this.Dispose();
            }
        }
        public void Dispose()
        {
            EventAggregator.UnSubscribe<Tmessage>(this);
            isDisposed = true;
        }
        public Action<Tmessage> CreatAction()
        {
            // Target is checked before it is used. An instance target that has been collected
            // yields null here unless the method is static.
            if (TargetObjet.Target != null && TargetObjet.IsAlive)
            {
                return (Action<Tmessage>)Delegate.CreateDelegate(typeof(Action<Tmessage>), TargetObjet.Target, MethodInfo);
            }
            else if (IsStatic)
            {
                return (Action<Tmessage>)Delegate.CreateDelegate(typeof(Action<Tmessage>), MethodInfo);
            }
            return null;
        }
    }
}
