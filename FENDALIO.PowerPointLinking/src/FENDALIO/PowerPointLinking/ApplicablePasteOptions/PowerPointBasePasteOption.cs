/*
 * Decides whether a linked-content paste button should be offered in PowerPoint for the link data
 * currently on the shared-memory clipboard. The public IsApplicable reads the LinkInfo array and
 * collects its distinct source types. It then opens the active window's selection and passes
 * everything to the virtual IsApplicable, which subclasses override and usually chain back to. The
 * base check rejects visualization-selection and visualization-page sources, slide sorter view
 * with nothing selected, and any source type missing from the subclass's ApplicableSourceTypes.
 * The static selection helpers each inspect the last shape of the selected range, so subclasses
 * can test for table, text, SmartArt and WordArt targets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Linking;
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;
using AutoShapeType = FENDALIO.OfficeWrappers.OfficeWrapperEnums.AutoShapeType;
using MsoAutoShapeType = Microsoft.Office.Core.MsoAutoShapeType;
using MsoPresetTextEffect = Microsoft.Office.Core.MsoPresetTextEffect;
using PPTPlaceholderType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTPlaceholderType;
using PPTSelectionType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType;
using PPTViewType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTViewType;
using ShapeType = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType;

namespace FENDALIO.PowerPointLinking.ApplicablePasteOptions
{
    public abstract class PowerPointBasePasteOption
    {
        public abstract DestinationType Type { get; }
        public abstract string ButtonLabel { get; }
        /// <summary>
        /// Subclasses return one of the shared static lists. The base check requires every distinct
        /// clipboard source type to appear in it.
        /// </summary>
        protected abstract List<SourceType> ApplicableSourceTypes { get; }

        /// <summary>
        /// Maps each destination type to its singleton option so a configured default destination
        /// can be checked by lookup. PowerPointDefaultPasteOption relies on this map, and looking
        /// up a destination that has no entry throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<DestinationType, PowerPointBasePasteOption> AllValidators = new Dictionary<DestinationType, PowerPointBasePasteOption>()
        {
            {
            DestinationType.Default,PowerPointDefaultPasteOption.Default},            {
            DestinationType.Picture,PowerPointPasteAsPictureOption.Default},            {
            DestinationType.Text,PowerPointPasteAsTextOption.Default},            {
            DestinationType.Chart,PowerPointPasteAsChartOption.Default},            {
            DestinationType.Table,PowerPointPasteAsTableOption.Default},        };
        protected static List<SourceType> s_emptySourceTypes = new List<SourceType>();
        /// <summary>
        /// Lists every source type, for options that accept anything. The visualization-selection
        /// and visualization-page entries are still rejected by the base check before this list is
        /// consulted.
        /// </summary>
        protected static List<SourceType> s_allSourceTypes = new List<SourceType>()
        {
            SourceType.All, SourceType.Excel, SourceType.VisualizationPage, SourceType.Visualization, SourceType.DataConnection, SourceType.Dataset, SourceType.VisualizationSelection, SourceType.Filter, SourceType.DataFunction
        };

        /// <summary>
        /// Entry point for the button state. Any exception, whether from reading the clipboard or
        /// from the selection wrappers, is logged and turned into false, so a failure hides the
        /// button instead of propagating.
        /// </summary>
        public bool IsApplicable(ApplicationWrapper application)
        {
            try
            {
                SharedMemoryClipboard tempClipboard = LinkClipboard.Instance;
                // The && short-circuit skips deserializing the LinkInfo array when the clipboard
                // holds no data.
                return tempClipboard.DataAvailable && IsApplicable(application, tempClipboard.GetClipboardData<LinkInfo[]>());
            }
            catch (Exception ex)
            {
                TraceLogger.Instance.TraceEvent(TraceEventType.Error, TraceCategory.OfficeLinkingActivity,
                    TraceEventId.EXCEPTION, string.Format("BasePasteOption::IsApplicable() - Error: {0}", ex));
                return false;
            }
        }

        /// <summary>
        /// Returns false when there is no link data, no active window, or when the application
        /// window is not active. The window and selection wrappers are disposed once the decision
        /// is made.
        /// </summary>
        private bool IsApplicable(ApplicationWrapper application, LinkInfo[] lis)
        {
            if (lis == null)
            {
                return false;
            }
            // Distinct keeps one entry per source type, so three Excel links and one Dataset link
            // give two types to check. The sequence is lazy and is re-enumerated by each later
            // Contains call and by the foreach.
            IEnumerable<SourceType> sourceTypes = lis.Select(t => t.SourceType).Distinct();
            DocumentWindowWrapper activeWindow;
            if (application.TryGetActiveWindow(out activeWindow))
            {
                using (activeWindow)
                {
                    if (application.IsWindowActive)
                    {
                        MITEZA.PowerPointAutomation.PowerPointAutomationAction.CheckPresentationState(application, false);
                        using (SelectionWrapper selection = activeWindow.Selection)
                        {
                            return IsApplicable(application, selection, sourceTypes, lis);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Default check for subclasses, which usually apply their own rejections first and then
        /// call this. Order matters here: the blanket visualization rejection runs before
        /// ApplicableSourceTypes is consulted, so even an option using s_allSourceTypes refuses
        /// those two types.
        /// </summary>
        protected virtual bool IsApplicable(ApplicationWrapper application, SelectionWrapper selection,
            IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            if (sourceTypes.Contains(SourceType.VisualizationSelection) || sourceTypes.Contains(SourceType.VisualizationPage))
            {
                return false;
            }

            // With nothing selected, the paste would target the current slide. It is therefore
            // refused in slide sorter view or when no slide is active.
            if (selection.Type == PPTSelectionType.PPTSelectionNone)
            {
                using (SlideWrapper activeSlideWrapper = application.ActiveSlideWrapper)
                using (DocumentWindowWrapper activeWindow = application.ActiveWindow)
                {
                    if (activeWindow.ViewType == PPTViewType.PPTViewSlideSorter || activeSlideWrapper == null)
                    {
                        return false;
                    }
                }
            }

            // Every source type must be supported, and the first unsupported one ends the check.
            // For example, a mix of Excel and Dataset links fails an option whose list holds only
            // Excel.
            foreach (SourceType type in sourceTypes)
            {
                if (!ApplicableSourceTypes.Contains(type))
                {
                    // The ShouldTrace guard avoids formatting the message when verbose tracing is
                    // off.
                    if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                    {
                        LogNotApplicable(
                            string.Format(
                                "BasePasteOption::IsApplicablePPT() - {0} Menu Item not applicable because source type {1} not supported.",
                                GetType(), type.ToString()));
                    }
                    return false;
                }
            }
            if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
            {
                LogApplicable(string.Format("BasePasteOption::IsApplicablePPT() - {0} Menu item applicable.", GetType()));
            }
            return true;
        }

        protected static void LogApplicable(string message)
        {
            TraceLogger.Instance.TraceEvent(TraceEventType.Verbose, TraceCategory.OfficeLinkingActivity, TraceEventId.ISAPPLICABLE, message);
        }

        protected static void LogNotApplicable(string message)
        {
            TraceLogger.Instance.TraceEvent(TraceEventType.Verbose, TraceCategory.OfficeLinkingActivity, TraceEventId.ISNOTAPPLICABLE, message);
        }

        /// <summary>
        /// Only the last shape of the range is examined. Count - 1 addresses that shape, so the
        /// wrapper indexer is zero-based, unlike the one-based table cells used below.
        /// </summary>
        public static bool IsTableSelected(SelectionWrapper selection)
        {
            if (!selection.HasShapeRange())
            {
                return false;
            }
            using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
            using (ShapeWrapper lastShapeRange = shapeRange[shapeRange.Count - 1])
            {
                return lastShapeRange.HasTable;
            }
        }

        /// <summary>
        /// True only when some, but not all, cells of the last selected shape's table are selected.
        /// For a 2 by 3 table with 2 selected cells, the total is 6 and the selected count is 2,
        /// giving true; 0 or 6 selected cells give false. A non-shape selection, or a shape without
        /// a table, leaves both counts at zero and returns false.
        /// </summary>
        public static bool IsPartialTableSelected(SelectionWrapper selection)
        {
            int nCountSelectedCells = 0;
            int nTotalCells = 0;

            if (selection.Type == PPTSelectionType.PPTSelectionShapes && selection.HasShapeRange())
            {
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                {
                    int lastSelectedShapeIndex = shapeRange.Count - 1;

                    using (ShapeWrapper lastSelectedShape = shapeRange[lastSelectedShapeIndex])
                    {
                        if (lastSelectedShape.HasTable)
                        {
                            using (TableWrapper table = lastSelectedShape.Table)
                            using (RowsWrapper rows = table.Rows)
                            using (ColumnsWrapper columns = table.Columns)
                            {
                                // Table rows, columns and Cell are one-based, so the loops run
                                // from 1 to Count inclusive. Each cell wrapper is disposed right
                                // after its Selected flag is read.
                                for (int row = 1; row <= rows.Count; row++)
                                {
                                    for (int column = 1; column <= columns.Count; column++)
                                    {
                                        nTotalCells++;
                                        using (CellWrapper cell = table.Cell(row, column))
                                        {
                                            if (cell.Selected)
                                            {
                                                nCountSelectedCells++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return nCountSelectedCells > 0 && nCountSelectedCells < nTotalCells;
        }

        /// <summary>
        /// A selection counts as slide-level when slides are selected, or when nothing is selected
        /// but a slide is active.
        /// </summary>
        protected bool IsSlideSelection(ApplicationWrapper application, SelectionWrapper selection)
        {
            if (selection.Type == PPTSelectionType.PPTSelectionSlides)
            {
                using (SlideRangeWrapper sliderange = selection.SlideRange)
                {
                    if (sliderange.Count > 0)
                    {
                        return true;
                    }
                }
            }
            else if (selection.Type == PPTSelectionType.PPTSelectionNone)
            {
                using (SlideWrapper slide = application.ActiveSlideWrapper)
                {
                    if (slide != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// For shape selections, decides from the last selected shape whether text can be pasted
        /// into it. Text-caret selections defer to IsSelectionInsideTextBox, and a selection with
        /// no shape range gives false.
        /// </summary>
        protected bool SelectionSupportsText(SelectionWrapper selection)
        {
            if (selection.HasShapeRange())
            {
                if (selection.Type != PPTSelectionType.PPTSelectionText)
                {
                    using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                    using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                    using (PlaceholderFormatWrapper placeholder = shape.IsEmptyPlaceholder() ? shape.PlaceholderFormat : null)
                    {
                        // Accepted targets are text-frame shapes other than non-primitive
                        // freeforms, pictures and linked pictures, empty title or centered-title
                        // placeholders, any placeholder, tables, charts and embedded OLE objects.
                        return (shape.HasTextFrame &&
                            !(shape.Type == ShapeType.PPShapeTypeFreeform && (int)shape.AutoShapeType == (int)MsoAutoShapeType.msoShapeNotPrimitive)) ||
                            shape.Type == ShapeType.PPShapeTypePicture || shape.Type == ShapeType.PPShapeTypeLinkedPicture ||
                            (shape.IsEmptyPlaceholder() && (placeholder.Type == PPTPlaceholderType.PlaceholderType_Title || placeholder.Type == PPTPlaceholderType.PlaceholderType_CenteredTitle)) ||
                            IsSelectionTextPlaceholder(selection) ||
                            shape.HasTable || shape.HasChart ||
                            shape.Type == ShapeType.PPShapeTypeEmbeddedOLEObject;
                    }
                }

                return IsSelectionInsideTextBox(selection);
            }
            return false;
        }

        /// <summary>
        /// True when the caret is in the text of a text box, an autoshape or a placeholder.
        /// </summary>
        protected bool IsSelectionInsideTextBox(SelectionWrapper selection)
        {
            if (selection.HasShapeRange() && selection.Type == PPTSelectionType.PPTSelectionText)
            {
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                {
                    return shape.Type == ShapeType.PPShapeTypeTextBox || shape.Type == ShapeType.PPShapeTypeAutoShape || IsSelectionTextPlaceholder(selection);
                }
            }
            return false;
        }

        protected bool IsSelectionTextPlaceholder(SelectionWrapper selection)
        {
            if (selection.HasShapeRange())
            {
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                {
                    return shape.IsPlaceholder();
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the caret is inside the text of a table shape. Selecting the whole table
        /// shape is a different selection type and returns false here.
        /// </summary>
        protected bool IsSelectionInsideTable(SelectionWrapper selection)
        {
            if (selection.HasShapeRange() && selection.Type == PPTSelectionType.PPTSelectionText)
            {
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                {
                    return shape.Type == ShapeType.PPShapeTypeTable;
                }
            }
            return false;
        }

        /// <summary>
        /// A text caret counts unless the selection is flagged as SmartArt or the active pane is
        /// the outline view.
        /// </summary>
        public static bool IsTextSelection(ApplicationWrapper application, SelectionWrapper selection)
        {
            if (selection.Type == PPTSelectionType.PPTSelectionText && !selection.IsSmartArtShapeButMicrosoftLied)
            {
                using (DocumentWindowWrapper activeWindow = application.ActiveWindow)
                using (PaneWrapper activePane = activeWindow.ActivePane)
                {
                    if (activePane.ViewType != PPTViewType.PPTViewOutline)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when a shape inside SmartArt is selected, meaning a shapes selection with a child
        /// shape range whose last parent shape is SmartArt.
        /// </summary>
        public static bool IsSmartArtShapeMember(SelectionWrapper selection)
        {
            bool isSmartArtShape = false;
            if (selection.Type == PPTSelectionType.PPTSelectionShapes && selection.HasShapeRange() && selection.HasChildShapeRange)
            {
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                {
                    isSmartArtShape = shape.Type == ShapeType.PPShapeTypeSmartArt;
                }
            }
            return isSmartArtShape;
        }

        /// <summary>
        /// Detects a caret in WordArt. That is either a text-effect shape, or a rectangle autoshape
        /// whose TextFrame2 reports a WordArt format other than mixed.
        /// </summary>
        public static bool IsWordArtShapeMember(SelectionWrapper selection)
        {
            if (selection.Type == PPTSelectionType.PPTSelectionText && selection.HasShapeRange())
            {
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                {
                    if (shape.Type == ShapeType.PPShapeTypeTextEffect)
                    {
                        return true;
                    }

                    if (shape.Type == ShapeType.PPShapeTypeAutoShape && shape.AutoShapeType == AutoShapeType.msoShapeRectangle && shape.HasTextFrame)
                    {
                        // Reading TextFrame2 can throw. Any exception is swallowed and the shape
                        // is treated as not WordArt.
                        try
                        {
                            using (TextFrame2Wrapper textFrame = shape.TextFrame2)
                                if ((int)textFrame.WordArtFormat != (int)MsoPresetTextEffect.msoTextEffectMixed)
                                {
                                    return true;
                                }
                        }
                        catch { }
                    }
                    return false;
                }
            }
            return false;
        }
    }
}
