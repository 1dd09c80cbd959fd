using System;
using System.Xml.Serialization;
using FENDALIO.ExcelLinking;
using FENDALIO.Utilities;
using FENDALIO.WordWrappers;
using FENDALIO.Linking;
using FENDALIO.OfficeWrappers;
using FENDALIO.UsageTracking;

namespace FENDALIO.WordLinking.LinkDestinations
{
    /// <summary>
    /// Base class for link destinations created within Word.
    /// </summary>
    public abstract class WordBaseLinkDestination : BaseLinkDestination
    {
        #region Non-Relevant Members

        /// <summary>
        /// Common base implementation of GoToSource. Most link destination types simply
        /// need to delegate to This method in PresentationUtils to handle the
        /// most common cases.
        /// 
        /// Link destination types that do not override GoToSource require that the
        /// object being linked to expose a unique identifier accessible through
        /// the ObjectTagId property.
        /// </summary>
        /// <param name="usageTrackingToken"></param>
        public override void GoToSource(UsageTrackingToken usageTrackingToken = null)
        {
            // Destinations that rely on this default must expose a unique ObjectTagId.
            PresentationUtils.GoToSource(this, usageTrackingToken);
        }
        #endregion

        #region Thumbnail Related Fields/Properties

        public override string ThumbnailImage => "Unkown Image";


        public override int ThumbnailIndex => 0;    // There's only a single Word Thumbnail

        #endregion
        /// <summary>
        /// Gets the ID used to uniquely identify the destination object.
        /// </summary>
        public abstract string ObjectTagId { get; }

        protected ApplicationWrapper _application;
        protected string _displayLocation;        

        /// <summary>
        /// Tags the link destination object with LinkInfo.
        /// </summary>
        /// <param name="destination">The object to tag.</param>
        protected virtual void TagLinkInfo(object destination)
        {
            // The timestamp is set before the tag is written, so the stored LinkInfo string
            // carries this update time.
            LinkInfo.LastUpdate = DateTime.Now;

            // Only shapes and ranges get a tag; any other object type passes through untagged,
            // though LastUpdate has still changed.
            switch (destination)
            {
                case IShapeWrapper shapeWrapper:
                    shapeWrapper.SetTag(LinkInfo.TagName, LinkInfo.ToString());
                    break;
                case RangeWrapper rangeWrapper:
                    rangeWrapper.Tags.SetTag(LinkInfo.TagName, LinkInfo.ToString());
                    break;
            }
        }

        #region Document Range Coordinates

        public float Top { get; set; }
        public float Left { get; set; }
        public float ZOrder { get; set; }
        public int PageNumber { get; set; }

        /// <summary>
        /// Gets ID property using LinkDestinationId
        /// </summary>
        public string Id
        {
            get
            {
                // Returns null rather than failing when no LinkInfo has been assigned yet.
                return LinkInfo != null ? LinkInfo.DestinationId.ToString() : null;
            }
        }

        /// <summary>
        /// Determines the coordinates of the range wrapper.
        /// </summary>
        /// <param name="rangeWrapper">The range wrapper to evaluate.</param>
        public virtual void GetRangeCoordinates(RangeWrapper rangeWrapper)
        {
            // Both wrappers are disposed when this block exits, so the document and page setup are
            // only valid inside it.
            using (var document = rangeWrapper.Document)
            using (var pageSetup = document.PageSetup)
            {
                PageNumber = rangeWrapper.PageNumber;
                // The position is read relative to the page, so it still matches PageNumber when
                // the range sits in a column, table or section with a different layout.
                var rangeLeft = (float)(float)rangeWrapper.GetInformation(WordEnums.WordInformation.HorizontalPositionRelativeToPage);
                var rangeTop = (float)(float)rangeWrapper.GetInformation(WordEnums.WordInformation.VerticalPositionRelativeToPage);
                // Left and Top are measured from the page margins, not the page edge; a range 126
                // points from the page's left edge with a 72-point left margin gives Left = 54.
                Left = rangeLeft - pageSetup.LeftMargin;
                Top = rangeTop - pageSetup.TopMargin;
            }
        }
        #endregion

    }
}
