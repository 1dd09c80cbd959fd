/*
 * Moves the PowerPoint view to the next or previous linked item, depending on the NavigateActivity
 * given to the constructor. PreAutomationTasks cancels the action when the presentation holds no
 * linked objects. Otherwise it captures the current selection and builds listShapesInfo, a flat
 * list that gives every captured entry a running ShapeId: slide by slide, and within a slide top
 * to bottom, then left to right, then by z-order. AutomationTask maps the selected shapes onto
 * those ids and picks the nearest linked entry after the highest or before the lowest one,
 * wrapping round the presentation when nothing lies beyond. A link-tagged target is reached
 * through its first link destination, while any other target is selected on its slide.
 */
using FENDALIO.Automation;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Linking;
using MITEZA.Linking.Helper;
using MITEZA.PowerPointAutomation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.PowerPointLinkingApi
{
    public class NavigateNextOrPreviousLinkedItemAutomationAction : PowerPointAutomationAction
    {
        #region Private members

        /// <summary>
        /// Backward searches below the lowest selected ShapeId; any other value searches above the
        /// highest one.
        /// </summary>
        private NavigateActivity _navigateActivity;
        /// <summary>
        /// Captured in PreAutomationTasks, unselected before jumping to an untagged target, and
        /// disposed in CleanUp.
        /// </summary>
        private SelectionWrapper _selection;
        private PresentationWrapper _presentation;
        private PresentationLinkManager _presentationLinkManager;

        #endregion
        #region private variables       

        /// <summary>
        /// Entries in ascending ShapeId order, starting at 1 and rising by one per entry; the
        /// search methods rely on list order matching ShapeId order.
        /// </summary>
        List<ShapeModel> listShapesInfo = new List<ShapeModel>();
        #endregion

        #region Public Constructor
        public NavigateNextOrPreviousLinkedItemAutomationAction(ApplicationWrapper application, NavigateActivity navigateActivity, String activityID, String category)
            : base(application, activityID, category, true, true, true)
        {
            _navigateActivity = navigateActivity;
            _presentation = application.ActivePresentation;
        }
        #endregion

        #region private ppt automation members

        /// <summary>
        /// Created on first access; CanExecute disposes it and resets the field, so every check
        /// builds a fresh manager for the active presentation.
        /// </summary>
        private PresentationLinkManager PresentationLinkManager
        {
            get
            {
                if (_presentationLinkManager == null)
                {
                    _presentationLinkManager = new PresentationLinkManager(Application.ActivePresentation);
                }

                return _presentationLinkManager;
            }
        }

        protected override bool CanExecute()
        {
            try
            {
                // The finally block disposes the manager whether ContainsLinkedObjects returns or
                // throws.
                return PresentationLinkManager.ContainsLinkedObjects();
            }
            finally
            {
                if (_presentationLinkManager != null)
                {
                    _presentationLinkManager.Dispose();
                }

                _presentationLinkManager = null;
            }
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            // Both checks run before the selection is captured and the slides are walked, so a
            // cancelled action captures nothing.
            CheckSlideSorterView(Application);
            if (!CanExecute())
            {
                throw new AutomationActionCanceledException();
            }

            _selection = GetCurrentSelection(Application);
            // Must run before AutomationTask, because the navigation methods search only
            // listShapesInfo.
            CaptureShapesOfSlides();
        }

        protected override void AutomationTask()
        {
            StartNewUndoEntry();

            NavigateToNextOrPreviousLinkedItem();
        }

        public override void CleanUp()
        {
            if (_selection != null)
            {
                _selection.Dispose();
            }
            if (_presentation != null)
            {
                _presentation.Dispose();
            }

            CleanUpShapeModelObjects(listShapesInfo);
            base.CleanUp();
        }

        private void CleanUpShapeModelObjects(List<ShapeModel> lstShapeModels)
        {
            if (lstShapeModels != null)
            {
                lstShapeModels.ForEach(p => p.CleanUp());
            }
        }

        #endregion

        #region Automation methods

        /// <summary>
        /// NavigateToNextOrPreviousLinkedItem
        /// </summary>
        private void NavigateToNextOrPreviousLinkedItem()
        {
            // The slide index is -1 when no slide could be read. The list holds the ShapeIds of
            // selected shapes, or just -1 when none matched, so Min and Max both return -1 and the
            // search methods treat that as no selection.
            int slideIndex = 1;
            List<int> shapeIndexList = new List<int>();
            slideIndex = GetCurrentSlideIndex();
            shapeIndexList = GetSelectedShapesIndex(slideIndex);

            ShapeModel navigationShape = null;
            if (_navigateActivity == NavigateActivity.Backward)
            {
                // With ids 4 and 7 selected, Backward searches below 4 and forward searches above
                // 7.
                var minShapeId = shapeIndexList.Min();
                navigationShape = GetPreviousValidShape(slideIndex, minShapeId);
            }
            else
            {
                var maxShapeId = shapeIndexList.Max();
                navigationShape = GetNextValidShape(slideIndex, maxShapeId);
            }

            // Untagged targets are groups marked linked because a member is linked; they are
            // selected directly after moving to their slide.
            if (!navigationShape.Shape.ContainsTag(LinkInfo.TagName))
            {
                using (var window = Application.ActiveWindow)
                {
                    using (var view = window.View)
                    {
                        _selection.Unselect();
                        view.GotoSlide(navigationShape.SlideIndex);
                        navigationShape.Shape.Select();
                    }
                }
            }
            else
            {
                // Tagged targets are reached through the link: the tag value is parsed into a
                // LinkInfo, and only the first destination returned is visited and then disposed.
                var linkInfo = new LinkInfo(navigationShape.Shape.GetTag(LinkInfo.TagName));
                var destinations = LinkInfoHelper.GetLinkDestinations(navigationShape.Shape, linkInfo);
                destinations[0].GoToDestination();
                destinations[0].Dispose();
            }
        }

        /// <summary>
        /// Example: entries 1–3 are on slide 1 with 2 linked, placeholder 4 stands for an empty
        /// slide 2, and entries 5–6 are on slide 3 with 6 linked. Moving forward from selected id 2
        /// returns 6; from 6 nothing lies above, so it wraps to 2.
        /// </summary>
        private ShapeModel GetNextValidShape(int slideIndex, int shapeIndex)
        {
            ShapeModel nextShape = null;
            if (slideIndex > 0 && shapeIndex > 0)
            {
                // Takes the nearest linked entry after the selection, which may lie on a later
                // slide.
                nextShape = listShapesInfo.FirstOrDefault(sh => sh.ShapeId > shapeIndex && sh.IsLinkedObject);
            }
            else if (slideIndex > 0 && shapeIndex < 0)
            {
                // With no shape selected, the search starts at the first entry of the current
                // slide, or of a later slide when the current one has no entry.
                int firstShapeOfSlide = listShapesInfo.Where(sh => sh.SlideIndex >= slideIndex).Select(sh => sh.ShapeId).DefaultIfEmpty(int.MaxValue).First();
                // When DefaultIfEmpty supplies int.MaxValue, no entry matches, so nextShape stays
                // null and the wrap below applies.
                nextShape = listShapesInfo.FirstOrDefault(sh => sh.ShapeId >= firstShapeOfSlide && sh.IsLinkedObject);
            }
            // Wraps round, and is also used when the slide index is unknown: the first linked
            // entry of the whole list is returned. First throws when listShapesInfo is empty.
            if (nextShape == null || slideIndex < 0)
            {
                int firstShapeOfSlide = listShapesInfo.First().ShapeId;
                nextShape = listShapesInfo.FirstOrDefault(sh => sh.ShapeId >= firstShapeOfSlide && sh.IsLinkedObject);
            }
            return nextShape;
        }

        /// <summary>
        /// Mirrors GetNextValidShape, searching by descending ShapeId; with the same example, from
        /// id 6 it returns 2, and from 2 it wraps to 6.
        /// </summary>
        private ShapeModel GetPreviousValidShape(int slideIndex, int shapeIndex)
        {
            ShapeModel nextShape = null;
            // With no selection, the limit becomes the first entry of the current or a later
            // slide, so only linked entries on earlier slides are candidates. If no such entry
            // exists, the limit is int.MaxValue and every linked entry qualifies.
            if (slideIndex > 0 && shapeIndex < 0)
            {
                int lastShapeOfLastslide = listShapesInfo.Where(sh => sh.SlideIndex >= slideIndex).Select(sh => sh.ShapeId).DefaultIfEmpty(int.MaxValue).First();
                shapeIndex = lastShapeOfLastslide;
            }
            nextShape = listShapesInfo.OrderByDescending(p => p.ShapeId).FirstOrDefault(p => p.ShapeId < shapeIndex && p.IsLinkedObject);
            // Wraps round to the highest linked entry at or below the last entry's id, which is
            // the last linked entry in the presentation; Last throws on an empty list.
            if (nextShape == null || slideIndex < 0)
            {
                int lastShapeOfLastslide = listShapesInfo.Last().ShapeId;
                nextShape = listShapesInfo.OrderByDescending(p => p.ShapeId).FirstOrDefault(p => p.ShapeId <= lastShapeOfLastslide && p.IsLinkedObject);
            }
            return nextShape;
        }

        /// <summary>
        /// Returns -1 instead of throwing when there is no slide in the view or when any call on
        /// the window, view or slide fails.
        /// </summary>
        private int GetCurrentSlideIndex()
        {
            int currentSlideIndex = -1;
            try
            {
                using (DocumentWindowWrapper window = Application.ActiveWindow)
                using (ViewWrapper view = window.View)
                using (SlideWrapper currentSlide = view.Slide)
                {
                    if (currentSlide != null)
                    {
                        currentSlideIndex = currentSlide.SlideIndex;
                    }
                }
            }
            catch (Exception)
            {
                currentSlideIndex = -1;
            }
            return currentSlideIndex;
        }

        /// <summary>
        /// Matches each selected shape to an entry by slide index and shape Id. -1 is returned
        /// alone when there is no shape range or no selected shape was captured for this slide.
        /// </summary>
        private List<int> GetSelectedShapesIndex(int slideIndex)
        {
            int slideId = slideIndex;
            List<int> shapeIndexList = new List<int>();
            if (_selection.HasShapeRange())
            {
                using (ShapeRangeWrapper selectedShapes = _selection.ShapeRange)
                {
                    foreach (ShapeWrapper item in selectedShapes)
                    {
                        using (item)
                        {
                            ShapeModel shapeInfo = listShapesInfo.FirstOrDefault(s => s.SlideIndex == slideId && s.Shape != null && s.Shape.Id == item.Id);
                            if (shapeInfo != null)
                            {
                                shapeIndexList.Add(shapeInfo.ShapeId);
                            }
                        }
                    }
                }
                if (shapeIndexList.Count == 0)
                {
                    shapeIndexList.Add(-1);
                }
            }
            else
            {
                shapeIndexList.Add(-1);
            }
            return shapeIndexList;
        }

        /// <summary>
        /// Slides are visited in collection order and shapeId runs across the whole presentation,
        /// so a slide with three shapes followed by an empty slide yields ids 1, 2, 3 and
        /// placeholder 4.
        /// </summary>
        private void CaptureShapesOfSlides()
        {
            List<ShapeModel> listShapes = null;
            try
            {

                using (var slides = _presentation.Slides)
                {
                    if (slides.Count > 0)
                    {
                        int shapeId = 0;
                        foreach (var slide in slides)
                        {
                            using (slide)
                            {
                                using (ShapesWrapper shapes = slide.Shapes)
                                {
                                    if (shapes.Count > 0)
                                    {
                                        using (ShapeRangeWrapper shapeRange = shapes.Range(Type.Missing))
                                        {
                                            listShapes = GetShapesInfo(shapeRange, slide.SlideIndex);
                                            if (listShapes != null && listShapes.Count > 0)
                                            {
                                                // Sets the order within a slide: top edge first,
                                                // then left edge, then z-order for shapes at the
                                                // same position.
                                                listShapes = listShapes.OrderBy(s => s.Shape.Top).ThenBy(s => s.Shape.Left).ThenBy(s => s.Shape.ZOrderPosition).ToList();
                                                foreach (ShapeModel item in listShapes)
                                                {
                                                    shapeId += 1;
                                                    item.ShapeId = shapeId;
                                                    // The stored entry gets its own cloned shape because
                                                    // the temporary models are cleaned up just below.
                                                    listShapesInfo.Add(new ShapeModel { SlideIndex = item.SlideIndex, Shape = item.Shape.Clone(), ShapeId = shapeId, IsLinkedObject = item.IsLinkedObject });
                                                }
                                            }

                                            CleanUpShapeModelObjects(listShapes);
                                            // Skips the placeholder, so a slide whose shapes were
                                            // all dropped by GetShapesInfo gets no entry at all.
                                            continue;
                                        }
                                    }
                                    shapeId += 1;
                                    // Only slides without shapes reach this line; the null Shape
                                    // and false IsLinkedObject mean the placeholder is never a
                                    // navigation target.
                                    listShapesInfo.Add(new ShapeModel { SlideIndex = slide.SlideIndex, Shape = null, ShapeId = shapeId, IsLinkedObject = false });
                                    continue;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Releases the models of the last slide processed, also when an exception stops
                // the walk.
                CleanUpShapeModelObjects(listShapes);
            }
        }

        /// <summary>
        /// Builds models without ShapeIds. A group yields one entry, marked linked when any member,
        /// searched recursively, is linked; the members get no entries of their own.
        /// </summary>
        private List<ShapeModel> GetShapesInfo(ShapeRangeWrapper shapeRange, int slideId)
        {
            var list = new List<ShapeModel>();
            using (var range = shapeRange)
            {
                if (shapeRange.Count > 0)
                {
                    for (int i = 0; i < range.Count; i++)
                    {
                        using (var item = range[i])
                        {
                            if (item.Type == ShapeType.msoGroup)
                            {
                                using (var groupItems = item.GroupItems)
                                {
                                    using (var groupItemsRange = groupItems.Range)
                                    {
                                        var groupShapes = GetShapesInfo(groupItemsRange, slideId);
                                        bool isLinkedGroup = groupShapes.Any(s => s.IsLinkedObject);
                                        list.Add(new ShapeModel { SlideIndex = slideId, Shape = range[i], IsLinkedObject = isLinkedGroup });
                                        CleanUpShapeModelObjects(groupShapes);
                                        continue;
                                    }
                                }
                            }
                            // A link-tagged shape that also carries the "CIQFROMSLIDELINK" tag
                            // falls through as unlinked. A tagged shape that fails
                            // ShapeHasValidContent is dropped entirely.
                            if (item.ContainsTag(LinkInfo.TagName) && !item.ContainsTag("CIQFROMSLIDELINK"))
                            {
                                if (!ShapeRangeLinkManager.ShapeHasValidContent(item))
                                {
                                    continue;
                                }
                                list.Add(new ShapeModel { SlideIndex = slideId, Shape = range[i], IsLinkedObject = true });
                                continue;
                            }

                            // Every remaining shape is kept as an unlinked entry so it still takes
                            // part in ShapeId ordering.
                            list.Add(new ShapeModel { SlideIndex = slideId, Shape = item.Clone(), IsLinkedObject = false });
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The window wrapper is disposed here, but the returned selection is kept in _selection
        /// until CleanUp; without an active window this returns null.
        /// </summary>
        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            using (DocumentWindowWrapper window = application.ActiveWindow)
            {
                if (window != null)
                {
                    return window.Selection;
                }
            }
            return null;
        }
        #endregion
    }
}
