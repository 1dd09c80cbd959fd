/*
 * A single shared factory that must receive a PowerPoint application wrapper through Initialize
 * before it can create adapters. Each CreateAdapter call then builds a new adapter bound to the
 * stored application.
 */
using System;
using FENDALIO.Interfaces;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointOfficeToolsManagerApi
{
    public class PowerPointOfficeToolsManagerAdapterFactory : IAdapterFactory<IOfficeToolsManagerAdapter>
    {
        private bool _isInitialized;
        private ApplicationWrapper _application;

        public static PowerPointOfficeToolsManagerAdapterFactory Instance = new PowerPointOfficeToolsManagerAdapterFactory();

        private PowerPointOfficeToolsManagerAdapterFactory()
        {
            _isInitialized = false;
        }

        public void Initialize(ApplicationWrapper application)
        {
            _application = application;
            _isInitialized = true;
        }

        public IOfficeToolsManagerAdapter CreateAdapter()
        {
            // The flag only records that Initialize ran, so a null application still passes this
            // check and is handed to the adapter.
            if (!_isInitialized)
            {
                throw new Exception($"{nameof(PowerPointOfficeToolsManagerAdapterFactory)} singleton has not been initialized!");
            }
            return new PowerPointOfficeToolsManagerAdapter(_application);
        }
    }
}
