namespace LanbeLio.OfficeFormula.UI.Windows.Sticky
{
    /// <summary>
    /// The saved properties of one form, kept under the form's id.
    /// </summary>
    public interface IPropertyCollection
    {
        string FormId { get; }
    }
}
