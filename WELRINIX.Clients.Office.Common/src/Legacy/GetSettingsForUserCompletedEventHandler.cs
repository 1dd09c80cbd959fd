using System.CodeDom.Compiler;

namespace WELRINIX.Clients.Office.Common.Legacy
{
    [GeneratedCode("System.Web.Services", "4.6.1055.0")]
    public delegate void GetSettingsForUserCompletedEventHandler(object sender, GetSettingsForUserCompletedEventArgs e);
}
