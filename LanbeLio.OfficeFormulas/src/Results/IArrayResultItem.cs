namespace LanbeLio.OfficeFormulas.Results
{
    /// <summary>
    /// An item of an array result: a value, a function or a function with its result.
    /// </summary>
    public interface IArrayResultItem
    {
    }
}
