using System;

namespace FENDALIO.OfficeWrappers
{
    #region Using Directives
    #endregion

    /// <summary>
    /// Interface of a cacheable wrapper. A cacheable wrapper is a wrapper that has a cache of data to read.
    /// Any change it could do to the real office object will be transfered automatically (when appropriate)
    /// to the real objet.
    /// In the contrary, when change occurs on the real office object, the cache would not be synchronized.
    /// </summary>
    public interface ICacheableWrapper : IDisposable
    {
        #region Public Methods
        /// <summary>
        /// Allow the caller to reload the wrapper. 
        /// Should only be done when the wrapper is planned to be used for a long period of time.
        /// </summary>
        void ReloadWrapper();


        /// <summary>
        /// Indicates whether the wrapper is still valid.
        /// </summary>
        bool IsValidWrapper();

        /// <summary>
        /// Indicates that the caller can reload the wrapper
        /// </summary>
        bool IsReloadable();
        #endregion
    }
}
