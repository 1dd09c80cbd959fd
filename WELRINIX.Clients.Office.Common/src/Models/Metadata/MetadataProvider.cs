namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    /// <summary>
    /// The metadata provider routes requests based on type. 
    /// </summary>
    public class MetadataProvider : IMetadataProvider
    {
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public MetadataType Type { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataProvider" /> class.
        /// </summary>
        /// <param name="type">The type.</param>
        public MetadataProvider(MetadataType type)
        {
            // Interception behaviors read Type to know which metadata set they serve.
            this.Type = type;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="name">The name of the metadata object.</param>
        /// <returns>The found object, otherwise null.</returns>
        public object GetObject(string name)
        {
            // Always returns null. Real values come only from the intercepting behaviors, so when
            // every behavior misses, the result is null.
            return null;
        }

        /// <summary>
        /// Updates the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        public void Update(string key)
        {
        }

        /// <summary>
        /// Updates value by key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void UpdateValue(string key, object value)
        {
        }
    }
}
