/*
 * Contract for validating a named property and reporting an overall error.
 */
namespace MITEZA.OfficeUi.Validation
{
    public interface IDataErrorInfoValidator
    {
        string Validate(object objectToValidate, string propertyName);
        string Error();
    }
}
