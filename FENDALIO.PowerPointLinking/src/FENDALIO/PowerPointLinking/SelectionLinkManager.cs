using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Linking.Api;
using FENDALIO.ComWrappers;
using Interop = Microsoft.Office.Interop.PowerPoint;
using FENDALIO.OfficeWrappers;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using System.Diagnostics;
using System.Runtime.InteropServices;
using FENDALIO.UsageTracking;
using Newtonsoft.Json;
using FENDALIO.Interfaces;
using MITEZA.PowerPointLinking;
using MITEZA.Localization;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.PlatformInvoke;
using FENDALIO.WindowsHelper;

namespace FENDALIO.PowerPointLinking
{
    /// <summary>
    /// Wraps one PowerPoint selection and answers link questions about it: finding linked objects,
    /// pasting clipboard links into it and going to a link's source. It owns the selection wrapper
    /// and releases it in Dispose.
    /// </summary>
    public class SelectionLinkManager : IDisposable
    {
        private SelectionWrapper _selection;

        /// <summary>
        /// Only the window wrapper is disposed here; the selection taken from it passes to the new
        /// manager, which then owns it.
        /// </summary>
        public static SelectionLinkManager GetForActiveSelection(ApplicationWrapper appWrapper)
        {
            using (DocumentWindowWrapper window = appWrapper.ActiveWindow)
            {
                return new SelectionLinkManager(window.Selection);
            }
        }

        private SelectionLinkManager(SelectionWrapper selection)
        {
            _selection = selection;
        }

        /// <summary>
        /// This is the adjusted type from GetIntendedType, so text left selected on a slide master
        /// reads as no selection, not as text.
        /// </summary>
        public EnumsWrapper.PPTSelectionType SelectionType
        {
            get { return GetIntendedType(_selection); }
        }

        /// <summary>
        /// Throws when the active presentation is read-only. Returns null for selection types not
        /// handled below, and an empty list when a slide or no-selection case has no slide range.
        /// </summary>
        public List<ILinkDestination> GetLinkedObjects()
        {
            using (ApplicationWrapper application = _selection.Application)
            {
                using (PresentationWrapper pptPresentation = application.ActivePresentation)
                {
                    // The presentation and application wrappers are released before any selection
                    // work starts; only the read-only flag is needed from them.
                    if (pptPresentation.ReadOnly == OfficeWrapperEnums.TriState.msoTrue)
                    {
                        throw new PresentationPasswordProtectedException(
                            "The Presentation is in read-only or in password-protected mode and cannot be modified.");
                    }
                }
            }
            List<ILinkDestination> toReturn = new List<ILinkDestination>();
            switch (_selection.Type)
            {
                case EnumsWrapper.PPTSelectionType.ppSelectionText:
                    using (ShapeRangeWrapper sr = _selection.ShapeRange)
                    {
                        // Inline text links are only looked for outside tables; a text selection
                        // inside a table always falls back to the shape-level search.
                        if (!sr.HasTable)
                        {
                            using (TextRangeWrapper tr = _selection.TextRange)
                            {
                                var inlineLinks = InlineTextLinkDestination.GetLinkDestinations(tr);
                                // Inline links found in the text take priority; they are returned
                                // before the de-duplication step, so their ids are left unchanged.
                                if (inlineLinks.Count > 0)
                                {
                                    return inlineLinks;
                                }
                                else return new ShapeRangeLinkManager(sr).GetLinkedObjects();
                            }
                        }
                        return new ShapeRangeLinkManager(sr).GetLinkedObjects();
                    }
                case EnumsWrapper.PPTSelectionType.ppSelectionShapes:
                    using (ShapeRangeLinkManager manager = new ShapeRangeLinkManager(_selection.ShapeRange))
                        return manager.GetLinkedObjects();
                // No selection is treated like a slide selection, because PowerPoint may still
                // expose a slide range then.
                case EnumsWrapper.PPTSelectionType.ppSelectionSlides:
                case EnumsWrapper.PPTSelectionType.ppSelectionNone:
                    try
                    {
                        using (SlideRangeWrapper slideRange = _selection.SlideRange)
                        {
                            foreach (SlideWrapper slide in slideRange)
                            {
                                using (FENDALIO.PowerPoint.Linking.SlideLinkManager manager = new FENDALIO.PowerPoint.Linking.SlideLinkManager(slide, false))
                                {
                                    toReturn.AddRange(manager.GetLinkedObjects());
                                }
                            }
                        }
                    }
                    catch (COMException e)
                    {
                        // Only the "no slides" COM error means an empty result; any other COM
                        // error is passed to the caller.
                        if (IsExceptionBecauseOfNoSlideRange(e))
                        {
                            return toReturn;
                        }
                        else
                        {
                            throw;
                        }
                    }
                    break;
                default:
                    return null;
            }
          
            // Only the slide path reaches this step, since every other branch returns early.
            EnsureUniqueId(toReturn);
            return toReturn;
        }

