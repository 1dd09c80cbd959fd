using System;
using Microsoft.Practices.Unity;

namespace WELRINIX.Clients.Office.Common.Models
{
    /// <summary>
    /// Hands out one shared instance of T, resolved from the container on the first Get, and
    /// disposes it when the last holder releases it.
    /// </summary>
    public class ReferenceCountingProvider<T> where T : class
    {
        private readonly IUnityContainer container;

        private readonly Type type;

        private readonly object syncRoot = new object();

        private T instance;

        private int count;

        public ReferenceCountingProvider(IUnityContainer container, Type type)
        {
            this.container = container;
            this.type = type;
        }

        /// <summary>
        /// Each Get must be paired with one Release. Only the first Get after the count reaches
        /// zero resolves a new instance.
        /// </summary>
        public T Get()
        {
            lock (this.syncRoot)
            {
                if (this.instance == null)
                {
                    this.instance = this.container.Resolve<T>();
                }

                this.count++;
                return this.instance;
            }
        }

        /// <summary>
        /// Takes no reference. Returns null before the first Get or after the last Release.
        /// </summary>
        public T Peek()
        {
            lock (this.syncRoot)
            {
                return this.instance;
            }
        }

        public void Release()
        {
            // The instance is disposed after the lock is left, so a slow Dispose never blocks Get.
            T released = null;
            lock (this.syncRoot)
            {
                // Extra Release calls are ignored instead of driving the count negative.
                if (this.count == 0)
                {
                    return;
                }

                this.count--;
                if (this.count == 0)
                {
                    released = this.instance;
                    this.instance = null;
                }
            }

            (released as IDisposable)?.Dispose();
        }
    }
}
