using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Services.Common.Client.Health;

namespace WELRINIX.Clients.Office.Common.Health
{
    /// <summary>
    /// Hands out error reports addressed to the errors service named in the settings, carrying
    /// the current access token.
    /// </summary>
    public class ErrorReportFactory : IErrorReportFactory
    {
        [Dependency]
        public MetadataManager MetadataManager { get; set; }

        [Dependency]
        public SecurityProvider SecurityProvider { get; set; }

        public IErrorReport CreateErrorReport()
        {
            var errorsUri = this.MetadataManager.GetObject<string>(MetadataType.Settings, CommonConstants.SettingsErrorsUriName);
            return new ErrorReport(errorsUri, this.SecurityProvider.AccessToken)
            {
                Client = typeof(ErrorReportFactory).Assembly.GetName().Version.ToString()
            };
        }
    }
}
