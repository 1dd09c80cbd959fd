/*
 * An error result that carries a single settable Value.
 */
namespace LanbeLio.OfficeFormulas.Results
{
    public interface IErrorResult
    {
        Value Value { get; set; }
    }
}
