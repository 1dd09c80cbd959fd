/*
 * Declares two ole32 structured-storage calls; both return an HRESULT as int, and StgOpenStorage
 * hands the opened storage back through its out parameter.
 */
using System.Runtime.InteropServices;

namespace System.Runtime.InteropServices.ComTypes
{
    public class StorageUtilities
    {
        [DllImport("ole32.dll")]
        public static extern int StgIsStorageFile([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

        [DllImport("ole32.dll")]
        public static extern int StgOpenStorage(
            [MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
            IStorage pstgPriority,
            STGM grfMode,
            IntPtr snbExclude,
            uint reserved,
            out IStorage ppstgOpen);
    }
}
