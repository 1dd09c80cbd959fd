/*
 * Exposes a writable Name but does not inherit INamedItem.
 */
namespace FENDALIO.QuickKeysCycles
{
    public interface INamedItemWithEditableName
    {
        string Name { get; set; }
    }
}
