using System.CodeDom.Compiler;

namespace WELRINIX.Clients.Office.Common.Legacy
{
    [GeneratedCode("wsdl", "4.6.1055.0")]
    public delegate void RunScreenForExcelClientForMICompletedEventHandler(object sender, RunScreenForExcelClientForMICompletedEventArgs e);
}
