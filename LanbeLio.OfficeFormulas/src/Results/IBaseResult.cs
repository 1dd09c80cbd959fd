/*
 * Base result fields: a correlation id and an object id, both settable integers.
 */
namespace LanbeLio.OfficeFormulas.Results
{
    public interface IBaseResult
    {
        int CorrelationId { get; set; }
        int ObjectId { get; set; }
    }
}
