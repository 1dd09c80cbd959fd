/*
 * Applies one font name to the text of each selected shape that has a text frame.
 * PreAutomationTasks captures the active selection and its intended type, and throws
 * AutomationActionException for anything other than shapes or text, including text in outline
 * view. AutomationTask then starts a new undo entry and sets the font, and CleanUp disposes the
 * captured selection. The selection is held in a field between these steps, so they must run in
 * that order.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.PowerPointWrappers;
using static FENDALIO.PowerPointWrappers.EnumsWrapper;
using MITEZA.Localization;
using MITEZA.PowerPointAutomation;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace MITEZA.EmpowerApi
{
    public class EmpowerSetFontAutomationAction : PowerPointAutomationAction
    {
        private ApplicationWrapper _app;
        private string _fontName;
        /// <summary>
        /// Set in PreAutomationTasks and disposed in CleanUp; it outlives the window wrapper it was
        /// taken from.
        /// </summary>
        private SelectionWrapper _selection;
        private PPTSelectionType _selectionType;

        public EmpowerSetFontAutomationAction(ApplicationWrapper app, string fontName)
            : base(app, "EmpowerSetFont", CommandCategory.CONTENT_LIBRARY, true, true, true)
        {
            _app = app;
            _fontName = fontName;
        }

        /// <summary>
        /// Disposes the window wrapper but returns its Selection, which the caller then owns.
        /// </summary>
        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            using (DocumentWindowWrapper docWind = application.ActiveWindow)
            {
                return docWind.Selection;
            }
        }

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();
            _selection = GetCurrentSelection(_app);
            _selectionType = GetIntendedType(_selection);
            if (_selectionType != PPTSelectionType.ppSelectionShapes &&
                _selectionType != PPTSelectionType.ppSelectionText)
            {
                throw new AutomationActionException(ResourceStrings.AutomationSelectionInvalid);
            }
        }

        /// <summary>
        /// Same rule as the adapter's check: text selected in an outline pane with the window
        /// active counts as no selection, so it is rejected.
        /// </summary>
        private static PPTSelectionType GetIntendedType(SelectionWrapper selection)
        {
            PPTSelectionType result = selection.Type;
            // The application is taken from the selection itself and disposed when the method
            // returns.
            using (ApplicationWrapper app = selection.Application)
            {
                using (DocumentWindowWrapper window = app.ActiveWindow)
                {
                    using (PaneWrapper pane = window.ActivePane)
                    {
                        if (result == PPTSelectionType.ppSelectionText)
                        {
                            if (app.IsWindowActive && pane.ViewType == PPTViewType.ppViewOutline)
                            {
                                result = PPTSelectionType.ppSelectionNone;
                            }
                        }
                        return result;
                    }
                }
            }
        }

        protected override void AutomationTask()
        {
            // Re-checks the type captured earlier; a selection without a shape range changes
            // nothing and opens no undo entry.
            if (_selectionType == PPTSelectionType.ppSelectionShapes ||
                _selectionType == PPTSelectionType.ppSelectionText)
            {
                if (_selection.HasShapeRange())
                {
                    // The font changes that follow start a fresh PowerPoint undo entry instead of
                    // merging into earlier edits.
                    StartNewUndoEntry();

                    SetFont();
                }
            }
        }

        /// <summary>
        /// SmartArt ranges are left alone. Otherwise each shape with a text frame gets the font on
        /// its whole text range, and a failure on one shape is logged before the loop moves to the
        /// next.
        /// </summary>
        private void SetFont()
        {
            using (ShapeRangeWrapper shapes = GetShapeRange())
            {
                if (shapes.Type != OfficeWrapperEnums.ShapeType.msoSmartArt)
                {
                    for (int i = 0; i < shapes.Count; i++)
                    {
                        using (ShapeWrapper shape = shapes[i])
                        {
                            if (shape.HasTextFrame)
                            {
                                using (TextFrameWrapper textFrame = shape.TextFrame)
                                {
                                    using (TextRangeWrapper textRange = textFrame.TextRange)
                                    {
                                        using (FontWrapper font = textRange.Font)
                                        {
                                            try
                                            {
                                                font.Name = _fontName;
                                            }
                                            catch (Exception e)
                                            {
                                                Logger.Default.Error("Unable to set font: " + e.ToString());
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the child range for shapes selected inside a group; AutomationTask has already
        /// checked HasShapeRange, so the result is not null when SetFont calls this.
        /// </summary>
        private ShapeRangeWrapper GetShapeRange()
        {
            ShapeRangeWrapper shapeRange = null;

            if (_selection.HasShapeRange())
            {
                if (_selection.HasChildShapeRange)
                {
                    shapeRange = _selection.ChildShapeRange;
                }
                else
                {
                    shapeRange = _selection.ShapeRange;
                }
            }
            return shapeRange;
        }

        /// <summary>
        /// The selection is null if PreAutomationTasks threw before capturing it; in that case only
        /// the base clean-up runs.
        /// </summary>
        public override void CleanUp()
        {
            if (_selection != null)
            {
                _selection.Dispose();
            }

            base.CleanUp();
        }
    }
}
