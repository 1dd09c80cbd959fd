/*
 * Interception behavior that fills in missing item values: after the wrapped call runs, a null
 * result from the StorageFolder indexer getter is replaced by a value from the subclass.
 */
namespace WELRINIX.Clients.Office.Common.Storage.Folder
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Practices.Unity.InterceptionExtension;

    public abstract class StorageFolderFallbackBehavior : IInterceptionBehavior
    {
        public IEnumerable<Type> GetRequiredInterfaces()
        {
            return Type.EmptyTypes;
        }

        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            // The rest of the pipeline and the target run first; the fallback is considered only
            // afterwards.
            IMethodReturn methodReturn = getNext()(input, getNext);

            // A fallback applies only to the indexer getter, only when it returned null and only
            // when it did not fail; any exception is passed on untouched.
            if (input.MethodBase == StorageFolder.GetItemMethodInfo &&
                methodReturn.ReturnValue == null &&
                methodReturn.Exception == null)
            {
                // The indexer has one argument, the item name.
                string item = (string)input.Arguments[0];

                object fallbackValue = GetFallbackValue(item);
                return input.CreateMethodReturn(fallbackValue);
            }

            return methodReturn;
        }

        protected abstract object GetFallbackValue(string item);

        public bool WillExecute => true;
    }
}
