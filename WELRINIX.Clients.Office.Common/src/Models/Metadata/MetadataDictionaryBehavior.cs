using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    /// <summary>
    /// Provides the ability to bind <see cref="MetadataBehavior"/> to dictionary source.
    /// </summary>
    public class MetadataDictionaryBehavior : MetadataBehavior
    {
        /// <summary>
        /// The values
        /// </summary>
        protected IDictionary<string, object> values;

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataDictionaryBehavior" /> class.
        /// </summary>
        /// <param name="values">The values.</param>
        public MetadataDictionaryBehavior(IDictionary<string, object> values)
        {
            this.values = values;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataDictionaryBehavior"/> class.
        /// </summary>
        protected MetadataDictionaryBehavior()
        {
            this.values = new Dictionary<string, object>();
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The found object, otherwise null.</returns>
        public sealed override object GetObject(string name)
        {
            // Locks on the instance because UpdateValue and derived classes swap or change the
            // values under the same lock.
            lock (this)
            {
                object obj;
                // A missing key returns null, which lets MetadataBehavior.Invoke pass the call on
                // to the next behavior.
                return this.values.TryGetValue(name, out obj) ? obj : null;
            }
        }

        /// <summary>
        /// Updates the metadata value by key.
        /// </summary>
        /// <param name="resourceKey">The resource key.</param>
        /// <param name="resourceValue">The value.</param>
        public sealed override void UpdateValue(string resourceKey, string resourceValue)
        {
            lock (this)
            {
                // Assigning by index adds a missing key and overwrites an existing one, so it
                // never throws on duplicates.
                this.values[resourceKey] = resourceValue;
            }
        }
    }
}
