using System.Collections.Generic;

namespace FENDALIO.Linking.Interfaces
{
    /// <summary>
    /// interface to handle sorting of link action invokers
    /// </summary>
    /// <typeparam name="TInvoker"></typeparam>
    public interface ILinkActionSorter<TInvoker> where TInvoker : ILinkActionInvoker
    {
        /// <summary>
        /// Sorts all link destinations into appropriate invokers
        /// </summary>
        List<TInvoker> Sort(List<ILinkDestination> linksToSort);
    }
}
