/*
 * Turns an array of dependency descriptors into batches, which come back as untyped objects; the
 * settings travel with the call.
 */
namespace WELRINIX.Clients.Office.Common.Models.Dependencies {
    using System.Runtime.InteropServices;

    #pragma warning disable 1591
    [ComVisible(true)]
    [Guid("D18F947A-D079-4EFD-904A-A95C5DD27E3E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDependencyProcessor {
        /// <summary>
        /// SizeParamIndex = 1 tells the marshaller that count gives the length of descriptors for
        /// unmanaged callers.
        /// </summary>
        object[] CreateBatches([MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] DependencyDescriptor[] descriptors, uint count, IDependencySettings settings);
    }
    #pragma warning restore 1591
}
