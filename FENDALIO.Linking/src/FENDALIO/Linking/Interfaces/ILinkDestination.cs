using FENDALIO.Interfaces;
using FENDALIO.UsageTracking;
using FENDALIO.Linking.Validators;
using FENDALIO.OfficeWrappers;
using System;
using System.Linq;

namespace FENDALIO.Linking.Interfaces
{
    /// <summary>
    /// Interface for handling link destinations
    /// </summary>
    public interface ILinkDestination : IDisposable
    {
        /// <summary>
        /// Kind of object that the link is inserted as.
        /// </summary>
        DestinationType DestinationType { get; }

        /// <summary>
        /// Gets or sets if operation was successful.
        /// </summary>
        ValidationResult ValidationResult { get; set; }

        /// <summary>
        /// Whether the link's source currently counts as valid.
        /// </summary>
        bool IsSourceValid { get; }

        /// <summary>
        /// Gets or sets validation result description.
        /// </summary>
        string ValidationErrorMessage { get; set; }

        //add/update link informaton
        LinkInfo LinkInfo { get; set; }

        /// <summary>
        /// Name and location shown to the user for this link.
        /// </summary>
        string DisplayName { get; }
        string DisplayLocation { get; }

        //thumbnail clip representation
        string ThumbnailImage { get; }

        /// <summary>
        /// Index of the thumbnail that goes with ThumbnailImage.
        /// </summary>
        int ThumbnailIndex { get; }

        /// <summary>
        /// Host document kind; Unsupported covers hosts other than PowerPoint and Word.
        /// </summary>
        DocumentType DocumentType { get; }

        /// <summary>
        /// Gets or sets the picture's visibility.
        /// </summary>
        OfficeWrapperEnums.TriState PictureVisibility { get; set; }

        /// <summary>
        /// Inserts link with no offset
        /// </summary>
        void Insert();

        /// <summary>
        /// Insert link with offset
        /// </summary>
        /// <param name="offset"></param>
        void Insert(float offset);

        /// <summary>
        /// Inserts link with offset and - optionally - the source file (if not already open)
        /// </summary>
        /// <param name="withlink"></param>
        /// <param name="offset"></param>
        void Insert(bool withlink, float offset);

        //update existing link (and determine validation results)
        void Update();

        //update link info
        void UpdateLinkInfo();

        //upgrades origin coordinates
        void UpgradeLinkInfo();

        //remove link from existing link object after performing trigger actions
        void Unlink();

        //go to link source (and determine validation results)
        void GoToSource(UsageTrackingToken usageTrackingToken = null);

        //select object in link destination
        void GoToDestination();

        /// <summary>
        /// Invalidates destination.
        /// </summary>
        void Invalidate();

        /// <summary>
        /// Validates the destination.
        /// </summary>
        ValidationResult Validate();

        /// <summary>
        /// Returns another destination describing the same link.
        /// </summary>
        ILinkDestination Clone();

        /// <summary>
        /// Gets or sets a value indicating whether is send to action.
        /// </summary>
        bool IsSendToAction { get; set; }
        /// <summary>
        /// Highlights link destination on the Destination document
        /// </summary>
        void HighlightLinkDestination();
        /// <summary>
        /// UnHighlights link destination on the Destination document
        /// </summary>
        bool UnHighlightLinkDestination();
        /// <summary>
        /// Checks whether the link destination is highlighted.
        /// </summary>
        /// <param name="isRemoveCanExecuteAction">Indicates whether remove the canExecute condition or not.</param>
        /// <returns>true/false</returns>
        bool IsLinkDestinationHighlighted(bool isRemoveCanExecuteAction);

        /// <summary>
        /// Reads the DrawingObject coordinates from the Source file, and stores them for future use when restoring the link position.
        /// </summary>
        void ReadShapeCoordinates();

        /// <summary>
        /// Check whether the link is cloud enabled.
        /// </summary>
        /// <returns>Whether the link is cloud enabled.</returns>
        bool IsLinkCloudEnabled();
    }
}
