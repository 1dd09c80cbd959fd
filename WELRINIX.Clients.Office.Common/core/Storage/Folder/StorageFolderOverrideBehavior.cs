/*
 * Interception behavior that can answer item reads before storage is touched: when the subclass
 * has an override for the requested item, that value is returned at once.
 */
namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.Practices.Unity.InterceptionExtension;

    public abstract class StorageFolderOverrideBehavior : IInterceptionBehavior
    {
        public IEnumerable<Type> GetRequiredInterfaces()
        {
            return Type.EmptyTypes;
        }

        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            // Only the StorageFolder indexer getter is checked; every other call passes straight
            // through.
            if (input.MethodBase == StorageFolder.GetItemMethodInfo)
            {
                string item = (string)input.Arguments[0];

                object value;
                if (TryGetOverrideValue(item, out value))
                {
                    // Returning here skips the remaining behaviors and the target, so storage is
                    // never read for an overridden item.
                    return input.CreateMethodReturn(value);
                }
            }

            return getNext()(input, getNext);
        }

        protected abstract bool TryGetOverrideValue(string item, out object value);

        public bool WillExecute => true;
    }
}
