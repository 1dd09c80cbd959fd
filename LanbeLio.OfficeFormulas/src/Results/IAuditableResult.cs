/*
 * A result that can be flagged as auditable and carries click-through parameters.
 */
namespace LanbeLio.OfficeFormulas.Results
{
    public interface IAuditableResult
    {
        bool IsAuditable { get; set; }
        ClickThroughParameters ClickThroughParameters { get; set; }
    }
}