        /// <summary>
        /// Gives each known destination a non-negative id that is unique within the list, and
        /// writes any changed id back to the object. Unknown destinations are skipped and keep
        /// their ids.
        /// </summary>
        private void EnsureUniqueId(List<ILinkDestination> list)
        {
            //Ensure each link has a unique id
            //Don't do this for MELMEFEN linked objects.
            
            if (LinkInfo.TagName != "MELMEFENLink")
            {
                HashSet<long> destinationIds = new HashSet<long>();
                foreach (ILinkDestination destination in list)
                {
                    if (destination is UnknownLinkDestination)
                        continue;
                    // A negative id, or one already used earlier in the list, gets a new id. For
                    // ids 5, 5, -1, the second and third entries get fresh ids and the first keeps
                    // 5.
                    if (destination.LinkInfo.DestinationId < 0 || destinationIds.Contains(destination.LinkInfo.DestinationId))
                    {
                        // The loop keeps generating until the new id is not already in the set, so
                        // a random clash is retried rather than kept.
                        do
                        {
                            // Need a new Id, but make sure it is not one we already have
                            destination.LinkInfo.GenerateDestinationId();
                        } while (destinationIds.Contains(destination.LinkInfo.DestinationId));

                        // Persists the new id to the object before it is recorded as used.
                        destination.UpdateLinkInfo();
                        destinationIds.Add(destination.LinkInfo.DestinationId);
                    }
                    else
                    {
                        destinationIds.Add(destination.LinkInfo.DestinationId);
                    }
                }
            }
        }

        public bool ContainsLinkedObjects()
        {
            bool isSingleObject = false;
            return ContainsLinkedObjects(_selection, ref isSingleObject);
        }

        /// <summary>
        /// Reports ppSelectionNone when a text selection is reported while the active pane is in
        /// slide master view and the application window is active; otherwise it returns the raw
        /// type.
        /// </summary>
        private static EnumsWrapper.PPTSelectionType GetIntendedType(SelectionWrapper selection)
        {
            // A selection of text inside a ShapeRange will return as MsoSelectionType.msoSelectionShapes
            // so we need to check for ppSelectionText, but only if the type is ShapeRange
            // Also, you cannot select text if the view type is SlideSorter or SlideMaster
            // and it will indicate ppSelectionText as well but only if user leaves that view in the middle 
            // of some selection

            EnumsWrapper.PPTSelectionType type = selection.Type;
            using (ApplicationWrapper application = selection.Application)
            {
                using (DocumentWindowWrapper window = application.ActiveWindow)
                {
                    using (PaneWrapper pane = window.ActivePane)
                    {
                        if (
                            (type == EnumsWrapper.PPTSelectionType.ppSelectionText) &&
                            application.IsWindowActive &&
                            (pane.ViewType == EnumsWrapper.PPTViewType.ppViewSlideMaster))
                            return EnumsWrapper.PPTSelectionType.ppSelectionNone;
                    }
                }
            }
            return type;
        }

