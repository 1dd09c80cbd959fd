/*
 * Copies the client version and its friendly form from the office model once, at construction.
 * Later changes on the model are not reflected, though both properties can be set directly.
 */
using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Excel.Modeling
{
    public class SettingsApiModel
    {
        private OfficeModel officeModel;

        public string ClientVersion { get; set; }
        public string FriendlyClientVersion { get; set; }

        public SettingsApiModel(OfficeModel officeModel)
        {
            this.officeModel = officeModel;
            Initialize();
        }

        private void Initialize()
        {
            ClientVersion = officeModel.ClientVersion;
            FriendlyClientVersion = officeModel.FriendlyClientVersion;
        }
    }
}
