using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FENDALIO.IO;
using Microsoft.Win32;
using Xunit;

namespace Suite.Tests.Core
{
    public class IoTests
    {
        [Fact]
        public void FileIsFoundInTheInstallFolderOrItsProcessArchitectureFolder()
        {
            // FENDALIO.Linking/FENDALIO.ExcelLinking find their native files under the InstallPath that the installer writes to HKLM
            string installPath = Path.Combine(Path.GetTempPath(), "SuiteTestsInstall" + Guid.NewGuid().ToString("N"));
            // The folder name follows the bitness of the process. Native.txt is placed only there,
            // so finding it proves the lookup descends into that folder.
            string architectureFolder = Path.Combine(installPath, Environment.Is64BitProcess ? "x64" : "x86");
            Directory.CreateDirectory(architectureFolder);
            File.WriteAllText(Path.Combine(installPath, "Top.txt"), "");
            File.WriteAllText(Path.Combine(architectureFolder, "Native.txt"), "");

            // This writes to HKLM, so the test needs rights to do that. The old InstallPath is
            // kept so that it can be put back.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\ValvaLor\ObleVia"))
            {
                object previous = key.GetValue("InstallPath");
                key.SetValue("InstallPath", installPath);
                try
                {
                    Assert.Equal(Path.Combine(installPath, "Top.txt"), FileFinder.Find("Top.txt").FullName);
                    Assert.Equal(Path.Combine(architectureFolder, "Native.txt"), FileFinder.Find("Native.txt").FullName);
                    Assert.Throws<FileNotFoundException>(() => FileFinder.Find("Missing.txt"));
                }
                finally
                {
                    // If the value did not exist before, it is removed rather than left pointing
                    // at a deleted folder.
                    if (previous == null) key.DeleteValue("InstallPath"); else key.SetValue("InstallPath", previous);
                    Directory.Delete(installPath, true);
                }
            }
        }

        [Fact]
        public void WriterLockKeepsReadersOutUntilReleased()
        {
            string name = "SuiteTests.Lock." + Guid.NewGuid().ToString("N");
            var writer = new GlobalReaderWriterLock(name, 2);
            // The same name makes both objects contend for one named lock.
            var reader = new GlobalReaderWriterLock(name, 2);

            writer.AcquireWriterLock();
            // LongRunning gives the blocked reader its own thread instead of holding a pool thread
            // while it waits.
            Task read = Task.Factory.StartNew(() => { reader.AcquireReaderLock(); reader.ReleaseReaderLock(); }, TaskCreationOptions.LongRunning);
            // This only shows that the reader stayed blocked for 300 ms.
            Assert.False(read.Wait(300));

            writer.ReleaseWriterLock();
            Assert.True(read.Wait(TimeSpan.FromSeconds(10)));
        }
    }
}