        /// <summary>
        /// Attempts to paste the Links in the clipboard to the selection.
        /// </summary>
        /// <exception cref="AutomationActionException">Thrown when there are no links to paste or some links could not be pasted</exception>
        public void Paste(DestinationType destType = DestinationType.Auto, bool isSendToPPT = false, UsageTrackingToken usageTrackingToken = null)
        {
            try
            {
                // for tracking the number of different types of links being inserted
                Stopwatch watch = Stopwatch.StartNew();

                using (ApplicationWrapper application = _selection.Application)
                using (PresentationWrapper pptPresentation = application.ActivePresentation)
                {
                    LinkInfo[] linkInfos = LinkClipboard.Instance.GetClipboardData<LinkInfo[]>();

                    // double check that all the targets are set
                    if (linkInfos == null)
                    {
                        throw new AutomationActionException(ResourceStrings.Office_Paste_NoLinksToPaste);
                    }
                    int workbookCount = linkInfos.Count();
                    List<string> errorMessages;
                    bool destHasNoSlide = false;
                    bool pastingChartAsChart = false;
                    bool isMultipleSelection = workbookCount > 1;
                    // For a send to several links, a shape selection whose count differs from the
                    // link count is dropped, so targets are not matched up with the wrong shapes.
                    if (_selection.HasShapeRange() && isSendToPPT && (isMultipleSelection))
                    {
                        using (ShapeRangeWrapper sr = _selection.ShapeRange)
                        {
                            if (sr.Count != linkInfos.Length)
                                _selection.Unselect();
                        }

                    }
                    errorMessages = CreateLinks(linkInfos, pptPresentation, destType, isMultipleSelection, ref destHasNoSlide, ref pastingChartAsChart, isSendToPPT);

                    if (errorMessages.Count > 0)
                    {
                        // The whole paste fails as one exception if any link could not be created,
                        // even though earlier links were already inserted.
                        throw new AutomationActionException(GenerateErrorMessageOutput(errorMessages, destHasNoSlide, pastingChartAsChart));
                    }

                    // stop watch for insertion so we can include it in tracking
                    watch?.Stop();
                    
                    // if we've been passed in an instance of the usage tracking token, set the kibana values in there
                    if (usageTrackingToken != null)
                    {
                        // Only one entry is recorded, so SourceFileCount and NumberOfUpdatedLinks
                        // are always 1, and the range count comes from the first link only.
                        List<SourceFileNameRangesDto> items  = 
                            new List<SourceFileNameRangesDto>
                            { 
                                new SourceFileNameRangesDto
                                { 
                                    // An elapsed time of more than int.MaxValue milliseconds would
                                    // overflow in this cast.
                                    DurationInMs = (int)watch.ElapsedMilliseconds, 
                                    NameRangeCount = linkInfos.First().WorkbookNameRangeCount  
                                }
                            };

                        SourceDetails sourceDetails = new SourceDetails
                        {
                            SourceFileCount = items.Count,
                            SourceFiles = items.Select((s, idx) => new KeyValuePair<string, IKibanaDto>("SourceFile" + (idx + 1), s))
                                .ToDictionary(s => s.Key, s => s.Value)
                        };

                        // setting the count of link sources
                        usageTrackingToken.AdditionalMetrics.Add(nameof(UsageTrackingConstants.NumberOfUpdatedLinks), items.Count.ToString());
                        // setting the details of the link sources
                        usageTrackingToken.AdditionalMetrics.Add(nameof(UsageTrackingConstants.SourceDetails), JsonConvert.SerializeObject(sourceDetails, Formatting.Indented));
                    }
                }
            }
            finally // make sure the window handle is not null before we try to force set the focus 
            {
                System.IntPtr ptr = OfficeApplicationWindow.Default.Handle;
                // ToInt32 throws on a 64-bit process if the handle does not fit in 32 bits.
                if (ptr.ToInt32() != 0)
                {
                    User32.SetForegroundWindow(ptr);
                }
           }
        }

       
        
