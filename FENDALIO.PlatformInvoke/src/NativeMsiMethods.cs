using System.Runtime.InteropServices;
using System.Text;

namespace FENDALIO.PlatformInvoke
{
    /// <summary>
    /// msi.dll product queries.
    /// </summary>
    public static class NativeMsiMethods
    {
        private const string MsiDll = "msi.dll";

        /// <summary>
        /// len is in/out: the buffer capacity in characters on entry, the value's length on return.
        /// </summary>
        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        public static extern int MsiGetProductInfo(string product, string property, [Out] StringBuilder valueBuf, ref int len);

        /// <summary>
        /// Each product code needs a buffer of at least 39 characters. Count iProductIndex up from
        /// 0 until the call stops returning success. dwReserved must be 0.
        /// </summary>
        [DllImport(MsiDll, CharSet = CharSet.Unicode)]
        public static extern int MsiEnumRelatedProducts(string lpUpgradeCode, int dwReserved, int iProductIndex, StringBuilder lpProductBuf);
    }
}
