/*
 * Loads the native Word helper library that matches the process bitness from the installation
 * folder. The static constructor runs before the first use of CheckIfSelectionIsQuickPartMember,
 * so the library is loaded by then.
 */
using System.IO;
using System.Runtime.InteropServices;
using FENDALIO.PlatformInvoke;
using FENDALIO.SystemConfiguration;

namespace FENDALIO.WordLinking
{
    public static class NativeImports
    {
        private const string MelmefenWordNativeDllName = "MITEZA.Word.Native.dll";

        // The export is written in C# over the Word object model in MITEZA.Word.Native.
        public static int CheckIfSelectionIsQuickPartMember(Microsoft.Office.Interop.Word.Selection selection)
            => MITEZA.Word.Native.QuickParts.CheckIfSelectionIsQuickPartMember(selection);

        static NativeImports()
        {
            var path = MachineInformation.GetClickOnceVstoInstallationDirectory();

            // For a 64-bit process the path becomes the install directory, then x64, then the DLL
            // name; otherwise the x86 folder is used.
            string version = "x86";

            if (System.Environment.Is64BitProcess)
                version = "x64";

            var nativeDllThatTheSystemWillBeAbleToFindAbsolutePath = Path.Combine(path, version, MelmefenWordNativeDllName);
            // The return value of LoadLibrary is not checked here.
            Kernel32.LoadLibrary(nativeDllThatTheSystemWillBeAbleToFindAbsolutePath);
        }
    }
}
