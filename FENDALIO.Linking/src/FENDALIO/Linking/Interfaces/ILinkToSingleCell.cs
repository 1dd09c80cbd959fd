namespace FENDALIO.Linking.Interfaces
{
    /// <summary>
    /// Marks a link destination that shows a single cell of its source (linked text); going to
    /// its source selects only the first cell.
    /// </summary>
    public interface ILinkToSingleCell
    {
    }
}
