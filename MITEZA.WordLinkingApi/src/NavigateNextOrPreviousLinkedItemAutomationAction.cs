/*
 * Moves the Word selection to the next or previous linked object in the active document, wrapping
 * around at either end. PreAutomationTasks cancels the action when the document has no linked
 * objects. Otherwise it collects and sorts the linked destinations of the whole document and of
 * the current selection, and builds the sorted list of pages that hold them. AutomationTask then
 * works out a current index, either from the selected links or from the caret position, and steps
 * one place forward or back. The sort order of page, top, left and z-order defines what "next"
 * means. CleanUp restores screen updating and disposes the collected destinations, the link
 * manager and the document wrapper.
 */
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using FENDALIO.Logging;
using FENDALIO.Notification.ProgressDialogue;
using static FENDALIO.WordWrappers.WordEnums;
using FENDALIO.WordLinking;
using FENDALIO.WordLinking.LinkDestinations;
using FENDALIO.WordWrappers;
using System.Collections.Generic;
using System.Linq;
using System;
using MITEZA.WordAutomation;

namespace MITEZA.WordLinkingApi
{
    public class NavigateNextOrPreviousLinkedItemAutomationAction : WordAutomationAction
    {
        private ApplicationWrapper _application;
        private WordAutomationContext _applicationContext;
        private NavigateActivity _navigateActivity;
        private DocumentWrapper _docWrapper;
        /// <summary>
        /// Position in _docLinkedObjects treated as current. It may be one before the first or one
        /// past the last entry so that a single step lands on the wanted object, and it is -1 when
        /// FindIndex finds no match.
        /// </summary>
        private int _currentIndex;
        private int _linkedObjectsCount;
        private List<WordBaseLinkDestination> _docLinkedObjects;
        private List<WordBaseLinkDestination> _selectedLinkedObjects;
        /// <summary>
        /// Distinct page numbers that hold linked objects, in ascending order, used for the range
        /// check and to find the nearest page with links.
        /// </summary>
        private List<int> _pagesWithLinkedObjects;
        WordDocumentLinkManager _wordLinkManager;
        public NavigateNextOrPreviousLinkedItemAutomationAction(WordAutomationContext applicationContext,
            NavigateActivity navigateActivity, string activityID, string category)
            : base(applicationContext, activityID, category, true, false)
        {
            _application = applicationContext.WordApplication;
            // The document captured here is the one whose objects are navigated, and CleanUp
            // disposes it.
            _docWrapper = _application.ActiveDocument; 
            _applicationContext = applicationContext;
            _navigateActivity = navigateActivity;
        }

        /// <summary>
        /// Builds a short-lived link manager over the active document only to ask whether it holds
        /// linked objects. The finally block disposes it and nulls the field, so no manager
        /// outlives the check.
        /// </summary>
        protected override bool CanExecute()
        {
            var containsLinkedObjects = false;
           
            try
            {
                using (var activeDocument = _application.ActiveDocument)
                {
                    _wordLinkManager = new WordDocumentLinkManager(_applicationContext, activeDocument);
                    containsLinkedObjects = _wordLinkManager.ContainsLinkedObjects();
                }
            }
            finally
            {
                if(_wordLinkManager != null)
                    _wordLinkManager.Dispose();
                _wordLinkManager = null;
            }

            return containsLinkedObjects;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Cancelling here keeps the collection and navigation steps from running on a document
            // without linked objects.
            if (!CanExecute())
            {
                throw new AutomationActionCanceledException();
            }
            try
            {
                ProgressDialogueManager.Instance.SetStatus(ResourceStrings.AquiringLinksStatus, "", "");
                ProgressDialogueManager.Instance.Start();

                // turn screen updating off
                _context.WordApplication.ScreenUpdating = false;

                //Get all ole, image, drawing linked doc objects and text
                _docLinkedObjects = GetAllLinkDestinations();
                //Get all ole, image, drawing linked selection object and text
                _selectedLinkedObjects = GetAllSelectionLinkDestinations();
            }
            finally
            {
                // Stopping in finally closes the progress dialogue even when collecting the links
                // throws.
                ProgressDialogueManager.Instance.Stop();
            }

            // For example, objects on pages 3, 3 and 7 give [3, 7].
            _pagesWithLinkedObjects = _docLinkedObjects.Select(d => d.PageNumber).Distinct().OrderBy(p => p).ToList();
            _linkedObjectsCount = _docLinkedObjects.Count;
        }

        protected override void AutomationTask()
        {
            IdentifyCurrentIndex();

            if (_navigateActivity == NavigateActivity.NavigateToNextLink)
            {
                NavigateToNextLink();
            }
            else
            {
                NavigateToPreviousLink();
            }
        }

        protected override void HandleExceptions(Exception e)
        {
            base.HandleExceptions(e);
            // Running CleanUp after a failure still restores screen updating and releases the
            // collected wrappers.
            CleanUp();
        }