        /// <summary>
        /// Picks the insert target for one link from the selection type. On no selection, a null
        /// result sets destHasNoSlide so the error text can tell the user that there is no slide.
        /// </summary>
        private ILinkDestination GetLinkDestination(FENDALIO.Interfaces.DestinationType destType, PresentationWrapper presentation, LinkInfo li, EnumsWrapper.PPTSelectionType type, bool isMultipleSelection, ref bool destHasNoSlide , bool isSendToPPT = false)
        {
            ILinkDestination iLinkDestination = null;
            switch (type)
            {
                case EnumsWrapper.PPTSelectionType.ppSelectionShapes:
                case EnumsWrapper.PPTSelectionType.ppSelectionText:
                    using (ShapeRangeWrapper shapeRange = _selection.ShapeRange)
                    {
                        using (ShapeWrapper shape = shapeRange.First())
                        {
                            bool useShapeForMultipleXL = isMultipleSelection && isSendToPPT;
                            // A placeholder inside a multi-shape selection is reduced to a single
                            // selected shape, unless this is a send with several links, where the
                            // full shape range is used.
                            if (shape.IsPlaceholder() && shapeRange.Count > 1 && !useShapeForMultipleXL)
                            {
                                //If the place holder is part of multiple selection, retrieve the default shape.
                                _selection.Unselect();
                                shape.Select();
                            }
                            iLinkDestination = LinkInfoHelper.GetLinkDestination(li, shape, destType, isMultipleSelection);
                        }
                    }
                    break;

                case EnumsWrapper.PPTSelectionType.ppSelectionSlides:
                    using (SlideRangeWrapper slideRange = _selection.SlideRange)
                    {
                        using (SlideWrapper slide = slideRange.First())
                        {
                            iLinkDestination = LinkInfoHelper.GetLinkDestination(li, slide, destType, isMultipleSelection);
                        }
                    }
                    break;
                case EnumsWrapper.PPTSelectionType.ppSelectionNone:
                    
                    iLinkDestination = GetPasteDestinationForNoSelection(presentation, li, destType, isMultipleSelection);
                    
                    if (iLinkDestination == null)
                    {
                        destHasNoSlide = true;
                    }
                    break;

                default:
                    iLinkDestination = null;
                    break;
            }
            return iLinkDestination;
        }

        private void DeleteFirstShapeInShapeRange()
        {
            using (ShapeRangeWrapper sr = _selection.ShapeRange)
            {
                using (ShapeWrapper shape = sr.First())
                {
                    shape.Delete();
                }
            }
        }

        //set error output messages
        private string AddErrorMessageToList(FENDALIO.Interfaces.DestinationType destType, LinkInfo li, ref bool pastingChartAsChart)
        {
            string output;
            // Pasting a Range source as a PPTChart gets its own message and sets the flag, so no
            // "choose another option" text is added later.
            if (li.SourceType == FENDALIO.Interfaces.SourceType.Range && destType == DestinationType.PPTChart)
            {
                output = string.Format(ResourceStrings.PowerPoint_Paste_CannotPasteChartAsChart);
                pastingChartAsChart = true;
            }
            else
            {
                output = string.Format(ResourceStrings.Office_Paste_CannotPasteAsDestinationType, li.SourceType.ToString(), destType.ToString());
            }

            return output;
        }

        //Clean up the error message list
        private string GenerateErrorMessageOutput(List<string> errorMessages, bool destHasNoSlide, bool pastingChartAsChart)
        {
            StringBuilder messages = new StringBuilder();
            // One error with a slide present gets the hint to choose another paste option, except
            // for a chart-as-chart error. Several errors are listed under a shared heading.
            if (errorMessages.Count == 1 && !destHasNoSlide)
            {
                messages.Append(errorMessages[0]);
                if (!pastingChartAsChart && !destHasNoSlide)
                    messages.Append(ResourceStrings.Office_Paste_SelectAnotherPasteOption);
            }
            else if (errorMessages.Count == 1 & destHasNoSlide)
            {
                messages.Append(errorMessages[0]);
            }
            else
            {
                messages.AppendLine(ResourceStrings.Office_Paste_SomeLinksNotPasted);
                messages.AppendLine();
                foreach (var message in errorMessages)
                {
                    messages.AppendLine(message);
                }
            }

            return messages.ToString();
        }

        

