using FENDALIO.Interfaces;
using FENDALIO.WordWrappers;
using System;

namespace MITEZA.WordDocumentToolsApi
{
    /// <summary>
    /// Word document tools adapter factory
    /// </summary>
    public class DocumentToolsAdapterFactory : IAdapterFactory<IDocumentToolsAdapter>
    {
        /// <summary>
        /// Instance property
        /// </summary>
        public static DocumentToolsAdapterFactory Instance = new DocumentToolsAdapterFactory();

        /// <summary>
        /// Installed Application wrapper
        /// </summary>
        private ApplicationWrapper _app;

        /// <summary>
        /// Default Constructor
        /// </summary>
        private DocumentToolsAdapterFactory()
        {
        }

        /// <summary>
        /// Initializes the factory for creating adapters
        /// </summary>
        /// <param name="application"></param>
        public void Initialize(ApplicationWrapper application)
        {
            // The null check throws ArgumentException rather than ArgumentNullException.
            if (application == null) throw new ArgumentException("Application cannot be null");
            _app = application;
        }

        /// <summary>
        /// Create an Adapter
        /// </summary>
        /// <returns>Document tools adapter object</returns>
        public IDocumentToolsAdapter CreateAdapter()
        {
            // Initialize must be called before any adapter is created. Each call returns a new
            // adapter that shares the one application wrapper.
            if (_app == null) throw new NullReferenceException("Factory has not been initialized");
            return new DocumentToolsAdapter(_app);
        }
    }
}
