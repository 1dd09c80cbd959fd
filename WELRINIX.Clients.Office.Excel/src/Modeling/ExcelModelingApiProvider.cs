/*
 * Looks up an Excel COM add-in by its ProgID and returns its automation object as the command
 * router. It returns null when no add-in matches or the lookup throws. After the lookup, the
 * collection and add-in wrappers are released.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Modeling;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace WELRINIX.Clients.Office.Excel.Modeling
{
    public class ExcelModelingApiProvider : OfficeModelingApiProvider
    {
        /// <summary>
        /// COMAddIns.Item takes the index as a ref object, so the ProgID is copied into the object
        /// local used on the lookup line.
        /// </summary>
        protected const string ApiProgId = "MITEZA.ExcelShell";

        public ExcelModelingApiProvider(IUnityContainer container)
            : base(container) { }

        #region InnerOfficeContainer Implementation 
        protected Application Application
        {
            get { return (Application)Model.Application; }
        }

        protected override object InnerGetCommandRouter()
        {
            object commandRouter = null;

            COMAddIns comAddIns = Application.COMAddIns;
            COMAddIn comAddIn = null;

            try
            {
                object progID = ApiProgId;
                // Item throws when no add-in matches. The empty catch turns that into a null
                // return.
                comAddIn = comAddIns.Item(ref progID);
                if (comAddIn != null)
                {
                    commandRouter = comAddIn.Object;
                }
            }
            catch { }
            finally
            {
                //memory leaks
                if (comAddIns != null) WELRINIX.Clients.Office.Common.CommonUtilities.SafeReleaseComObject(comAddIns);
                // Only the collection and add-in wrappers are released. The returned
                // comAddIn.Object passes to the caller.
                if (comAddIn != null) WELRINIX.Clients.Office.Common.CommonUtilities.SafeReleaseComObject(comAddIn);
            }

            return commandRouter;
        }
        #endregion
    }
}
