/*
 * Shows messages and errors to the user and runs delegates on the UI thread, either waiting for
 * the result or starting them asynchronously.
 */
using System;

namespace LanbeLio.Client.InternalServices.Interfaces
{
    public interface IUserInteractionService
    {
        DialogResult ShowDialog(string message);

        void DisplayAndLogError(string message);
        void DisplayAndLogError(Exception e);

        bool NonModalFormIsOpen { get; }
        object InvokeOnUIThread(Delegate methodToCall, params object[] parameters);
        IAsyncResult BeginInvokeOnUIThread(Action methodToCall);
    }
}
