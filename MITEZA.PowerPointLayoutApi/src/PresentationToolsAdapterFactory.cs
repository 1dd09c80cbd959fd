using System;
using FENDALIO.Interfaces;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Factory that creates instances of an IPresentationToolsAdapter.
    /// </summary>
    public class PresentationToolsAdapterFactory : IAdapterFactory<IPresentationToolsAdapter>
    {
        /// <summary>
        /// Constructs an instance of a factory for creating an IPresentationToolsAdapter.
        /// </summary>
        private PresentationToolsAdapterFactory()
        {
        }

        /// <summary>
        /// Performs one-time initialization needed to produce an IPresentationToolsAdapter.
        /// </summary>
        /// <param name="app">The PowerPoint application</param>
        public void Initialize(ApplicationWrapper app)
        {
            // Initialize must run before CreateAdapter, which throws while no application has been
            // stored. Calling it again replaces the stored application for later adapters.
            if (app == null)
            {
                throw new ArgumentNullException("Application cannot be null");
            }

            _app = app;
        }

        /// <summary>
        /// Creates an instance of an IPresentationToolsAdapter for a particular session.
        /// </summary>
        /// <returns>An instance of an IPresentationToolsAdapter</returns>
        public IPresentationToolsAdapter CreateAdapter()
        {
            if (_app == null)
            {
                throw new NullReferenceException("Factory has not been initialized");
            }

            // Each call builds a new adapter over the same stored application, so adapters share
            // that application but nothing else.
            return new PresentationToolsAdapter(_app);
        }

        /// <summary>
        /// Singleton instance of the factory.
        /// </summary>
        public static PresentationToolsAdapterFactory Instance = new PresentationToolsAdapterFactory();
        /// <summary>
        /// Stays null until Initialize succeeds. The private constructor means Instance is the only
        /// factory, so this is process-wide state.
        /// </summary>
        private ApplicationWrapper _app;
    }
}
