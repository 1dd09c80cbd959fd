/*
 * Puts the opening of a Stream behind one method.
 */
using System.IO;

namespace WELRINIX.Clients.Office.Excel.LegacyStorage
{
    public interface IStreamProvider
    {
        Stream OpenStream();
    }
}
