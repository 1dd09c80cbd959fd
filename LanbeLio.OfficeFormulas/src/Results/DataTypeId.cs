/*
 * Result data type ids with explicit values from 0 to 8, so each number stays fixed if members are
 * reordered.
 */
namespace LanbeLio.OfficeFormulas.Results
{
    public enum DataTypeId
    {
        NotDefined = 0,
        Integer = 1,
        Numeric = 2,
        VarChar = 3,
        Bit = 4,
        Date = 5,
        DateTime = 6,
        Time = 7,
        Error = 8
    }
}
