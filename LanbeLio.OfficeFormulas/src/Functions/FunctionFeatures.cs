/*
 * Features a function can have. The enum is not marked as flags, so each member is one distinct
 * value and not a bit to combine.
 */
namespace LanbeLio.OfficeFormulas.Functions
{
    public enum FunctionFeatures
    {
        Refreshable,
        Uploadable,
        Auditable,
        Screening,
        Realtime,
        Editable
    }
}
