using FENDALIO.WordWrappers;

namespace FENDALIO.WordLinking.DestinationWrappers
{
    /// <summary>
    /// interface used to inject wrapper to common interfaces
    /// for Word and PowerPoint
    /// </summary>
    public interface IDestinationWrapper
    {
        /// <summary>
        /// gets the melmefen id
        /// </summary>
        string DestinationDisplayId { get; }
    }
}
