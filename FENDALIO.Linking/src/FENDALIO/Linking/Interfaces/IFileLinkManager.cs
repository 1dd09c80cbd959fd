using FENDALIO.UsageTracking;
using System.Collections.Generic;

namespace FENDALIO.Linking.Interfaces
{
    /// <summary>
    /// Interface for handling file-based linking
    /// </summary>
    public interface IFileLinkManager : ILinkManager
    {
        /// <summary>
        /// Gets or sets is onOpen logic disabled, used to disable linking checks while manually inserting links.
        /// </summary>
        bool IsOnOpenLogicDisabled { get; set; }

        /// <summary>
        /// Gets is FileReadOnlyOrFinal, used to disable linking while document is read only or final.
        /// </summary>
        bool IsFileReadOnlyOrFinal { get; }

        /// <summary>
        /// True when the document holds any linked objects.
        /// </summary>
        bool ContainsLinkedObjects();
        /// <summary>
        /// Checks whether linking can run now; showPropmt controls whether the user is prompted.
        /// </summary>
        bool CanLinkingOperationsBeExecuted(bool showPropmt);

        string GetTagValue(string tagName);
        void DeleteTag(string tagName);
        void SetTagValue(string tagName, string value);

        /// <summary>
        /// Updates all links; the token is optional.
        /// </summary>
        void Update(UsageTrackingToken usageTrackingToken = null);        

        void RefreshNamedRangeCache(List<ILinkDestination> linkedObjects);

        /// <summary>
        /// Returns every link destination found in the document.
        /// </summary>
        List<ILinkDestination> GetLinkedObjects();
    }
}