        public override void CleanUp()
        {
            _context.WordApplication.ScreenUpdating = true;

            base.CleanUp();

            if (_docLinkedObjects != null)
            {
                DisposableListManager.DisposeAndClear(_docLinkedObjects);
            }

            if (_selectedLinkedObjects != null)
            {
                DisposableListManager.DisposeAndClear(_selectedLinkedObjects);
            }

            if (_wordLinkManager != null) 
                _wordLinkManager.Dispose();

            if (_docWrapper != null)
                _docWrapper.Dispose();
        }

        /// <summary>
        /// Returns the index of the first object after the caret in sorted order; Left is not used.
        /// If the caret's page has objects, the scan starts at that page's first object and returns
        /// the first one lower on the page or the first on a later page. If no object follows, it
        /// falls back to 0, which wraps to the start. For pages [3, 7] with the caret on page 5, it
        /// returns the first index on page 7.
        /// </summary>
        private int GetNextLinkedObject(float Top, float Left, int PageNumber)
        {

            if(_docLinkedObjects.Where(p => p.PageNumber == PageNumber).ToList().Count > 0)
            {
                for (int index = _docLinkedObjects.FindIndex(p => p.PageNumber == PageNumber);
                    index <= _linkedObjectsCount - 1; ++index)
                {
                    // The list is sorted by page, so reaching an object on another page means it
                    // is on a later page and is the next one.
                    if (_docLinkedObjects[index].PageNumber == PageNumber)
                    {
                        if (_docLinkedObjects[index].Top > Top)
                            return index;
                    }
                    else
                        return index;
                }
            }
            else
            {
                // A page before the first linked page makes index 0 the next object. A page after
                // the last one wraps around to index 0.
                if (IsCurrentPageOutSideOfLinkedObjectsPageRange(PageNumber))
                    return 0;
                else
                {
                    int nextPageLinkedObject =
                        _pagesWithLinkedObjects.FirstOrDefault(p => p > PageNumber);
                    return _docLinkedObjects.FindIndex(p => p.PageNumber == nextPageLinkedObject);
                }
            }
           
            return 0;
        }

        /// <summary>
        /// First and Last are the smallest and largest pages because the list is ascending. First
        /// throws on an empty list.
        /// </summary>
        private bool IsCurrentPageOutSideOfLinkedObjectsPageRange(int pageNumber)
        {
            var isOutside = true;

            if (pageNumber >= _pagesWithLinkedObjects.First() && pageNumber <= _pagesWithLinkedObjects.Last())
            {
                isOutside = false;
            }

            return isOutside;
        }

        /// <summary>
        /// Mirrors GetNextLinkedObject. It scans backward from the last object on the caret's page
        /// for one higher on the page or on an earlier page, and falls back to the last index,
        /// which wraps to the end.
        /// </summary>
        private int GetPreviousLinkedObject(float Top, float Left, int PageNumber)
        {
            if (_docLinkedObjects.Where(p => p.PageNumber == PageNumber).ToList().Count > 0)
            {
                for (int index = _docLinkedObjects.FindLastIndex(p => p.PageNumber == PageNumber);
                    index >= 0; --index)
                {
                    if (_docLinkedObjects[index].PageNumber == PageNumber)
                    {
                        if (_docLinkedObjects[index].Top < Top)
                            return index;
                    }
                    else
                        return index;
                }
            }
            else
            {
                // A page after the last linked page makes the last object the previous one. A page
                // before the first one wraps around to the last index.
                if (IsCurrentPageOutSideOfLinkedObjectsPageRange(PageNumber))
                    return _linkedObjectsCount - 1;
                else
                {
                    // Picks the largest page with links below the caret's page.
                    int previousPageLinkedObject =
                        (from p in _pagesWithLinkedObjects.OrderByDescending(p => p)
                         where p < PageNumber
                         select p).FirstOrDefault();

                    return _docLinkedObjects.FindLastIndex(p => p.PageNumber == previousPageLinkedObject);
                }
            }

            return _linkedObjectsCount - 1;
        }

