/*
 * Stages of reading a function; Name is the zero value, so a default state starts at the name.
 */
namespace LanbeLio.OfficeFormulas.Readers
{
    public enum FunctionReaderState
    {
        Name,
        Parameters,
        End
    }
}
