/*
 * Exposes only a file's full path to callers needing it.
 */
namespace FENDALIO.IO
{
    public interface IFile
    {
        string FullName { get; }
    }
}
