// The stand-in servers' TLS certificate: one self-signed certificate for 127.0.0.1, made with Mono's makecert and
// copied where Mono's HttpListener looks for a port's certificate (~/.config/.mono/httplistener/<port>.cer/.pvk),
// and added to this user's Mono trust store with cert-sync, so a client's default certificate check accepts it.
using System;
using System.Diagnostics;
using System.IO;

namespace Servers
{
    public static class LocalCertificate
    {
        public static void Install(int port)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            // one certificate for every port: the trust store keeps one certificate per subject
            string cer = Path.Combine(folder, "127.0.0.1.cer");
            string pvk = Path.Combine(folder, "127.0.0.1.pvk");
            Directory.CreateDirectory(folder);
            if (!File.Exists(cer) || !File.Exists(pvk))
            {
                Run("makecert", "-r -n \"CN=127.0.0.1\" -sv \"" + pvk + "\" \"" + cer + "\"");
                string pem = Path.Combine(folder, "127.0.0.1.pem");
                File.WriteAllText(pem, "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(File.ReadAllBytes(cer), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
                Run("cert-sync", "--user \"" + pem + "\"");
            }

            File.Copy(cer, Path.Combine(folder, port + ".cer"), true);
            File.Copy(pvk, Path.Combine(folder, port + ".pvk"), true);
        }

        private static void Run(string tool, string arguments)
        {
            var start = new ProcessStartInfo(tool, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(start))
            {
                process.StandardOutput.ReadToEnd();
                string errors = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(tool + " failed: " + errors);
                }
            }
        }
    }
}
