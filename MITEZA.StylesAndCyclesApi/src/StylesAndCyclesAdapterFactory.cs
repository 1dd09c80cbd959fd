/*
 * Process-wide singleton that holds the Excel application and builds StylesAndCyclesAdapter
 * instances from it. Initialize must run with a non-null application before CreateAdapter, which
 * otherwise returns null; each call returns a new adapter sharing that application.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using System;

namespace MITEZA.StylesAndCyclesApi
{
    public class StylesAndCyclesAdapterFactory
    {
        private Application _app;
        private StylesAndCyclesAdapterFactory() { }
        public static StylesAndCyclesAdapterFactory Instance = new StylesAndCyclesAdapterFactory();

        public StylesAndCyclesAdapter CreateAdapter(IOfficeToolsManagerAdapter otmAdapter)
        {
            if (_app == null)
                return null;
            return new StylesAndCyclesAdapter(_app, otmAdapter);
        }

        public void Initialize(Application app)
        {
            if (app == null)
                throw new ArgumentNullException("Application cannot be null");

            _app = app;
        }
    }
}
