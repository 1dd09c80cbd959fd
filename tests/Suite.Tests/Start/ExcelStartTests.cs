using System.IO;
using Microsoft.Office.Core;
using Microsoft.Practices.Unity;
using OfficeHost;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using Xunit;

namespace Suite.Tests.Start
{
    // The add-in's bootstrapper runs once per process and configures the process-wide Enterprise
    // Library container and log writer, as the Welrinix error-handling tests do.
    [Collection("EnterpriseLibrary")]
    public class ExcelStartTests
    {
        [Fact]
        public void ExcelLoadsTheAddInWhichAnswersItsRibbonTakesAClickAndDisconnectsOnQuit()
        {
            var output = new StringWriter();
            var office = new Office("Excel", output);
            office.Start();

            object progId = "WELRINIX.Clients.Office.Excel.ExcelAddIn";
            Assert.True(office.COMAddIns.Item(ref progId).Connect);
            var models = CommonModule.Instance.Container.Resolve<ReferenceCountingProvider<OfficeModel>>();
            Assert.NotNull(models.Peek());
            // the labels and tips come from the add-in's callbacks over its UI metadata
            Assert.Contains("  showLogin 'Login_Label' tip 'Login_Screentip'", output.ToString());

            Assert.True(office.Execute("click help"));
            Assert.Contains("ExcelAddIn.OnRibbonAction(help)", output.ToString());
            Assert.DoesNotContain("failed:", output.ToString());

            Assert.False(office.Execute("quit"));
            Assert.Null(models.Peek());
        }
    }
}
