/*
 * Asks the Office UI add-in to refresh its ribbon whenever Excel's selection settles or the
 * user-validation event fires. Initialize attaches both handlers, one to the application wrapper
 * and one to core settings. Each handler traces the call and sends an asynchronous
 * "invalidateRibbon" action over a COM bridge that is created on first use. Dispose detaches both
 * handlers and disposes the bridge if it was created.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using MITEZA.UiOfficeComBridge;
using System;
using System.Diagnostics;

namespace FENDALIO.Excel
{
    public class OfficeToolsUICallBack : IDisposable
    {
        private readonly string MitezaOfficeUIAddin = Constants.ExcelAddinName;

        private FENDALIO.ExcelWrappers.Application _applicationWrapper;
        private ExcelUiComBridge _uiAddin;

        private static Lazy<OfficeToolsUICallBack> _instance = new Lazy<OfficeToolsUICallBack>(() => new OfficeToolsUICallBack());
        /// <summary>
        /// Returns the singleton instance of OfficeToolsUICallBack
        /// </summary>
        public static OfficeToolsUICallBack Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// Must run before either event fires, because the bridge is built from the wrapper stored
        /// here.
        /// </summary>
        public void Initialize(FENDALIO.ExcelWrappers.Application applicationWrapper)
        {
            _applicationWrapper = applicationWrapper;
            _applicationWrapper.StableSelectionChangeEvent += OnStableSelectionChange;
            CoreSettings.Instance.IsMELMEFENUserValidateEvent += IsMELMEFENUserValidated;            
        }

        private void IsMELMEFENUserValidated()
        {
            Trace.WriteLine("================OfficeToolsUICallBack:  IsMELMEFENUserValidated Called");                                   
            this.InvalidateUIRibbon();            
        }

        private void OnStableSelectionChange(Worksheet worksheet, Range target)
        {
            Trace.WriteLine("================OfficeToolsUICallBack:  OnStableSelectionChange Called");                       
            this.InvalidateUIRibbon();
        }

        private ISNLOfficeExcel UIAddIn
        {
            get
            {
                if(_uiAddin == null)
                {
                    // Created once and reused; the wrapper used is whichever Initialize stored
                    // last.
                    _uiAddin = new ExcelUiComBridge(_applicationWrapper);
                }

                return _uiAddin;
            }
        }

        private void InvalidateUIRibbon()
        {            
            if (UIAddIn != null)
            {
                // A fresh GUID gives each invalidate request its own invocation id.
                var invocationId = Guid.NewGuid().ToString();
                UIAddIn.InvokeAsyncAction("invalidateRibbon", invocationId);
            }
        }        

        /// <summary>
        /// Detaching the handlers stops the wrapper and settings from keeping this instance alive
        /// or calling into it after disposal.
        /// </summary>
        void IDisposable.Dispose()
        {
            _applicationWrapper.StableSelectionChangeEvent -= OnStableSelectionChange;
            CoreSettings.Instance.IsMELMEFENUserValidateEvent -= IsMELMEFENUserValidated;
            if(_uiAddin != null)
            {
                _uiAddin.Dispose();
            }
        }
    }       
}
