using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.PowerPointWrappers;
using FENDALIO.PowerPointLinking;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.PowerPoint.Linking
{
    /// <summary>
    ///  Helper class to get all linked objects from a Slide.
    /// </summary>
    public class SlideLinkManager : IDisposable
    {
        /// <summary>
        /// The tag name that holds serialised link info on a slide or shape.
        /// </summary>
        private static string LINKINFO_TAG_NAME = "CIQLI";

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="slide"></param>
        /// <param name="presentationIsReadOnly"></param>
        public SlideLinkManager(SlideWrapper slide, bool presentationIsReadOnly)
        {
            _slide = slide;
            _presentationIsReadOnly = presentationIsReadOnly;
        }

        /// <summary>
        /// Get the link objects from the slide ( the slide itself or the shapes on it) as a list of ILinkDestinations.
        /// This should be called only once.
        /// </summary>
        /// <returns>A List of ILinkDestinations</returns>
        public List<ILinkDestination> GetLinkedObjects()
        {
            // Collecting links may rewrite ids through EnsureUniqueId, so a read-only presentation
            // is refused before any work is done.
            if (_presentationIsReadOnly)
            {
                throw new PresentationPasswordProtectedException("The Presentation is in read-only or in password-protected mode and cannot be modified.");
            }


            List<ILinkDestination> list = new List<ILinkDestination>();

            if (_slide.ContainsTag(LINKINFO_TAG_NAME))
            {
                var linkInfo = new FENDALIO.Linking.LinkInfo(_slide.GetTag(LINKINFO_TAG_NAME));
                List<ILinkDestination> lstLinkDestination = LinkInfoHelper.GetLinkDestinations(_slide, linkInfo);
                list.AddRange(lstLinkDestination);                
            }

            using (var shapesWrapper = _slide.Shapes)
            {
                // The Range call is made only for a non-empty shape collection, so an empty slide
                // adds no shape links.
                if (shapesWrapper.Count > 0)
                {
                    using (ShapeRangeWrapper shapeRangeWrapper = shapesWrapper.Range(null))
                    {
                        ShapeRangeLinkManager manager = new ShapeRangeLinkManager(shapeRangeWrapper);
                        list.AddRange(manager.GetLinkedObjects());
                    }
                }
            }

            // This runs after both the slide-level and shape-level links are collected, so ids are
            // unique across the whole slide and not just within each group.
            EnsureUniqueId(list);


            return list;
        }

        /// <summary>
        /// Checks for linked objects on a slide
        /// </summary>
        /// <returns>TRUE if there are linked objects</returns>
        public bool ContainsLinkedObjects()
        {
            return ContainsLinkedObjects(_slide);
        }

        /// <summary>
        /// Checks for linked objects on a slide given a SlideWrapper
        /// </summary>
        /// <returns>TRUE if there are linked objects</returns>
        public static bool ContainsLinkedObjects(SlideWrapper slide)
        {
            // does the slide itself have a LI tag?
            if (slide.ContainsTag(LINKINFO_TAG_NAME))
            {
                return true;
            }

            // what about any of the shapes on it?
            using (var shapesWrapper = slide.Shapes)
            {
                        return ShapeRangeLinkManager.ContainsLinkedObjects(shapesWrapper);
            }
        }

        /// <summary>
        /// Tests whether the double-click target slide has any embedded link to source (in slide's tag or in shapes)
        /// </summary>
        /// <param name="slide">The target slide. (from DoubleClick action)</param>
        /// <param name="isSingleObject">True if the slide's tag contains linkInfo data. False: linkInfo in shapes.</param>
        /// <returns>TRUE if linkInfo exits</returns>
        public static bool CanGoToSource(SlideWrapper slide, ref bool isSingleObject)
        {
            if (slide.ContainsTag(LINKINFO_TAG_NAME))
            {
                isSingleObject = true;
                return true;
            }

            isSingleObject = false;
            using (var shapesWrapper = slide.Shapes)
            {
                        return ShapeRangeLinkManager.ContainsLinkedObjects(shapesWrapper);
            }
        }

        /// <summary>
        /// Get the slide link manager for the active slide
        /// </summary>
        public static SlideLinkManager GetForActiveSlide(ApplicationWrapper application)
        {
            SlideWrapper slide = application.ActiveSlideWrapper;            

            if (slide == null)
                return null;

            // The ReadOnly value is read once here. A later change to the presentation's read-only
            // state does not affect this manager.
            bool presentationIsReadOnly = false;
            using (PresentationWrapper parentPresentation = slide.Parent)
            {
                presentationIsReadOnly = parentPresentation.ReadOnly == OfficeWrapperEnums.TriState.msoTrue;
            }

            return new SlideLinkManager(slide, presentationIsReadOnly);
        }
        /// <summary>
        /// Disposing releases the slide wrapper, so the manager cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_slide != null)
            {
                _slide.Dispose();
                _slide = null;
            }
        }

        protected void EnsureUniqueId(List<ILinkDestination> list)
        {
            // Under the "MELMEFENLink" tag name, ids are left as stored, and duplicates are not
            // resolved here.
            if (LinkInfo.TagName != "MELMEFENLink")
            {
                HashSet<long> ids = new HashSet<long>();

                foreach (ILinkDestination link in list)
                {
                    if (!(link is UnknownLinkDestination))
                    {
                        // A negative id or a repeat of an earlier id gets a new id, drawn until it
                        // is unused. The first holder of an id keeps it, so only later duplicates
                        // change.
                        if (link.LinkInfo.DestinationId < 0 || ids.Contains(link.LinkInfo.DestinationId))
                        {
                            // The ids are not unique ( new format of DestinationId, -1. )
                            // Regenerate the ids of all the links.
                            do
                            {
                                link.LinkInfo.GenerateDestinationId();
                            }
                            while (ids.Contains(link.LinkInfo.DestinationId));

                            // The new id is written back to the link's stored tag before being
                            // recorded, so the change persists in the document.
                            link.UpdateLinkInfo();
                            ids.Add(link.LinkInfo.DestinationId);
                        }
                        else
                        {
                            ids.Add(link.LinkInfo.DestinationId);
                        }
                    }
                }
            }
        }

        private SlideWrapper _slide = null;
        private bool _presentationIsReadOnly;


    }
}
