/*
 * Wraps one PowerPoint presentation to collect link destinations from all its slides, read and
 * write presentation tags, and hand out display ids for shapes. Every constructor settles on a
 * PresentationWrapper and caches its Slides collection. GetLinkedObjects fetches its own slide
 * collection and passes each slide to SlideLinkManager. It then sends the combined list through
 * EnsureUniqueId, which can regenerate ids and write them back to the destinations. SetDisplayTag
 * keeps a running counter in a presentation tag. Dispose releases the cached slides and then the
 * presentation, after which IsValidLinkManager reports false.
 */
using MITEZA.PowerPointAutomation;
using FENDALIO.PowerPointWrappers;
using FENDALIO.UsageTracking;
using MITEZA.Localization;
using System;
using FENDALIO.Utilities.Helper;
using System.Collections.Generic;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking;
using System.Windows.Forms;
using FENDALIO.Notification;
using FENDALIO.PowerPoint.Linking;

namespace FENDALIO.PowerPointLinking
{
    /// <summary>
    /// Contain methods to find links on a specific PowerPoint Presentation
    /// </summary>
    public class PresentationLinkManager : IDisposable
    {
        #region Members
        /// <summary>Represents the presentation we are "managing"</summary>
        private PresentationWrapper _presentation;
        /// <summary>
        /// Slide collection cached once in the constructor and used by GetSlideCount and
        /// GetSlideWrapperFromLinkInfo. GetLinkedObjects and ContainsLinkedObjects fetch and
        /// dispose their own collection, so this one stays valid until Dispose.
        /// </summary>
        private SlidesWrapper _destinationSlides;
        /// <summary>
        /// Presentation-level tag that holds the last display id issued by SetDisplayTag.
        /// </summary>
        public const string LAST_ID_TAG_KEY = "_MELMEFENLastId";
        public const string OLD_LAST_ID_TAG_KEY = "MELMEFENLastId";
        /// <summary>
        /// Shape-level tag under which SetDisplayTag writes each shape's display id.
        /// </summary>
        public const string DISPLAY_NAME_TAG_KEY = "MELMEFENId";
        #endregion

        #region Constructors

        /// <summary>C'tor uses the Presentation wrapper</summary>
       
        public PresentationLinkManager(Microsoft.Office.Interop.PowerPoint.Presentation presentation)
        {
            // The wrapper is created here, so this manager owns it and releases it in Dispose.
            _presentation = PresentationWrapper.CreateWrapper(presentation);
            _destinationSlides = _presentation.Slides;
        }

        public PresentationLinkManager(PresentationWrapper presentation)
        {
            // Only the reference is stored, so disposing this manager also disposes the caller's
            // presentation wrapper.
            _presentation = presentation;

            _destinationSlides = _presentation.Slides;
        }

        /// <summary>C'tor uses the Application wrapper to determine the active presentation</summary>
        public PresentationLinkManager(ApplicationWrapper application)
        {
            _presentation = application.ActivePresentation;
            _destinationSlides = _presentation.Slides;
        }
        #endregion

        #region Public Members

        /// <summary>Returns the name of the presentation</summary>
        public string GetPresentationName()
        {
            return _presentation.Name;
        }

        /// <summary>Returns the path of the presentation</summary>
        public string GetPresentationPath()
        {
            return _presentation.Path;
        }

        /// <summary>Returns the number of slides in the presentation</summary>
        public int GetSlideCount()
        {
            return _destinationSlides.Count;
        }

        /// <summary>
        /// Find all shapes on every slide of the Presentation and creates a LinkDestination object for them.  Does
        /// not populate the corresponding LinkSource data model, they must be updated in response to LinkList calls to ensure
        /// calculation values are current
        /// </summary>
        public List<ILinkDestination> GetLinkedObjects(bool isInitialLoadingOrRefreshLIM = false)
        {
            // The read-only check runs before any slide is read, so a read-only presentation
            // throws instead of returning a partial list. EnsureUniqueId may write tags back,
            // which needs a writable presentation.
            if (_presentation.ReadOnly == FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue)
            {
                throw new PresentationPasswordProtectedException("The Presentation is in read-only or in password-protected mode and cannot be modified.");
            }
            List<ILinkDestination> list = new List<ILinkDestination>();
            // A separate Slides collection is fetched and disposed here, which leaves the cached
            // _destinationSlides untouched.
            using (SlidesWrapper slides = _presentation.Slides)
            {
                foreach (SlideWrapper slide in slides)
                {
                    // The thumbnail is exported before the slide enters its using block, because
                    // that block disposes the slide once its links have been read.
                    if (isInitialLoadingOrRefreshLIM)
                        this.GenerateSlideThumbnails(slide);
                    using (slide)
                    {
                        using (SlideLinkManager slideMgr = new SlideLinkManager(slide, false))
                        {
                            list.AddRange(slideMgr.GetLinkedObjects());
                        }
                    }
                }
            }
            // Ids are de-duplicated across the whole presentation, because the list holds the
            // destinations of every slide.
            EnsureUniqueId(list);           
            return list;
        }

        private void GenerateSlideThumbnails(SlideWrapper slide)
        {
            // The file name comes from the slide number; for example, slide 3 asks for
            // "PPT_Thumbnail_3" and exports to that path plus ".png", at 145 by 95.
            string exportFilePath = TempFileManager.Instance.GetFilePathForName("PPT_Thumbnail_" + slide.SlideNumber);
            slide.Export(exportFilePath + ".png", "png", 145, 95);
        }

