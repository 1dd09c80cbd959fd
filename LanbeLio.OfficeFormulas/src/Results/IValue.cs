/*
 * A value stored as a string together with its data type id.
 */
namespace LanbeLio.OfficeFormulas.Results
{
    public interface IValue
    {
        string                  StringValue { get; set; }
        DataTypeId              DataType { get; set; }
    }
}
