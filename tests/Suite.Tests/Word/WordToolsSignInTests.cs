using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using FENDALIO.Word;
using Microsoft.Office.Core.StandIn;
using OfficeHost;
using Servers;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Xunit;

namespace Suite.Tests.Word
{
    /// <summary>
    /// The Word tools and the sign-in made in the Word UI add-in, as the example loads them: Word with the WELRINIX
    /// add-in and the MITEZA shell (its start runs its command router up to its WPF stop), the server stand-ins on a
    /// free port that the add-in's local settings (the example's, beside it) name for the run.
    /// </summary>
    public class WordToolsSignInTests
    {
        /// <summary>
        /// Office's part, in an application domain of its own (the add-ins' starts fill process-wide state), with the
        /// server stand-ins running.
        /// </summary>
        public abstract class Session : MarshalByRefObject
        {
            protected static void PumpUntil(Office office, Func<bool> done)
            {
                for (int i = 0; i < 300 && !done(); i++)
                {
                    office.Pump();
                    Thread.Sleep(100);
                }
            }

            protected abstract Dictionary<string, string> Run(ServerHost servers);

            public Dictionary<string, string> Run(int port)
            {
                // the add-in's waits hold pool threads: the process's minimum is raised for the run, as the worksheet
                // function tests do
                int workers, ports;
                ThreadPool.GetMinThreads(out workers, out ports);
                ThreadPool.SetMinThreads(Math.Max(workers, 16), ports);
                try
                {
                    using (var servers = new ServerHost(port).Start())
                    {
                        return this.Run(servers);
                    }
                }
                finally
                {
                    ThreadPool.SetMinThreads(workers, ports);
                }
            }

            /// <summary>
            /// Runs a session of TSession in its own domain, the server stand-ins on a free port that the host's UI
            /// add-in's local settings name for the run.
            /// </summary>
            internal static Dictionary<string, string> RunInDomain<TSession>(string host) where TSession : Session
            {
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                string settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WELRINIX.Clients.Office." + host + ".dll.settings");
                string settings = File.ReadAllText(settingsFile);
                File.WriteAllText(settingsFile, settings.Replace("127.0.0.1:8766", "127.0.0.1:" + port));
                var domain = AppDomain.CreateDomain(host + "SignIn", null, AppDomain.CurrentDomain.SetupInformation);
                try
                {
                    return ((TSession)domain.CreateInstanceAndUnwrap(typeof(TSession).Assembly.FullName, typeof(TSession).FullName)).Run(port);
                }
                finally
                {
                    AppDomain.Unload(domain);
                    File.WriteAllText(settingsFile, settings);
                }
            }
        }

        public class WordSession : Session
        {
            protected override Dictionary<string, string> Run(ServerHost servers)
            {
                var output = new StringWriter();
                var office = new Office("Word", output);
                office.Start();
                object shell = "MITEZA.WordShell", addIn = "WELRINIX.Clients.Office.Word.WordAddIn";
                var tools = (WordApi)office.COMAddIns.Item(ref shell).Object;
                var ui = (OfficeModel)office.COMAddIns.Item(ref addIn).Object;
                var commandBars = (CommandBarsStandIn)office.Application.CommandBars;
                var shown = new Dictionary<string, string>();

                // signed out, the tools' router parks the command and asks the UI add-in for its login
                shown["routed"] = tools.ExecuteById(WordCommandIds.NativeSubscript).ToString();
                shown["before sign-in"] = string.Join(",", commandBars.ExecutedMso);
                office.Execute("signin analyst");
                PumpUntil(office, () => CoreSettings.Instance.IsLoggedIn);
                // tracking restarts for the signed-in user under the key the user-profile service gives, before the login window closes
                PumpUntil(office, () => FENDALIO.UsageTracking.UsageTracking.Instance.KOU == servers.Sharing.UserKey("analyst"));
                shown["usage tracking user"] = (FENDALIO.UsageTracking.UsageTracking.Instance.KOU == servers.Sharing.UserKey("analyst")).ToString();
                // the login window closes after the sign-in (its page is not run here): the add-in tells the tools
                ui.OfficeModelingApiProvider.TriggerLoginDialogStatusChange(false);
                PumpUntil(office, () => commandBars.ExecutedMso.Contains(WordIdMso.NativeSubscript));
                shown["after sign-in"] = string.Join(",", commandBars.ExecutedMso);
                shown["usage tracking has the token"] = (FENDALIO.UsageTracking.UsageTracking.Instance.AccessToken == ui.SecurityProvider.AccessToken).ToString();

                // the add-in signs out, then signs in again and its token expires
                ui.SecurityProvider.SecuritySessionFolder.RemoveStoreItemValue(CommonConstants.SecurityAccessTokenName);
                PumpUntil(office, () => !CoreSettings.Instance.IsLoggedIn);
                shown["tools signed out"] = CoreSettings.Instance.IsLoggedIn.ToString();
                office.Execute("signin analyst");
                PumpUntil(office, () => CoreSettings.Instance.IsLoggedIn);
                ui.SecurityProvider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenExpires, DateTime.UtcNow.AddMinutes(-1));
                PumpUntil(office, () => !CoreSettings.Instance.IsLoggedIn);
                shown["expired"] = CoreSettings.Instance.IsLoggedIn.ToString();
                shown["output"] = output.ToString();
                office.Quit();
                return shown;
            }
        }

        [Fact]
        public void ACommandParkedForTheLoginRunsOnceTheUiAddInIsSignedInAndItsSignOutOrExpiredTokenSignsTheToolsOut()
        {
            Dictionary<string, string> shown = Session.RunInDomain<WordSession>("Word");

            Assert.Equal("True", shown["routed"]);
            Assert.Equal("", shown["before sign-in"]);
            Assert.Equal(WordIdMso.NativeSubscript, shown["after sign-in"]);
            Assert.Equal("True", shown["usage tracking has the token"]);
            Assert.Equal("True", shown["usage tracking user"]);
            Assert.Equal("False", shown["tools signed out"]);
            Assert.Equal("False", shown["expired"]);
            Assert.DoesNotContain("failed:", shown["output"]);
        }
    }
}
