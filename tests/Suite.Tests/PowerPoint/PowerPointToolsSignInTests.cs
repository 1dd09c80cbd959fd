using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Empower.AddIn;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Settings;
using MITEZA.Empower;
using MITEZA.SharedSettings;
using MITEZA.SharedSettings.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OfficeHost;
using Servers;
using Suite.Tests.Word;
using Xunit;

namespace Suite.Tests.PowerPoint
{
    /// <summary>
    /// The PowerPoint tools and the sign-in made in the PowerPoint UI add-in, as the example loads them (PowerPoint
    /// with the WELRINIX add-in, the slide library and the MITEZA shell, whose start stops on WPF), the server
    /// stand-ins on a free port that the add-in's local settings name for the run.
    /// </summary>
    public class PowerPointToolsSignInTests
    {
        public class PowerPointSession : WordToolsSignInTests.Session
        {
            protected override Dictionary<string, string> Run(ServerHost servers)
            {
                // another member of Research publishes settings to the group (a stored object shared to it)
                var client = new WebClient();
                client.Headers["Authorization"] = "Bearer " + servers.SignIn.Issue("associate");
                string research = (string)JArray.Parse(client.DownloadString(servers.Address("MITEZA.Services.Sharing.Service/sharinggroup/getMySharingGroup?groupType=0")))
                    .Single(g => (string)g["OnlineSharingGroup"] == "Research")["KeyOnlineSharingGroup"];
                string key = (string)JObject.Parse(client.UploadString(servers.Address("WELRINIX.Services.Storage.Service/v1/StoredObjects"), "{\"StoredObjectType\":\"OfficeToolsSharing\",\"OfficeSettingName\":\"Desk settings\"}"))["Key"];
                client.UploadString(servers.Address("MITEZA.Services.Sharing.Service/shareditemaccess/CreateSharedItemAccess"),
                    "{\"oid\":\"" + key.Split('_')[1] + "\",\"keyOnlineSharingCategory\":6,\"onlineSharedItem\":\"Desk settings\",\"sharedItemAccess\":[{\"keyOnlineSharingGroup\":\"" + research + "\"}]}");

                var office = new Office("PowerPoint", TextWriter.Null);
                office.Start();
                object library = EmpowerAddIn.ProgId;
                var slides = (EmpowerAddIn)office.COMAddIns.Item(ref library).Object;
                // the tools' start after its WPF stop, the steps the login handling uses: shared settings, the library
                var app = ApplicationWrapper.CreateWrapper((Microsoft.Office.Interop.PowerPoint.Application)office.Application);
                SharedSettingsManager.Instance.Initialize(servers.BaseUri);
                EmpowerInitializedCallback.Instance.Initialize(app);
                EmpowerAuthenticationCallback.Instance.Initialize(app);

                office.Execute("signin analyst");
                PumpUntil(office, () => slides.Interop.AuthenticationToken != null);
                var shown = new Dictionary<string, string>();
                shown["groups"] = string.Join(",", SharedSettingsManager.Instance.GetMyGroupNames());
                // the groups MITEZA.Empower put in the claims it sent for the library's token
                shown["library groups"] = string.Join(",", CoreSettings.Instance.ContentLibraryUserGroups);

                // importing the item shared to the group downloads its file
                string oid = string.Join(",", JsonConvert.DeserializeObject<List<SharedItemWithMe>>(SharedSettingsManager.Instance.GetSharedItemWithMe()).Select(i => i.Oid));
                string folder = Path.Combine(Path.GetTempPath(), "shared-" + Guid.NewGuid().ToString("N")), file = Path.Combine(folder, "settings.json");
                HTTPWebRequestClient.DownloadFile(servers.Address("WELRINIX.Services.Storage.Service/v1/StoredObjects('OfficeToolsSharing_" + oid + "')"), file);
                PumpUntil(office, () => File.Exists(file) && new FileInfo(file).Length > 0);
                shown["downloaded"] = File.Exists(file) ? File.ReadAllText(file) : "";
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }

                office.Quit();
                return shown;
            }
        }

        [Fact]
        public void AfterTheUiAddInsSignInTheToolsListTheUsersGroupsForTheLibraryAndDownloadAnItemSharedToThem()
        {
            Dictionary<string, string> shown = WordToolsSignInTests.Session.RunInDomain<PowerPointSession>("PowerPoint");

            Assert.Equal("Research", shown["groups"]);
            Assert.Equal("Research", shown["library groups"]);
            Assert.Contains("Desk settings", shown["downloaded"]);
        }
    }
}