        /// <summary>
        /// Sets _currentIndex so that one step in the chosen direction lands on the right object.
        /// With linked objects selected, the last one (for next) or the first one (for previous) is
        /// matched by Id, so the step moves past the whole selection.
        /// </summary>
        private void IdentifyCurrentIndex()
        {
            float Top;
            float Left;
            int PageNumber;

            if (_navigateActivity == NavigateActivity.NavigateToNextLink)
            {
                if (_selectedLinkedObjects.Count > 0)
                {
                    var navigationLinkedObject = _selectedLinkedObjects.Last();
                    _currentIndex = _docLinkedObjects.FindIndex(p => p.Id == navigationLinkedObject.Id); ;
                }
                else
                {
                    GetSelectionCoordinates(out Top, out Left, out PageNumber);
                    var index = GetNextLinkedObject(Top, Left, PageNumber);
                    // Subtracting one lets NavigateToNextLink's +1 land on that object. For
                    // example, next object 4 gives current 3, then 4; a result of 0 gives -1, then
                    // 0.
                    _currentIndex = index - 1;
                }
            }
            else
            {
                if (_selectedLinkedObjects.Count > 0)
                {
                    var navigationLinkedObject = _selectedLinkedObjects.First();
                    _currentIndex = _docLinkedObjects.FindIndex(p => p.Id == navigationLinkedObject.Id);
                }
                else
                {
                    GetSelectionCoordinates(out Top, out Left, out PageNumber);
                    var index = GetPreviousLinkedObject(Top, Left, PageNumber);
                    // For example, if the previous object is at index 9, current becomes 10 and
                    // the step back returns to 9.
                    _currentIndex = index + 1;
                }
            }
        }

        private void NavigateToNextLink()
        {
            // With 5 objects and current 4, index 5 wraps to 0.
            var index = _currentIndex + 1;
            if (index >= _linkedObjectsCount)
            {
                index = 0;
            }
            _docLinkedObjects.ElementAt(index).GoToDestination();
        }

        private void NavigateToPreviousLink()
        {
            var index = _currentIndex - 1;
            if(index < 0)
            {
                // A current index of 0 or -1 wraps to the last object.
                index = _linkedObjectsCount - 1;
            }
            
            _docLinkedObjects.ElementAt(index).GoToDestination();
        }

        private List<WordBaseLinkDestination> GetAllLinkDestinations()
        {
            var list = new List<WordBaseLinkDestination>();
            foreach (var linkDestination in WordUtils.GetLinkedObjects(_application, _docWrapper))
            {
                // Coordinates must be read before sorting because the sort keys are page, Top and
                // Left.
                linkDestination.ReadShapeCoordinates();
                list.Add(linkDestination as WordBaseLinkDestination);
            }
            list = ArrangeLinkedObjectsOrder(list);
            return list;
        }

        /// <summary>
        /// Collects the linked objects inside the current selection, covering its floating shapes,
        /// inline shapes and text range, sorted like the document list. Every COM wrapper opened
        /// here is disposed by its using block.
        /// </summary>
        public List<WordBaseLinkDestination> GetAllSelectionLinkDestinations()
        {
            var list = new List<WordBaseLinkDestination>();

            using (var window = _application.ActiveWindow)
            using (var selection = window.Selection)
            using (var range = selection.Range)
            using (var floatingShapeRange = range.ShapeRange)
            using (var document = range.Document)
            using (var inlineShapes = range.InlineShapes)
            {
                foreach (var linkDestination in WordUtils.GetLinkedObjects(_application, document, floatingShapeRange,
                    inlineShapes, range, false, selection))
                {
                    // When a shape is selected, text link destinations are skipped, so only shape
                    // links count as selected.
                    if (selection.Type == WordSelectionType.wdSelectionShape &&
                        linkDestination is WordTextLinkDestination)
                    {
                        continue;
                    }
                    linkDestination.ReadShapeCoordinates();
                    list.Add(linkDestination as WordBaseLinkDestination);
                }
            }
            
            list = ArrangeLinkedObjectsOrder(list);
            return list;
        }

        /// <summary>
        /// Reports the caret's page and its position on the page, with Left and Top measured from
        /// the left and top margins rather than the page edge.
        /// </summary>
        private void GetSelectionCoordinates(out float Top, out float Left, out int PageNumber)
        {
            using (var selection = _application.Selection)
            using (var document = _application.ActiveDocument)
            using (var pageSetup = document.PageSetup)
            using (var range = selection.Range)
            {
                PageNumber = range.PageNumber;
                var horizontalPosition = (float)range.GetInformation(WordInformation.wdHorizontalPositionRelativeToPage);
                var verticalPosition = (float)range.GetInformation(WordInformation.wdVerticalPositionRelativeToPage);
                Left = horizontalPosition - pageSetup.LeftMargin;
                Top = verticalPosition - pageSetup.TopMargin;
            }
        }

        /// <summary>
        /// Objects on the same page and at the same Top are ordered by smaller Left first, then by
        /// ZOrder.
        /// </summary>
        private List<WordBaseLinkDestination> ArrangeLinkedObjectsOrder(List<WordBaseLinkDestination> navigationLinkedObjects)
        {
            //Sorting all the linked object based on page no first, then position(Top then Left) and finally on ZOrder
            navigationLinkedObjects = navigationLinkedObjects.OrderBy(p => p.PageNumber).ThenBy(p => p.Top).ThenBy(p => p.Left).ThenBy(p => p.ZOrder).ToList();
            return navigationLinkedObjects;
        }
    }
}
