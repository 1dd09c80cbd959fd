/*
 * Base for interception behaviors that wrap the streams returned by GetReadStream and
 * GetWriteStream. After the call completes, the subclass builds a new stream over the current top
 * stream; it is pushed onto the wrapper, and any extra disposables it returns are added to the
 * wrapper's list. Behaviors applied in turn therefore stack their streams on each other.
 */
namespace WELRINIX.Clients.Office.Common.Storage
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Utilities;
    using Microsoft.Practices.Unity.InterceptionExtension;

    public abstract class StorageBehaviorBase : IInterceptionBehavior
    {
        public IEnumerable<Type> GetRequiredInterfaces()
        {
            return Type.EmptyTypes;
        }

        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            IMethodReturn methodReturn = getNext()(input, getNext);
            // A failed call is returned as is, with no stream wrapping.
            if (methodReturn.Exception != null)
            {
                return methodReturn;
            }

            // Methods are matched by name, so any intercepted method named GetReadStream or
            // GetWriteStream is treated this way.
            if (input.MethodBase.Name == "GetReadStream")
            {
                StorageStreamWrapper wrapper = (StorageStreamWrapper)methodReturn.ReturnValue;

                // Take stream and wrap with reader
                if (wrapper.IsValid)
                {
                    // The wrapper is passed as a Stream through its implicit conversion, which
                    // yields the current top stream.
                    var streamAndDisposables = CreateReadStream(wrapper);
                    wrapper.Push(streamAndDisposables.Stream);
                    wrapper.Disposables.AddRange(streamAndDisposables.Disposables);
                }
            }
            else if (input.MethodBase.Name == "GetWriteStream")
            {
                // No IsValid check is made here; an empty wrapper would make the conversion to
                // Stream throw OfficeException.
                StorageStreamWrapper wrapper = (StorageStreamWrapper)methodReturn.ReturnValue;

                // Take stream and wrap with writer
                var streamAndDisposables = CreateWriteStream(wrapper);
                wrapper.Push(streamAndDisposables.Stream);
                wrapper.Disposables.AddRange(streamAndDisposables.Disposables);
            }

            return methodReturn;
        }

        protected abstract StreamAndDisposables CreateReadStream(Stream stream);

        protected abstract StreamAndDisposables CreateWriteStream(Stream stream);

        public bool WillExecute => true;
    }
}
