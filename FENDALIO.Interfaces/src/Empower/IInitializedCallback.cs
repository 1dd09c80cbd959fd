/*
 * Notice passed to RegisterInitializedCallback; Initialized takes no arguments and returns
 * nothing.
 */
namespace FENDALIO.Interfaces.Empower
{
    using System.Runtime.InteropServices;

    [Guid("9ADDCCB5-FA9B-41D8-97E7-C856A570B454")]
    [ComVisible(true)]
    public interface IInitializedCallback
    {
        [DispId(1)]
        void Initialized();
    }
}
