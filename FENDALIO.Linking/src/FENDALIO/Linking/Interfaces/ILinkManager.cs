using FENDALIO.UsageTracking;
using System.Collections.Generic;

namespace FENDALIO.Linking.Interfaces
{
    /// <summary>
    /// Interface for handling link managers
    /// </summary>
    public interface ILinkManager
    {
        /// <summary>
        /// Unlinks the link destination.
        /// </summary>
        /// <param name="destinationsToUnlink">The destinations to unlink.</param>
        /// <param name="usageTrackingToken">The usage tracking token.</param>
        /// <returns>whether unlinking operation was successful</returns>
        bool Unlink(List<ILinkDestination> destinationsToUnlink, UsageTrackingToken usageTrackingToken = null);

        /// <summary>
        /// Updates the destinations to update.
        /// </summary>
        /// <param name="destinationsToUpdate">The destinations to update.</param>
        /// <param name="usageTrackingToken">The usage tracking token.</param>
        void Update(List<ILinkDestination> destinationsToUpdate, UsageTrackingToken usageTrackingToken = null);
    }
}
