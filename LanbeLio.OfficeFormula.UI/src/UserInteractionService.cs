/*
 * Implements the user-interaction service over OfficeMessageBox, the default logger and
 * MainUiThreadInvoker. Errors are logged before their message is shown, and delegates can be run
 * on the main UI thread.
 */
using LanbeLio.Client.InternalServices.Interfaces;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using FENDALIO.UIHelper;
using FENDALIO.Logging;
using System;

namespace LanbeLio.OfficeFormula.UI
{
    internal class UserInteractionService:  IUserInteractionService
    {
        public DialogResult ShowDialog( string message )
        {
            return (DialogResult)OfficeMessageBox.Show( message );
        }

        public void DisplayAndLogError( string message )
        {
            Logger.Default.Error( message );

            ShowDialog( message );
        }

        public void DisplayAndLogError( Exception exception )
        {
            Logger.Default.Error( exception );

            ShowDialog( exception.Message );
        }

        public bool NonModalFormIsOpen
        {
            get
            {
                return BaseOfficeWinForm.CheckActiveForm();
            }
        }

        public object InvokeOnUIThread(Delegate methodToCall, params object[] parameters)
        {
            // DynamicInvoke wraps a thrown exception in TargetInvocationException. The wrapper is
            // logged and null is returned, so callers can't tell a failure from a null result.
            Func<object> safeMethodToCall = delegate
            {
                try
                {
                    return methodToCall.DynamicInvoke(parameters);
                }
                catch (Exception ex)
                {
                    Logger.Default.Error(ex);
                    return null;
                }
            };
            return MainUiThreadInvoker.Default.Invoke(safeMethodToCall);
        }

        public IAsyncResult BeginInvokeOnUIThread(Action methodToCall)
        {
            // Unlike InvokeOnUIThread, exceptions from the action are not caught or logged here.
            return MainUiThreadInvoker.Default.BeginInvoke(methodToCall);
        }
    }
}
