using FENDALIO.Interfaces;

namespace MITEZA.OfficeToolsManagerBaseUi.Designer
{
    /// <summary>
    /// Design-time factory: hands out a new mock adapter on each call.
    /// </summary>
    public class MockOfficeToolsManagerAdapterFactory : IAdapterFactory<IOfficeToolsManagerAdapter>
    {
        public IOfficeToolsManagerAdapter CreateAdapter()
        {
            return new MockOfficeToolsManagerAdapter();
        }
    }
}
