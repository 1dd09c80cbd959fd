using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Scope of a function refresh
    /// </summary>
    [ComVisible(true)]
    [Guid("15F30B40-9B20-45F7-9012-3BFA510CC3D5")]
    public enum OfficeScope : int {
        /// <summary>
        /// Current item
        /// </summary>
        Current = 0,

        /// <summary>
        /// Current selection
        /// </summary>
        Selection = 1,

        /// <summary>
        /// Everything
        /// </summary>
        All = 2,

        /// <summary>
        /// Not part of a refresh
        /// </summary>
        NotInARefresh = 3,

        /// <summary>
        /// Refresh started by the client
        /// </summary>
        ClientRefresh = 4,
    }
}
