using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Config for multithreaded calculation.
    /// </summary>
    [ComVisible(true)]
    [Guid("7E7B1B25-28B0-4867-B8D9-4FD44014C26C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMultiThreadedCalculationConfig {
        /// <summary>
        /// The number of threads to use for multithreaded calculation.
        /// </summary>
        int ThreadCount { get; set; }
    }
}