        /// <summary>
        /// Inserts each link in turn and stops at the first link that has no destination, so the
        /// list holds at most one message.
        /// </summary>
        private List<string> CreateLinks(LinkInfo[] linkInfos, PresentationWrapper presentation, DestinationType destType, bool isMultipleSelection, ref bool destHasNoSlide, ref bool pastingChartAsChart, bool isSendToPPT = false)
        {
            List<string> errorMessages = new List<string>();
            float numShift = 0;
            foreach (LinkInfo linkInfo in linkInfos)
            {
                // Type and default link type are worked out again for every link, because
                // inserting a link can change the selection.
                EnumsWrapper.PPTSelectionType type = GetIntendedType(_selection);
                // The type is resolved into a local for each link, so every link starts from the
                // caller's value.
                DestinationType linkDestType = PowerPointSettingsHelper.GetDefaultLinkTypeAsPerSourceObject(linkInfo, destType, _selection);

                ILinkDestination skdDestination = GetLinkDestination(linkDestType, presentation, linkInfo, type, isMultipleSelection, ref destHasNoSlide, isSendToPPT);

                if (skdDestination != null)
                {
                    using (skdDestination)
                    {
                        skdDestination.IsSendToAction = isSendToPPT;
                        // numShift counts the links already inserted (0, 1, 2, ...) and is passed
                        // to Insert for each new one.
                        skdDestination.Insert(numShift);
                        numShift++;
                        //Launch to first shape if single link is selected.
                        if ((linkInfos.Length == 1 && !isSendToPPT))
                        {
                            try
                            {
                                skdDestination.GoToDestination();
                            }
                            catch (COMException ex) //If the picture/shape is in master slide.
                            {
                                // The exact PowerPoint text for a shape whose view is not active,
                                // as on a master slide, is ignored; any other COM error is passed
                                // on.
                                if (ex.Message != "Shape (unknown member) : Invalid request.  To select a shape, its view must be active.")
                                {
                                    throw;
                                }
                            }
                            
                        }
                    }
                }
                else
                {
                    string message = AddErrorMessageToList(linkDestType, linkInfo, ref pastingChartAsChart);
                    errorMessages.Add(message);
                    break;
                }
            }
            return errorMessages;
        }

        /// <summary>
        /// Returns the slide to paste into when nothing is selected, or null if none can be found.
        /// The caller takes ownership of the result; the application wrapper is disposed here.
        /// </summary>
        private SlideWrapper GetActiveSlideWhenThereIsNoSelection()
        {
            SlideWrapper slide = null;
            ApplicationWrapper app = null;
            try
            {
                app = _selection.Application;
                slide = app.ActiveSlideWrapper;
                if (slide == null)
                {
                    //WHEN Slide Sorter view is active or landed directly
                    //TO GET Current selected Slide
                    using (DocumentWindowWrapper window = app.ActiveWindow)
                    {
                        EnumsWrapper.PPTViewType currView = window.ViewType;
                        // Switching to normal view and back makes PowerPoint expose an active
                        // slide, for example from slide sorter, and leaves the user in the view
                        // they had.
                        window.ViewType = EnumsWrapper.PPTViewType.ppViewNormal;
                        window.ViewType = currView;
                    }
                    slide = app.ActiveSlideWrapper;
                    //Even then if the above condition fails - slide is null;
                }
            }
            catch (WrappedObjectNullException) { }

            if (app != null)
            {
                app.Dispose();
            }

            return slide;
        }


        private ILinkDestination GetPasteDestinationForNoSelection(PresentationWrapper presentation, LinkInfo li, FENDALIO.Interfaces.DestinationType destType, bool isMultipleSelection)
        {
            ILinkDestination destination = null;
            using (SlidesWrapper slides = presentation.Slides)
            {
                // An empty presentation gives null, which the caller reports as having no slide.
                if (slides.Count > 0)
                {
                    //Check if there is no selected slide
                    using (SlideWrapper slide = GetActiveSlideWhenThereIsNoSelection())            
                    {
                        destination = LinkInfoHelper.GetLinkDestination(li, slide, destType, isMultipleSelection);
                    }
                }
            }
            return destination;
        }

        /// <summary>
        /// Returns normally when going to the source is allowed. Otherwise it throws for no link or
        /// more than one link, for a multi-shape selection, or for a selection type that is not
        /// supported.
        /// </summary>
        public void CanGoToSource()
        {
            bool isSingleObject = false;

            //Are any of the links in the selection any good?
            if (!ContainsLinkedObjects(_selection, ref isSingleObject) || !isSingleObject)
            {
                throw new LinkObjectNotSelectedException();
            }
            
            if (_selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionShapes)
            {
                using (ShapeRangeWrapper sr = _selection.ShapeRange)
                {
                    if (sr.Count > 1)
                    {
                        using (ShapeWrapper s = sr.FirstOrDefault())
                        {
                            if (s != null)
                            {
                                throw new MultipleLinksInSingleTextboxSelectedException();
                            }
                            return;
                        }
                    }
                   
                }
            }
            else if (_selection.Type != EnumsWrapper.PPTSelectionType.ppSelectionText)
            {
                throw new GeneralGoToSourceFailed();
            }
            
        }

