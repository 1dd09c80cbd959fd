namespace FENDALIO.Interfaces
{
    /// <summary>
    /// The text placeholder and linked item targets each come in a previous and next form.
    /// </summary>
    public enum NavigateActivity
    {
        PreviousTextPlaceHolder,
        NextTextPlaceHolder,
        PreviousLinkedItem,
        NextLinkedItem
    }
}
