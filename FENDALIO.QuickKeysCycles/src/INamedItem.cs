/*
 * Contract for any item that exposes a read-only Name.
 */
namespace FENDALIO.QuickKeysCycles
{
    public interface INamedItem
    {
         string Name { get; }
    }
}