        /// <summary>
        /// Attempts to go to the Selection's source. Must check CanGoToSource first.
        /// </summary>
        /// <param name="usageTrackingToken">the tracking token for the command invocation</param>
        /// <exception cref="AutomationActionException">If the selected object's source cannot be located</exception>
        /// <exception cref="LinkObjectNotSelectedException">Thrown if no link objects are selected</exception>
        public void GoToSource(UsageTrackingToken usageTrackingToken = null)
        {   
            List<ILinkDestination> destinations = null;
            try
            {
                destinations = GetLinkedObjects();
                // For slide or no selection, an unsupported slide destination is opened first.
                // Otherwise nothing is opened, and only the tracking token is updated.
                if (_selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionSlides || _selection.Type == EnumsWrapper.PPTSelectionType.ppSelectionNone)
                {
                    //This is to handle when there are multiple slides are selected after pasting
                    foreach (ILinkDestination d in destinations)
                    {
                        if (d.GetType() == typeof(UnsupportedSlideLinkDestination))
                        {
                            d.GoToSource(usageTrackingToken);
                            return;
                        }
                    }

                    // not the most elegant approach to setting the number of operations, but this is better than passing usage tracking token to every GoToSource
                    if (usageTrackingToken != null && !usageTrackingToken.HasBeenTracked)
                    {
                        int numberOfOperations = destinations.Count;
                        // The status counts as a success only if the count the token expects
                        // equals the number found; the count is then replaced by that number.
                        usageTrackingToken.StatusValue = (usageTrackingToken.NumberOfOperations == numberOfOperations) ? SessionEventStatus.Success : SessionEventStatus.Failure;
                        usageTrackingToken.NumberOfOperations = numberOfOperations;
                    }

                    return;
                }
                //With new changes which allows user to select multiple sources at a time
                //We only want to go to the first one in the list
                if (destinations.Count > 0)
                {
                    // Only the first linked object is opened, even if more are selected.
                    destinations[0].GoToSource(usageTrackingToken);

                    // not the most elegant approach to setting the number of operations, but this is better than passing usage tracking token to every GoToSource
                    if (usageTrackingToken != null && !usageTrackingToken.HasBeenTracked)
                    {
                        const int numberOfOperations = 1;
                        usageTrackingToken.StatusValue = (usageTrackingToken.NumberOfOperations == numberOfOperations) ? SessionEventStatus.Success : SessionEventStatus.Failure;
                        usageTrackingToken.NumberOfOperations = numberOfOperations;
                    }
                }
                else
                {
                    throw new AutomationActionException(ResourceStrings.General_GoToSource_NoLinks);
                }
                
            }
            finally
            {
                // All destinations are disposed even when opening a source throws.
                DisposableListManager.DisposeAndClear(destinations);
            }
        }
        
