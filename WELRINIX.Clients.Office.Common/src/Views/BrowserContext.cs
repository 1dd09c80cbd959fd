/*
 * Exposes to COM, through IBrowserContext, an object that gives script the Office model's security
 * provider as its authentication interface, while proxy credential prompting is not supported and
 * throws NotSupportedException.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Common.Views
{
    [ComVisible(true)]
    [Guid("C73EDF1F-3F0D-4671-8094-3B0D8C533100")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IBrowserContext))]
    public class BrowserContext : IBrowserContext
    {
        private readonly OfficeModel officeModel;

        /// <summary>
        /// Reads the provider from the model on each access instead of caching it.
        /// </summary>
        public IAuthenticate Authenticate => officeModel.SecurityProvider;

        public void PromptForProxyCredentials()
        {
            throw new NotSupportedException();
        }

        public BrowserContext(OfficeModel officeModel)
        {
            this.officeModel = officeModel;
        }
    }
}