        /// <summary>
        /// Walks the list in order and keeps a set of ids already seen. A negative or repeated id
        /// is replaced and written back. For example, ids 5, 5, -1 keep the first 5 and give the
        /// second 5 and the -1 fresh ids that are not in the set. UnknownLinkDestination entries
        /// are skipped and reserve no id.
        /// </summary>
        private void EnsureUniqueId(List<ILinkDestination> list)
        {
            // De-duplication runs only when the current tag name is not "MELMEFENLink".
            bool isOldListLink = LinkInfo.TagName == "MELMEFENLink" ? false : true;
            if (isOldListLink)
            {
                HashSet<long> displayedIds = new HashSet<long>();
              
                foreach (ILinkDestination link in list)
                {
                    if (!(link is UnknownLinkDestination))
                    {
                        if (link.LinkInfo.DestinationId < 0 || displayedIds.Contains(link.LinkInfo.DestinationId))
                        {
                            // The do-while always generates at least once and repeats while the
                            // new id clashes with an earlier entry. The set holds only earlier
                            // ids, so a later entry that already has the generated id is itself
                            // regenerated when the loop reaches it.
                            do
                            {
                                link.LinkInfo.GenerateDestinationId();
                            }
                            while (displayedIds.Contains(link.LinkInfo.DestinationId));

                            // The new id is written to the destination before it is recorded as
                            // taken.
                            link.UpdateLinkInfo();
                            displayedIds.Add(link.LinkInfo.DestinationId);
                        }
                        else
                        {
                            displayedIds.Add(link.LinkInfo.DestinationId);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns true if this LinkManager represents a valid presentation.
        /// </summary>
        public bool IsValidLinkManager()
        {
            // The presentation is null only after Dispose, or when a constructor was given a null
            // wrapper.
            if (_presentation == null)
            {
                return false;
            }
            return true;
        }

        public bool ContainsLinkedObjects()
        {
            if (_presentation != null)
            {
                using (SlidesWrapper slides = _presentation.Slides)
                {
                    foreach (SlideWrapper slide in slides)
                    {
                        using (slide)
                        {
                            // Returns on the first slide that has links; the using blocks still
                            // dispose that slide and the collection on the early return.
                            if (SlideLinkManager.ContainsLinkedObjects(slide))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public SlideWrapper GetSlideWrapperFromLinkInfo(LinkInfo li)
        {
            int sourceId;
            // Sheet is read as a PowerPoint slide ID, not a slide index. For example, "256" looks
            // up the slide whose ID is 256, while a non-numeric value returns null.
            if (int.TryParse(li.Sheet, out sourceId))
                return _destinationSlides.FindBySlideID(sourceId);
            return null;
        }

        /// <summary>
        /// Sets tag with shape as per pattern, always use this function to set tag for shapes
        /// </summary>
        public void SetDisplayTag(ShapeWrapper shape, LinkInfo linkInfo = null)
        {
            int tempLastId;
            // A missing or non-numeric tag leaves tempLastId at 0, so the first shape gets "1".
            // Each later call adds one to the stored value.
            int.TryParse(_presentation.GetTag(LAST_ID_TAG_KEY), out tempLastId);
            tempLastId++;
            string lastId = tempLastId.ToString();
            shape.SetTag(DISPLAY_NAME_TAG_KEY, lastId);

            // The shape tag and the presentation counter get the same string, so the counter
            // always equals the newest id handed out.
            _presentation.SetTag(LAST_ID_TAG_KEY, lastId);
        }

        public static bool IsPresentationCopyable(PresentationWrapper pres)
        {
            // Only an unsaved presentation (empty Path) shows the prompt, and answering No returns
            // false. Answering Yes, or a saved presentation, returns true.
            if (pres.Path == string.Empty && (DialogResult.No == OfficeMessageBox.Instance.Show("You must save this presentation before performing a linked copy. Would you like to save now and then copy?", System.Windows.Forms.MessageBoxButtons.YesNo, false)))
            {
                return false;
            }
            return true;
        }

        public string GetTagValue(string TagName)
        {
           return _presentation.GetTag(TagName);
        }

        public void DeleteTag(string TagName)
        {
            _presentation.DeleteTag(TagName);
        }

        public void SetTagValue(string TagName, string value)
        {
            _presentation.SetTag(TagName, value);
        }

        public PresentationLinkManager GetForActivePresentation()
        {
            // Builds a new manager over whichever presentation is active now, which may not be
            // this one. The caller disposes it.
            return new PresentationLinkManager(_presentation.Application.ActivePresentation);
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            // Slides are released before the presentation, and each field is set to null so a
            // second Dispose does nothing.
            if (_destinationSlides != null)
            {
                _destinationSlides.Dispose();
                _destinationSlides = null;
            }
            if (_presentation != null)
            {
                _presentation.Dispose();
                _presentation = null;
            }
        }
        #endregion

        public bool IsFileReadOnlyOrFinal 
        {
            // True for read-only or final presentations, whereas GetLinkedObjects throws only on
            // read-only.
            get { return _presentation.ReadOnly == FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue || _presentation.Final; }
        }
    }
}
