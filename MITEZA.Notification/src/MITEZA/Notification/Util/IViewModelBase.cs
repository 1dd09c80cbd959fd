namespace MITEZA.Notification.Util
{
    /// <summary>
    /// A view model that the progress pop-up can show as its loaded control.
    /// </summary>
    public interface IViewModelBase
    {
    }
}
