/*
 * Holds one metadata provider per MetadataType and routes updates and lookups to it. Calls for a
 * type with no registered provider do nothing or return default.
 */
using System.Collections.Generic;

using WELRINIX.Clients.Office.Common.Remote;

using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    // Because we are holding on to MetadataManager object, we need to make sure to call Dispose on them to avoid left over hangs
    public class MetadataManager : RemoteObject
    {
        #region Constructors

        public MetadataManager() : base(true)
        {
            this.providers = new Dictionary<MetadataType, IMetadataProvider>();
        }

        #endregion // Constructors

        #region Methods

        public void Add(IMetadataProvider provider)
        {
            // Initialize runs before registration. A second provider of the same type then makes
            // Dictionary.Add throw ArgumentException after that provider has already been
            // initialized.
            provider.Initialize();
            this.providers.Add(provider.Type, provider);
        }


        public void Update(MetadataType type, string key)
        {
            IMetadataProvider provider;
            if(this.providers.TryGetValue(type, out provider))
            {
                provider.Update(key);
            }
        }

        // Overload for asynchronous metadata update scenarios
        public void UpdateProviderValue(MetadataType type, string key, string value)
        {
            IMetadataProvider provider;
            if (this.providers.TryGetValue(type, out provider))
            {
                provider.UpdateValue(key, value);
            }
        }

        /// <summary>
        /// Returns default(T) both for an unknown type and for a null result. For example,
        /// GetObject&lt;int&gt; for a missing setting yields 0, which callers can treat as "not
        /// configured".
        /// </summary>
        public T GetObject<T>(MetadataType type, string name)
        {
            IMetadataProvider provider;
            if(this.providers.TryGetValue(type, out provider))
            {
                 var result = provider.GetObject(name);
                 if (result != null)
                    return CommonUtilities.ConvertToType<T>(result);
            }
            return default(T);
        }

        #endregion

        #region Private Members

        private readonly Dictionary<MetadataType, IMetadataProvider> providers;

        #endregion // Private Members
    }
}
