/*
 * A single-value result that also has the auditable flag and click-through parameters.
 */
namespace LanbeLio.OfficeFormulas.Results
{
    public interface IScalarResult : IAuditableResult
    {
        Value Value { get; set; }
    }
}
