/*
 * Keeps one shared factory that creates Excel adapters for the tools manager. A caller must pass
 * the Excel Application to Initialize before any CreateAdapter call, and every adapter is then
 * built around that same stored Application.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using System;

namespace MITEZA.ExcelOfficeToolsManagerApi
{
    public class ExcelOfficeToolsManagerAdapterFactory : IAdapterFactory<IOfficeToolsManagerAdapter>
    {
        public static ExcelOfficeToolsManagerAdapterFactory Instance = new ExcelOfficeToolsManagerAdapterFactory();

        private bool _isInitialized;
        private Application _application;

        private ExcelOfficeToolsManagerAdapterFactory()
        {
            _isInitialized = false;
        }

        public void Initialize(Application application)
        {
            _application = application;

            // The flag is set only here, so even a null application counts as initialized and is
            // handed to each adapter.
            _isInitialized = true;
        }

        public IOfficeToolsManagerAdapter CreateAdapter()
        {
            if (!_isInitialized)
            {
                throw new Exception($"{nameof(ExcelOfficeToolsManagerAdapterFactory)} singleton has not been initialized!");
            }

            return new ExcelOfficeToolsManagerAdapter(_application);
        }
    }
}
