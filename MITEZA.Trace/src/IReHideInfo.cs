/*
 * Declares a single operation for hiding rows and columns again.
 */
namespace MITEZA.Trace
{
    public interface IReHideInfo
    {
        void RehideRowsAndColumns();
    }

}
