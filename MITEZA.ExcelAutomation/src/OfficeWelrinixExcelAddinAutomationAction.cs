/*
 * Gives automation actions a handle to the Excel add-in's COM object, looked up once in the
 * constructor by the ProgId held in Constants.ExcelAddinName and cast to ISNLOfficeExcel. Actions
 * then forward named calls, with optional JSON parameters, to that object.
 */
using System;
using FENDALIO.Utilities.Helper;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;

namespace MITEZA.ExcelAutomation
{
    public class OfficeWelrinixExcelAddinAutomationAction : OfficeAutomationAction
    {
        protected readonly Application App;
        /// <summary>
        /// Stays null when no add-in with that ProgId is found, and every InvokeAction call then
        /// does nothing.
        /// </summary>
        protected ISNLOfficeExcel _addin;
        private readonly string MitezaOfficeAddin = Constants.ExcelAddinName;

        public OfficeWelrinixExcelAddinAutomationAction(ExcelAutomationContext context, string activityTypeId, string category) : base(activityTypeId, category,true,true,true,true,true, OfficeAutomationActionType.ExcelAddin)
        {
            App = context.ExcelApplication;
            GetUserInterfaceAddIn();
        }
        protected void InvokeAction(string actionName, string parametersJson)
        {
            if (_addin != null)
            {
                _addin.InvokeAction(actionName, parametersJson);
            }
        }

        protected void InvokeAction(string actionName)
        {
            // Passes an empty string, not null, for actions that take no parameters.
            InvokeAction(actionName, string.Empty);
        }
        private void GetUserInterfaceAddIn()
        {
            using (var comaddin = App.COMAddIns)
            {
                try
                {
                    using (var addIn = comaddin.GetByProgId(MitezaOfficeAddin))
                    {
                        if (addIn != null)
                        {
                            _addin = (ISNLOfficeExcel)addIn.Object;
                        }

                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
    }
}