        /// <summary>
        /// Checks to see if there are any linked objects in the selection.
        /// Also checks if the link source is available. isSingleObject vaule is good only to check the status of whether  MS Application is ready to launched at linksource location.
        /// </summary>
        /// <param name="selection"></param>
        /// <returns></returns>
        public static bool ContainsLinkedObjects(SelectionWrapper selection, ref bool isSingleObject)
        {
            bool containsLinkedObjects = false;
            EnumsWrapper.PPTSelectionType type = GetIntendedType(selection);
            switch (type)
            {
                case EnumsWrapper.PPTSelectionType.ppSelectionText:
                    using (ShapeRangeWrapper sr = selection.ShapeRange)
                    {
                        // SmartArt is checked as shapes, because its text selection cannot be
                        // matched against the text links.
                        if (sr.Type == OfficeWrapperEnums.ShapeType.msoSmartArt)
                        {
                            containsLinkedObjects = ShapeRangeLinkManager.CanGoToSource(sr, ref isSingleObject);
                        }
                        else
                        {
                            using (TextRangeWrapper range = selection.TextRange)
                            {
                                containsLinkedObjects = ContainsLinkedObjects(selection, range, ref isSingleObject);
                            }
                            break;
                        }
                    }
                    break;
                case EnumsWrapper.PPTSelectionType.ppSelectionShapes:
                    using (ShapeRangeWrapper sr = selection.ShapeRange)
                    {
                        containsLinkedObjects = ShapeRangeLinkManager.CanGoToSource(sr, ref isSingleObject);
                    }
                    break;
                case EnumsWrapper.PPTSelectionType.ppSelectionSlides:
                case EnumsWrapper.PPTSelectionType.ppSelectionNone:
                    try
                    {
                        // called to ensure PowerPoint tries to access the SlideRange object is healthy, and if it isn't, we return false
                        // COMException is thrown as "Selection (unknown member) : Selection has no slides."
                        using (SlideRangeWrapper sr = selection.SlideRange)
                        {
                            // More than one slide can be selected with the ISlide being removed during copy method and then being return during passed.
                            if (sr.Count > 1)
                            {
                                isSingleObject = false;
                            }

                            foreach (SlideWrapper s in sr)
                            {
                                using (SlideWrapper slide = s)
                                {
                                    // Each slide overwrites the result, so the loop stops at the
                                    // first slide that has links to keep a true value.
                                    containsLinkedObjects = FENDALIO.PowerPoint.Linking.SlideLinkManager.CanGoToSource(slide, ref isSingleObject);
                                    // if we break on item found, but slide has 20 items with only 10 to be checked
                                    // we stop when we find we are done overall, or we cannot continue because we found a bad link
                                    if (containsLinkedObjects)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    catch (COMException e)
                    {
                        if (IsExceptionBecauseOfNoSlideRange(e))
                            return false;
                        else
                        {
                            throw;
                        }
                    }
                    break;
            }
            return containsLinkedObjects;
        }

        /// <summary>
        /// Checks whether the selected text range of the first selected shape contains linked objects.
        /// </summary>
        /// <param name="selection"></param>
        /// <param name="range"></param>
        /// <param name="isSingleObject">return that the status of a single link is met for launching the link source</param>
        /// <returns>true when the selected text contains at least one link</returns>
        public static bool ContainsLinkedObjects(SelectionWrapper selection, TextRangeWrapper range, ref bool isSingleObject)
        {
            // Only the first shape of the selection is looked at.
            if (selection.HasShapeRange())
            {
                using (ShapeRangeWrapper shaperange = selection.ShapeRange)
                {
                    using (ShapeWrapper shape = shaperange.First())
                    {
                        if (shape.ContainsTag(LinkInfo.TagName))
                        {
                            if (shape.ContainsTag("CIQLINKSET"))
                            {
                                // Converts the 1-based text start to 0-based positions. Selecting
                                // 3 characters from Start 5 gives start 4 and end 7.
                                int start = range.Start - 1; // Subtracting 1 because of the space feeling issue
                                int end = (range.Start - 1) + range.Length;
                                int numLinks = 0;
                                LinkInfoSet infoSet = new LinkInfoSet(shape);
                                foreach (LinkInfo info in infoSet)
                                {
                                    int infoStart = info.Position;
                                    int infoEnd = info.Position + info.LinkedText.Length - 1;
                                    // Counts links that overlap the selection. A link at 6 with
                                    // text "abc" spans 6 to 8 and overlaps start 4 and end 7
                                    // because 7 > 6 and 8 >= 4.
                                    if (end > infoStart && infoEnd >= start)
                                    {
                                        ++numLinks;
                                    }
                                }
                                if (numLinks == 0)
                                {
                                    return false;
                                }
                                else if (numLinks == 1) // launching link is only enabled outside insert link popup and when only single link is present in selection 
                                {
                                    isSingleObject = true;
                                    return true;
                                }
                                else
                                {
                                    isSingleObject = false;
                                    return true;
                                }
                            }
                            else
                            {
                                return ShapeRangeLinkManager.CanGoToSource(shaperange, ref isSingleObject);
                            }
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Determines if the exception is because there is no slide range.
        /// </summary>
        /// <param name="e">a power point COM exception</param>
        /// <returns>true when there is no slide range, false otherwise</returns>
        private static bool IsExceptionBecauseOfNoSlideRange(COMException e)
        {
            // The COM error code and the message prefix must both match, so that other selection
            // errors are still thrown.
            if (e.ErrorCode == -2147188160 &&
                e.Message != null && e.Message.StartsWith("Selection (unknown member)"))
            {
                return true;
            }
            return false;
        }

        public void Dispose()
        {
            if (_selection != null)
            {
                _selection.Dispose();
                _selection = null;
            }
        }
    }
}
