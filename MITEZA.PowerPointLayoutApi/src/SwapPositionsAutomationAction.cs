/*
 * Exchanges the positions of the selected shapes, or reorders the selected slides, inside one undo
 * entry. PreAutomationTasks captures the selection and works out its kind. AutomationTask then
 * either rotates shape positions or moves slides to each other's numbers. With two items this is a
 * swap; with more, each item takes the next one's place and the last takes the first one's place.
 * Shape wrappers are released when the swap ends, while slide clones are kept in a field until
 * CleanUp.
 */
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;
using static FENDALIO.PowerPointWrappers.EnumsWrapper;
using PPTViewType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTViewType;
using PPTSelectionType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Settings;
using FENDALIO.Interfaces;
using MITEZA.PowerPointAutomation;
using MITEZA.Localization;
using System.Linq;

namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Swap Position automation action
    /// </summary>
    public class SwapPositionsAutomationAction : PowerPointAutomationAction
    {
        private SelectionWrapper _selection;
        /// <summary>
        /// Computed once in PreAutomationTasks and used by AutomationTask to choose the branch.
        /// </summary>
        private PPTSelectionType _selectionType;
        /// <summary>
        /// Maps slide number to a cloned slide wrapper. It is filled only for slide selections and
        /// released in CleanUp.
        /// </summary>
        private Dictionary<int, SlideWrapper> _selectedSlides;

        /// <summary>
        /// Constructor for SwapPosition automation action
        /// </summary>
        public SwapPositionsAutomationAction(ApplicationWrapper application, bool shouldRunAllReadinessTests = true, bool enableExcelInteractionLocking = true)
            : base(application, "SwapPositions", "LAYOUT", shouldRunAllReadinessTests, enableExcelInteractionLocking, true)
        {
        }
        
        /// <summary>
        /// Gets the selection
        /// </summary>
        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            using (var activeWindow = application.ActiveWindow)
            {
                // The selection wrapper outlives the disposed window wrapper and belongs to this
                // action.
                return activeWindow.Selection;
            }
        }

        /// <summary>
        /// Pre automation tasks
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            this._selection = this.GetCurrentSelection(this.Application);
            _selectionType = GetIntendedType(_selection);
        }

        /// <summary>
        /// Returns a plain selection type after disposing the application, window and pane wrappers
        /// opened to inspect the pane.
        /// </summary>
        private static PPTSelectionType GetIntendedType(SelectionWrapper selection)
        {
            PPTSelectionType selectionType = selection.Type;

            using (var app = selection.Application)
            using (var activeWindow = app.ActiveWindow)
            using (var activePane = activeWindow.ActivePane)
            {
                // Text selected in the outline pane is treated as no selection.
                if (selectionType == PPTSelectionType.ppSelectionText)
                {
                    // The override needs both an active window and the outline pane. Elsewhere,
                    // text selections keep their type and go to the shape swap.
                    if (app.IsWindowActive && activePane.ViewType == PPTViewType.ppViewOutline)
                    {
                        return PPTSelectionType.ppSelectionNone;
                    }
                }

                return selectionType;
            }
        }

        /// <summary>
        /// Automation task
        /// </summary>
        protected override void AutomationTask()
        {
            this.StartNewUndoEntry();

            // Text selections are handled like shapes, through the selection's shape range.
            if (this._selectionType == PPTSelectionType.ppSelectionShapes || this._selectionType == PPTSelectionType.ppSelectionText)
            {
                this.SelectionSwapPositions();
            }
            else if (this._selectionType == PPTSelectionType.ppSelectionSlides)
            {
                this._selectedSlides = this.GetSelectedSlides();
                // A single selected slide is left where it is.
                if(_selectedSlides.Count > 1)
                {
                    this.SwapSlides();
                }
            }
        }

        /// <summary>
        /// Gets the list of selected slides
        /// </summary>
        private Dictionary<int, SlideWrapper> GetSelectedSlides()
        {
            var selectedSlides = new Dictionary<int, SlideWrapper>();
            if (this._selection != null)
            {
                using (SlideRangeWrapper slideRange = this._selection.SlideRange)
                {
                    // Clones are stored because each slide wrapper is disposed at the end of its
                    // using block.
                    for (var current = slideRange.Count - 1; current >= 0; current--)
                    {
                        using (var currentSlide = slideRange[current])
                        {
                            // Keyed by the slide number read before any slide is moved.
                            selectedSlides[currentSlide.SlideNumber] = currentSlide.Clone();
                        }
                    }
                }
            }

            return selectedSlides;
        }

        /// <summary>
        /// Swaps the selected slides 
        /// </summary>
        private void SwapSlides()
        {
            int totalSlides = _selectedSlides.Count;
            for(var i = 0; i < totalSlides - 1; i++)
            {
                // Each entry moves to the number held by the next entry in enumeration order, and
                // the last entry moves to the first entry's number. All targets are numbers
                // captured before any move, even though each move can shift other slides.
                _selectedSlides.ElementAt(i).Value.MoveTo(_selectedSlides.ElementAt(i + 1).Key);
            }
            _selectedSlides.ElementAt(totalSlides - 1).Value.MoveTo(_selectedSlides.ElementAt(0).Key);
        }

        /// <summary>
        /// True if selected object is smartArt
        /// </summary>
        private bool CheckIsSmartArt()
        {
            using (var _shapeRange = _selection.ShapeRange)
            {
                if (_shapeRange.Type.Equals(ShapeType.SmartArt))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds items to the list           
        /// </summary>
        private void AddItemsToList(List<ShapeWrapper> _shapes)
        {
            // Top-level shapes are used when the selection is not inside a group. Otherwise child
            // shapes are used, unless the selection is SmartArt, in which case the list stays
            // empty.
            if (this._selection.HasShapeRange() && !(this._selection.HasChildShapeRange))
            {
                using (ShapeRangeWrapper shapeRange = this._selection.ShapeRange)
                {
                    for (int currShape = 0; currShape < shapeRange.Count; currShape++)
                    {
                        _shapes.Add(shapeRange[currShape]);
                    }
                }
            }
            else if (this._selection.HasChildShapeRange && !(this.CheckIsSmartArt()))
            {
                using (ShapeRangeWrapper childShapes = this._selection.ChildShapeRange)
                {
                    for (int currChild = 0; currChild < childShapes.Count; currChild++)
                    {
                        _shapes.Add(childShapes[currChild]);
                    }
                }
            }
        }

        /// <summary>
        /// Swaps two selected object positions
        /// </summary>
        private void SelectionSwapPositions()
        {
            List<ShapeWrapper> _shapes = new List<ShapeWrapper>();
            try
            {
                this.AddItemsToList(_shapes);

                // SmartArt selections change nothing and show no message. Fewer than two other
                // shapes show a notice instead.
                if (_shapes.Count >= 2 && !this.CheckIsSmartArt())
                {
                    float defaultTop;
                    float defaultLeft;

                    // Any setting other than UseTopLeft takes the centre-matching branch.
                    if (CoreSettings.Instance.GetDefaultSwapPositions == SwapPositions.UseTopLeft.ToString())
                    {
                        // The first shape's corner is saved because that shape moves before the
                        // last shape needs its old position.
                        defaultTop = _shapes[0].Top;
                        defaultLeft = _shapes[0].Left;

                        for (int index = 0; index < _shapes.Count; index++)
                        {
                            // Each shape takes the top-left of the next one. The next shape is
                            // read before it moves, because it only moves in the following pass.
                            if ((index + 1) != _shapes.Count)
                            {
                                using (ShapeWrapper temporaryShape = _shapes[index + 1].Clone())
                                {
                                    using (var currShape = _shapes[index])
                                    {
                                        currShape.Top = temporaryShape.Top;
                                        currShape.Left = temporaryShape.Left;
                                    }
                                }
                            }
                            else
                            {
                                // The last shape gets the first shape's saved corner, closing the
                                // rotation.
                                using (ShapeWrapper temporaryShape = _shapes[index].Clone())
                                {
                                    temporaryShape.Top = defaultTop;
                                    temporaryShape.Left = defaultLeft;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The first shape's centre is saved for the last shape, because the first
                        // shape moves in the loop.
                        using (var temporaryShape = _shapes[0].Clone())
                        {
                            defaultTop = temporaryShape.Top + (temporaryShape.Height / 2);
                            defaultLeft = temporaryShape.Left + (temporaryShape.Width / 2);
                        }

                        for (int index = 0; index < _shapes.Count; index++)
                        {
                            if ((index + 1) != _shapes.Count)
                            {
                                using (ShapeWrapper temporaryShape = _shapes[index + 1].Clone())
                                {
                                    using (var currShape = _shapes[index])
                                    {
                                        // Centres are matched instead of corners. For example,
                                        // with the first shape at Top 10, Height 20 and the second
                                        // at Top 100, Height 40 (centre 120), the first moves to
                                        // 100 + 20 - 10 = 110, giving centre 120.
                                        currShape.Top = temporaryShape.Top + (temporaryShape.Height / 2) - (currShape.Height / 2);
                                        currShape.Left = temporaryShape.Left + (temporaryShape.Width / 2) - (currShape.Width / 2);
                                    }
                                }
                            }
                            else
                            {
                                using (ShapeWrapper temporaryShape = _shapes[index].Clone())
                                {
                                    // Continuing the example, the last shape takes the saved
                                    // centre 20, so its Top becomes 20 - 40 / 2 = 0.
                                    temporaryShape.Top = (defaultTop) - (temporaryShape.Height / 2);
                                    temporaryShape.Left = (defaultLeft) - (temporaryShape.Width / 2);
                                }
                            }
                        }
                    }
                }
                else if (!this.CheckIsSmartArt())
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.MinimumTwoObjectsForSwapInfo, ToastNotificationType.Information);
                }
            }
            finally
            {
                // Releases every shape wrapper collected from the selection, even after an
                // exception.
                DisposableListManager.DisposeAndClear<ShapeWrapper>(_shapes);
            }
        }
        /// <summary>
        /// Releases the captured selection and each stored slide clone before the base cleanup.
        /// </summary>
        public override void CleanUp()
        {
            if(_selection != null)
            {
                this._selection.Dispose();
            }

            if(_selectedSlides != null)
            {
                foreach (KeyValuePair<int,SlideWrapper> item in _selectedSlides) {
                    if(item.Value != null )
                    {
                        item.Value.Dispose(); 
                    }
                }
            }

            base.CleanUp();
        }
    }
}
