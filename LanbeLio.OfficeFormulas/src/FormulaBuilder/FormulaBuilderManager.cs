/*
 * Lazily creates one shared manager and opens the formula builder window in create or edit mode.
 * ShowForm refuses to open when a permission authorization failure has been detected; in that case
 * it shows an error toast and invalidates the cached metric search data. Otherwise, if no office
 * form is already active, it marshals creation of the view onto the main UI thread. Exceptions
 * raised inside ShowForm's try block are logged rather than propagated.
 */
using LanbeLio.Client.Permissions;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using LanbeLio.OfficeFormulas.Builder.Views;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.UIHelper;
using System;
using System.Threading;
using System.Windows.Forms;
using ResourceStrings = MITEZA.Localization.ResourceStrings;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
    public class FormulaBuilderManager
    {
        private FormulaBuilderManager()
        {
        }

        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        FormulaBuilderManager temp = new FormulaBuilderManager();
                        // The barrier keeps the instance from being published through _default
                        // before its construction is visible to other threads, which the unlocked
                        // outer null check of this double-checked pattern depends on.
                        Thread.MemoryBarrier();
                        _default = temp;
                    }
                }
            }
        }

        /// <summary>
        /// This only forces the shared instance to exist early; Default would create it on first
        /// access anyway.
        /// </summary>
        public static void Initialize()
        {
            EnsureDefault();
        }

        private static object _sync = new object();
        private static FormulaBuilderManager _default;
        public static FormulaBuilderManager Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        public void ShowForm()
        {
            ShowForm(Builder.FormulaBuilderMode.Create, null);
        }

        public void ShowForm(IFormula formulaToEdit)
        {
            ShowForm(Builder.FormulaBuilderMode.Edit, formulaToEdit);
        }

        private void ShowForm(Builder.FormulaBuilderMode mode, IFormula formulaToEdit)
        {
            try
            {
                if (OfficeItemPermissionManager.Default.AuthorizationFailureDetected)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.MelmefenFormulaBuilder_ErrorMessage_MetadataDownloadError,
                        ToastNotificationType.Error);
                    MetricSearchDataManager.Default.InvalidateAll();
                    return;
                }

                // When CheckActiveForm returns true the call returns without opening a second
                // builder.
                if (!BaseOfficeWinForm.CheckActiveForm())
                {
                    MainUiThreadInvoker.Default.Invoke(new MethodInvoker(() =>
                    {
                        if (mode == Builder.FormulaBuilderMode.Edit)
                            new FormulaBuilderView(formulaToEdit).ShowOfficeForm();
                        else
                            new FormulaBuilderView().ShowOfficeForm();
                    }));
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
        }
    }
}
