/*
 * Possible outcomes of a dialog shown through IUserInteractionService.ShowDialog.
 */
namespace LanbeLio.Client.InternalServices.Interfaces
{
    public enum DialogResult
    {
        None,
        OK,
        Cancel,
        Abort,
        Retry,
        Ignore,
        Yes,
        No
    }

}
