/*
 * Singleton factory that hands out linking adapters. Initialize must be called with a non-null
 * application first, or CreateAdapter throws. The stored application is only checked and is not
 * given to the adapter.
 */
using FENDALIO.Interfaces;
using FENDALIO.WordWrappers;
using System;

namespace MITEZA.WordLinkingApi
{
    public class WordLinkingAdapterFactory : IAdapterFactory<ILinkingAdapter>
    {
        /// <summary>
        /// The private constructor makes Instance the only factory.
        /// </summary>
        WordLinkingAdapterFactory() { }
        public static WordLinkingAdapterFactory Instance = new WordLinkingAdapterFactory();

        private ApplicationWrapper _app;
        public void Initialize(ApplicationWrapper app)
        {
            if (app == null)
            {
                throw new ArgumentNullException("Application cannot be null");
            }
            _app = app;
        }
        public ILinkingAdapter CreateAdapter()
        {
            if (_app == null)
            {
                throw new NullReferenceException("Factory has not been initialized");
            }
            return new ApiWordLinkAdapter();
        }
    }
}
