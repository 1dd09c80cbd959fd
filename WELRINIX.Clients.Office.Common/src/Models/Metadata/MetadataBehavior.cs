namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Practices.Unity.InterceptionExtension;

    /// <summary>
    /// Metadata behavior extension for overriding <see cref="MetadataProvider" /> behavior.
    /// </summary>
    /// <seealso cref="Microsoft.Practices.Unity.InterceptionExtension.IInterceptionBehavior" />
    public abstract class MetadataBehavior : IInterceptionBehavior
    {
        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="name">The name of the metadata.</param>
        /// <returns>The found metadata name, otherwise null.</returns>
        public abstract object GetObject(string name);

        /// <summary>
        /// Sets the metadata type.
        /// </summary>
        /// <param name="type">The metadata type.</param>
        public virtual void Initialize(MetadataType type)
        {
        }

        /// <summary>
        /// Updates the current metadata by key.
        /// </summary>
        /// <param name="type">The metadata type.</param>
        /// <param name="resourceKey">The key.</param>
        public virtual void Update(MetadataType type, string resourceKey)
        {
        }

        /// <summary>
        /// Updates the metadata value by key.
        /// </summary>
        /// <param name="resourceKey">The key.</param>
        /// <param name="resourceValue">The value.</param>
        public virtual void UpdateValue(string resourceKey, string resourceValue)
        {
        }

        /// <summary>
        /// Returns the interfaces required by the behavior for the objects it intercepts.
        /// </summary>
        /// <returns>The required interfaces.</returns>
        /// <remarks>
        /// The interfaces returned by this method are the ones that the behavior
        /// requires that the intercepted objects implement. This is used by
        /// <see cref="Microsoft.Practices.Unity.InterceptionExtension.AddBehaviorsStrategy" /> to
        /// automatically add the required interfaces to a <see cref="Microsoft.Practices.Unity.InterceptionExtension.AddInterfaceMemberPolicy" />.
        /// </remarks>
        public IEnumerable<Type> GetRequiredInterfaces()
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Gets a value indicating whether this instance will execute.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance will execute; otherwise, <c>false</c>.
        /// </value>
        public bool WillExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Implement this method to execute your behavior processing.
        /// </summary>
        /// <param name="input">Inputs to the current call to the target.</param>
        /// <param name="getNext">Delegate to execute to get the next delegate in the behavior chain.</param>
        /// <returns>
        /// Return value from the target.
        /// </returns>
        public IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext)
        {
            // Calls are told apart by method name alone. This assumes the first argument of
            // GetObject, Update and UpdateValue is the string key.
            if (input.MethodBase.Name == "GetObject")
            {
                object obj = this.GetObject((string)input.Arguments[0]);
                // A null from this behavior falls through to the next behavior in the chain. A
                // non-null value short-circuits the chain, so the target is never called.
                if (obj != null)
                {
                    return input.CreateMethodReturn(obj);
                }
            }
            else
            {
                if (input.MethodBase.Name == "Update")
                {
                    // Update, UpdateValue and Initialize only notify the behavior and then always
                    // continue down the chain. Target must be a MetadataProvider, or the cast
                    // throws.
                    var provider = (MetadataProvider)input.Target;
                    this.Update(provider.Type, (string)input.Arguments[0]);
                }
                else
                {
                    if (input.MethodBase.Name == "UpdateValue")
                    {
                        var provider = (MetadataProvider)input.Target;
                        this.UpdateValue((string)input.Arguments[0], (string)input.Arguments[1]);
                    }
                    else
                    {
                        if (input.MethodBase.Name == "Initialize")
                        {
                            var provider = (MetadataProvider)input.Target;
                            this.Initialize(provider.Type);
                        }
                    }
                }
            }
            
            // This is reached for every call except a GetObject the behavior answered itself.
            return getNext()(input, getNext);
        }
    }
}
