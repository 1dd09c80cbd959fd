using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.PowerPointWrappers;
using FENDALIO.ComWrappers;
using MITEZA.PowerPointAutomation;
using FENDALIO.Exceptions;
using MITEZA.Localization;

namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Class to create the "Next Text Place Holder" / "Previous Text Place Holder" automation
    /// </summary>
    public class NavigateNextOrPreviousTextPlaceHolderAutomationAction : PowerPointAutomationAction
    {
        /// <summary>
        /// Static, so it outlives each action instance and is how the next invocation knows which
        /// shape was reached last; it holds only the integer id because the wrappers are disposed
        /// after every run.
        /// </summary>
        private static int _shapeId = 0;

        private NavigateActivity _activity;
        private SelectionWrapper _selection;

        public NavigateNextOrPreviousTextPlaceHolderAutomationAction(ApplicationWrapper application, NavigateActivity activity, string activityID, string category = "NAVIGATION_VIEW", bool shouldRunAllReadinessTests = true, bool enableExcelInteractionLocking = true)
            : base(application, activityID, category, shouldRunAllReadinessTests, enableExcelInteractionLocking, true)
        {
            this._activity = activity;
        }

        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            using (DocumentWindowWrapper documentWindowWrapper = application.ActiveWindow)
            {
                if (documentWindowWrapper != null)
                    return documentWindowWrapper.Selection;
            }

            return null;
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // The slide sorter check runs before the selection is captured, so the stored
            // selection always comes from a view that got past that check.
            PowerPointAutomationAction.CheckSlideSorterView(this.Application);

            // The selection is captured once here, and the navigation logic and the active-slide
            // lookup both read this snapshot instead of querying the window again.
            this._selection = this.GetCurrentSelection(this.Application);

            // The base pre-tasks run a second time once the selection is stored, so any checks in
            // them see the state after this method's own work.
            base.PreAutomationTasks();
        }

        protected override void AutomationTask()
        {
            // The undo entry is opened before any selection change, so the whole navigation step
            // is recorded as one entry.
            base.StartNewUndoEntry();

            this.NavigateToNextOrPreviousTextPlaceHolder();
        }

        /// <summary>
        /// Invokes the text navigation based on the activity
        /// </summary>
        private void NavigateToNextOrPreviousTextPlaceHolder()
        {
            // Create a list of ShapeWrapper objects
            List<ShapeWrapper> shapesInfoList = new List<ShapeWrapper>();
            // This holds every top-level shape on the slide so they can all be disposed together;
            // the candidate list can also hold group members that are not in this list.
            List<ShapeWrapper> activeSlideShapes = new List<ShapeWrapper>();

            AddItemsToList(shapesInfoList, activeSlideShapes);

            // Initially check if any shape has the textframe or is a table
            if (shapesInfoList.Count > 0)
            {
                // If no shape or slide is selected then select the first placeholder and come out of the function
                if (this._selection.Type == FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType.None ||
                    this._selection.Type == FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType.View)
                {
                    try
                    {
                        // With nothing selected, the top-most shape is the start point, then the
                        // left-most, then the back-most in z-order. Clone keeps the chosen shape
                        // usable after the finally block disposes the list.
                        using (ShapeWrapper shapeWrapper = shapesInfoList.OrderBy(x => x.Top).ThenBy(x => x.Left).ThenBy(x => x.ZOrderPosition).FirstOrDefault().Clone())
                        {
                            // Tables are selected as whole shapes; text shapes also get their text
                            // range selected, which puts the caret inside the text.
                            if (shapeWrapper.Type.Equals(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Table))
                            {
                                shapeWrapper.Select();
                            }
                            else
                            {
                                shapeWrapper.Select();
                                using (TextFrameWrapper textFrameWrapper = shapeWrapper.TextFrame)
                                using (TextRangeWrapper textRangeWrapper = textFrameWrapper.TextRange)
                                    textRangeWrapper.Select();
                            }
                            //store shape id and preserve it during clean-up of shapeswrapper
                            _shapeId = shapeWrapper.Id;
                        }
                        // The return still runs the finally block, so both lists are disposed on
                        // this path too.
                        return;
                    }
                    finally
                    {
                        //Dispose the task-list elements
                        DisposableListManager.DisposeAndClear(shapesInfoList);
                        DisposableListManager.DisposeAndClear(activeSlideShapes);
                    }                    
                }

                try
                {
                    switch (this._activity)
                    {
                        case NavigateActivity.Next:
                            // Next sorts top to bottom; AssignShapeIdToShapeInfo steps one
                            // index forward in this order, which wraps from the last shape back to
                            // the first.
                            shapesInfoList = shapesInfoList.OrderBy(x => x.Top).ThenBy(x => x.Left).ThenBy(x => x.ZOrderPosition).ToList();
                            this.SelectAnObject(shapesInfoList);
                            break;
                        case NavigateActivity.Previous:
                            // Previous uses the reverse top and left order, so the same one-index step
                            // moves the other way. Z-order stays ascending so that shapes at the
                            // same spot are still taken back-most first.
                            shapesInfoList = shapesInfoList.OrderByDescending(x => x.Top).ThenByDescending(x => x.Left).ThenBy(x => x.ZOrderPosition).ToList();
                            this.SelectAnObject(shapesInfoList);
                            break;
                    }
                }
                finally
                {
                    //Dispose the task-list elements
                    DisposableListManager.DisposeAndClear(shapesInfoList);
                    // Disposal covers both lists because candidates taken from groups are separate
                    // wrappers that are absent from activeSlideShapes.
                    DisposableListManager.DisposeAndClear(activeSlideShapes);
                }
            }
            else
            {
                //Dispose the task-list elements
                DisposableListManager.DisposeAndClear(shapesInfoList);
                DisposableListManager.DisposeAndClear(activeSlideShapes);
            }
         }

        /// <summary>
        /// Method to populate List of ShapeWrapper object 
        /// </summary>
        /// <param name="shapes">List of ShapeWrapper to be populated with Table/Placeholder available in the active slide</param>
        /// <param name="activeSlideShapes">List of ShapeWrapper to be populated with all objects from the current active slide</param>
        private void AddItemsToList(List<ShapeWrapper> shapes, List<ShapeWrapper> activeSlideShapes)
        {
            try
            {

                //Get all the Placeholders
                using (SlideWrapper slide = this.GetActiveSlideWhenThereIsNoSelection())
                {
                    using (ShapesWrapper slideShapes = slide.Shapes)
                    {
                        for (int i = 0; i < slideShapes.Count; i++)
                        {
                            // Each wrapper added here is owned by activeSlideShapes from now on,
                            // and the callers dispose them through that list.
                            activeSlideShapes.Add(slideShapes[i]);
                        }
                    }
                    // Iterate to Create a List<Shape>
                    for (int i = 0; i < activeSlideShapes.Count; i++)
                    {
                        // Groups are flattened one level only, so a group inside a group
                        // contributes none of its members.
                        if (activeSlideShapes[i].Type.Equals(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Group))
                        {
                            // If shapeType is group then iterate it to get those shapes which are placeholder
                            using (GroupShapesWrapper groupShape = activeSlideShapes[i].GroupItems)
                            {
                                for (int j = 0; j < groupShape.Count; j++)
                                {
                                    // This wrapper is used only for the test; the shape that gets
                                    // kept is a second indexer call, so the list owns a different
                                    // wrapper from the one disposed here.
                                    using (ShapeWrapper shape = groupShape[j])
                                    {
                                        if (shape.HasTextFrame || shape.HasTable)
                                        {
                                            shapes.Add(groupShape[j]);
                                        }
                                    }
                                }
                            }
                        }
                        // If shape has text then only add that shape
                        else if (activeSlideShapes[i].HasTextFrame || activeSlideShapes[i].HasTable)
                        {
                            // Top-level candidates share their wrapper with activeSlideShapes, so
                            // the two lists reference the same object.
                            shapes.Add(activeSlideShapes[i]);
                        }

                    }
                }
            }
            catch(Exception)
            {
                //Dispose the task-list elements
                DisposableListManager.DisposeAndClear(shapes);
                DisposableListManager.DisposeAndClear(activeSlideShapes);
                // Both lists are emptied before rethrowing, so a half-built list is not left for
                // the caller to dispose.
                throw;
            }
        }

        /// <summary>
        /// Method to get active slide when no shape is selected
        /// </summary>
        /// <returns>Returns the slidewrapper object</returns>
        private SlideWrapper GetActiveSlideWhenThereIsNoSelection( )
        {
            SlideWrapper srcSlide = null;
            ApplicationWrapper app = null;
            try
            {
                // The application is reached through the stored selection, so this call needs
                // PreAutomationTasks to have run first.
                app = _selection.Application;
                srcSlide = app.ActiveSlideWrapper;

                if (srcSlide == null)
                {
                    using (DocumentWindowWrapper view = app.ActiveWindow)
                    {
                        // Switching to Outline and back forces the window to report an active
                        // slide when it reported none at first.
                        FENDALIO.PowerPointWrappers.EnumsWrapper.PPTViewType i = view.ViewType;
                        view.ViewType = EnumsWrapper.PPTViewType.Outline;
                        view.ViewType = i;
                    }

                    srcSlide = app.ActiveSlideWrapper;
                }
            }
            catch (WrappedObjectNullException)
            {
                //do nothing
            }
            // The app wrapper is disposed even when the slide lookup threw. If that exception was
            // WrappedObjectNullException, the method returns null, or whatever slide was found
            // before the failure.
            if (app != null)
                app.Dispose();

            return srcSlide;

        }

        /// <summary>
        /// Method to perform the selection of the shapes if criteria matches
        /// </summary>
        /// <param name="_shapes">ShapeInfo list containing all the shapes which contains text</param>
        private void SelectAnObject(List<ShapeWrapper> _shapes)
        {
            // The last shape in the selected range is treated as the current one.
            using (ShapeRangeWrapper selectedShapeInfo = this._selection.ShapeRange)
            using (ShapeWrapper currentShape = selectedShapeInfo[selectedShapeInfo.Count - 1])
            {                
                if (!(currentShape.HasTable || currentShape.HasTextFrame))
                {
                    // A non-text, non-table selection restarts navigation at the top-left
                    // candidate. A group falls through so that its selected child can be examined.
                    if (!selectedShapeInfo.Type.Equals((FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Group)) )
                    {
                        _shapes.OrderBy(x => x.Top).ThenBy(x => x.Left).ThenBy(x => x.ZOrderPosition).FirstOrDefault().Select();
                        _shapeId = _shapes.OrderBy(x => x.Top).ThenBy(x => x.Left).ThenBy(x => x.ZOrderPosition).First().Id;
                        return;
                    }
                }
                // Check for multiple selection
                if (selectedShapeInfo.Count > 1)
                {                        
                    // Iterate through the selection
                    for (int i = 0; i < selectedShapeInfo.Count; i++)
                    {
                        using (ShapeWrapper shapeObj = selectedShapeInfo[i])
                        { 
                            // If any table or textbox is present in the selection, then select the first one
                            if (shapeObj.Type.Equals(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Table))
                            {
                                shapeObj.Select();
                                //store shape id and preserve it during clean-up of shapeswrapper
                                _shapeId = shapeObj.Id;
                                return;
                            }
                            else if (shapeObj.HasTextFrame)
                            {
                                shapeObj.Select();
                                using (TextFrameWrapper textFrameWrapper = shapeObj.TextFrame)
                                using (TextRangeWrapper textRangeWrapper = textFrameWrapper.TextRange)
                                    textRangeWrapper.Select();
                                //store shape id and preserve it during clean-up of shapeswrapper
                                _shapeId = shapeObj.Id;
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // A shape selected inside a group is handled from here. The method always
                    // returns from this branch, so the code for ungrouped shapes below never runs
                    // for a child selection.
                    if (this._selection.HasChildShapeRange)
                    {
                        using (ShapeRangeWrapper childShapeRange = this._selection.ChildShapeRange)
                        {
                            using (ShapeWrapper currentChildShape = childShapeRange [childShapeRange.Count - 1])
                            {
                                if (!(currentChildShape.HasTable || currentChildShape.HasTextFrame))
                                {
                                    // This does not return, so the code below may select a
                                    // different shape right after this one.
                                    _shapes.OrderBy(x => x.Top).ThenBy(x => x.Left).ThenBy(x => x.ZOrderPosition).FirstOrDefault().Select();
                                    _shapeId = _shapes.OrderBy(x => x.Top).ThenBy(x => x.Left).ThenBy(x => x.ZOrderPosition).First().Id;
                                }
                            }
                            if (childShapeRange.Count > 1)
                            {
                                // Iterate through the selection
                                for (int i = 0; i < childShapeRange.Count; i++)
                                {
                                    // If any table or textbox is present in the selection, then select the first one
                                    using (ShapeWrapper shapeObj = childShapeRange[i])
                                    {
                                        if (shapeObj.Type.Equals(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Table))
                                        {
                                            shapeObj.Select();
                                            //store shape id and preserve it during clean-up of shapeswrapper
                                            _shapeId = shapeObj.Id;
                                            return;
                                        }
                                        else if (shapeObj.HasTextFrame)
                                        {
                                            shapeObj.Select();
                                            using (TextFrameWrapper textFrameWrapper = shapeObj.TextFrame)
                                            using (TextRangeWrapper textRangeWrapper = textFrameWrapper.TextRange)
                                                textRangeWrapper.Select();
                                            //store shape id and preserve it during clean-up of shapeswrapper
                                            _shapeId = shapeObj.Id;
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                using (ShapeWrapper innerShape = childShapeRange[childShapeRange.Count-1])
                                {
                                    // The id is stored before the type test, so a child that is
                                    // neither table nor text still updates the remembered
                                    // position.
                                    _shapeId = innerShape.Id;
                                    if (innerShape.HasTable)
                                    {
                                        this.AssignShapeIdToShapeInfo(_shapes);
                                        return;
                                    }
                                    else if (innerShape.HasTextFrame)
                                    {                                    
                                        this.AssignShapeIdToShapeInfo(_shapes);
                                        return;
                                    }
                                }
                            }
                        }
                        return;
                    }

                    // A single table or text shape navigates relative to itself in the sorted
                    // candidate list.
                    if (currentShape.HasTable)
                    {
                        //store shape id and preserve it during clean-up of shapeswrapper
                        _shapeId = currentShape.Id;
                        this.AssignShapeIdToShapeInfo(_shapes);
                        return;
                    }
                    else if (currentShape.HasTextFrame)
                    {
                        //store shape id and preserve it during clean-up of shapeswrapper
                        _shapeId = currentShape.Id;
                        this.AssignShapeIdToShapeInfo(_shapes);
                    }
                }
                        
            }
        }

        private void AssignShapeIdToShapeInfo(List<ShapeWrapper> _shapes)
        {
            // If no candidate has the stored id, IndexOf returns -1 and the step lands on index 0.
            // For example, with 4 candidates, position 3 wraps to 0 and position 1 moves to 2.
            int position = _shapes.IndexOf(_shapes.FirstOrDefault(x => x.Id == _shapeId));
            if (position + 1 == _shapes.Count)
            {
                position = 0;
            }
            else
            {
                position++;
            }

            // A candidate that is neither a table nor a text shape is not selected, but its id is
            // still stored.
            if (_shapes[position].Type.Equals(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Table))
            {
                _shapes[position].Select();
            }
            else if (_shapes[position].HasTextFrame)
            {
                _shapes[position].Select();
                using (TextFrameWrapper textFrameWrapper = _shapes[position].TextFrame)
                using (TextRangeWrapper textRangeWrapper = textFrameWrapper.TextRange)
                    textRangeWrapper.Select();
            }
            //store shape id and preserve it during clean-up of shapeswrapper
            _shapeId = _shapes[position].Id;
        }

        public override void CleanUp()
        {
            // The captured selection belongs to this action and is released before the base
            // cleanup.
            if (this._selection != null)
                this._selection.Dispose();
            base.CleanUp();
        }
    }
}
