/*
 * Declares an empty internal class with no members or behavior.
 */
namespace LanbeLio.OfficeFormula.UI.res
{
    class ResourceType
    {
    }
}
