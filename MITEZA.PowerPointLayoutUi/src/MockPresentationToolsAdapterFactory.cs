/*
 * Supplies a factory whose CreateAdapter returns a new MockPresentationToolsAdapter on every call.
 */
using FENDALIO.Interfaces;

namespace MITEZA.PowerPointLayoutUi
{
    class MockPresentationToolsAdapterFactory : FENDALIO.Interfaces.IAdapterFactory<FENDALIO.Interfaces.IPresentationToolsAdapter>
    {
        public IPresentationToolsAdapter CreateAdapter()
        {
            return new MockPresentationToolsAdapter();
        }
    }
}
