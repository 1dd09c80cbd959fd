/*
 * Takes a snapshot of the current PowerPoint selection when it is a single shape with a text frame
 * that is not SmartArt. The snapshot holds the shape's full text, the selected span, whether the
 * shape carries a PowerPoint-sourced link, and a GUID tag that identifies the shape. The copy
 * constructor builds a follow-up snapshot from an earlier one, with the selected text, or one
 * character at the caret, removed from FullText. It clones the shape wrapper so each snapshot
 * disposes its own. The static SelectionContainsLink applies the same link test without building a
 * snapshot, and Dispose releases only the held shape.
 */
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using MITEZA.PowerPointAutomation;
using FENDALIO.PowerPointWrappers;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using FENDALIO.Utilities.Helper;

namespace FENDALIO.PowerPointLinking
{
    public class SelectionChangeInfo : IDisposable
    {
        public static bool SelectionContainsLink(SelectionWrapper selection)
        {
           
            bool linkOnShape = false;
            // Only a selection of exactly one shape can count as linked; no shape or several
            // shapes gives false.
            if (selection.HasShapeRange())
            {
                using (ShapeRangeWrapper shapes = selection.ShapeRange)
                {
                    if (shapes.Count == 1)
                    {
                        using (ShapeWrapper shape = shapes[0])
                        {
                            // The shape needs both the "CIQLINKSET" tag and a LinkInfo tag whose
                            // parsed source type is PowerPoint. Because && short-circuits,
                            // LinkInfo is parsed only when both tags are present.
                            linkOnShape = shape.ContainsTag("CIQLINKSET")
                                && (shape.ContainsTag(LinkInfo.TagName)
                                        && new LinkInfo(shape.GetTag(LinkInfo.TagName)).SourceType == SourceType.PowerPoint);
                        }

                    }
                }
            }
            return linkOnShape;
        }

        public SelectionChangeInfo(SelectionWrapper selection)
        {
            // Defaults are set first, so a selection that fails the checks below yields a snapshot
            // with no text, no link and an empty ShapeGuid.
            Type = selection.Type;
            SelectedShapeHasTextBox = false;
            ContainsMelmefenLinkedText = false;
            LinkInfoSet = null;
            ShapeGuid = String.Empty;
            Shape = null;
           
            if (selection.HasShapeRange())
            {
                using (ShapeRangeWrapper shapes = selection.ShapeRange)
                {
                    if (shapes.Count == 1)
                    {
                        // The shape is kept outside a using block so it outlives the shape range;
                        // Dispose releases it. It stays set even when the text checks below fail.
                        Shape = shapes[0];
                        if (Shape.HasTextFrame && Shape.Type != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoSmartArt)
                        {
                            using (var textFrame = Shape.TextFrame)
                            {
                                using (var textRange = textFrame.TextRange)
                                {
                                    FullText = textRange.Text;
                                }
                            }

                            using (var selectionTextRange = selection.TextRange)
                            {
                                // PowerPoint text ranges start at 1, so one is subtracted to get a
                                // string index. For example, a caret before the first character
                                // has Start 1 and gives position 0.
                                SelectionPosition = selectionTextRange.Start - 1;
                                SelectionLength = selectionTextRange.Length;
                                SelectionText = selectionTextRange.Text;
                            }
                            SelectedShapeHasTextBox = true;
                            bool linkOnShape = Shape.ContainsTag("CIQLINKSET")
                                && (Shape.ContainsTag(LinkInfo.TagName)
                                        && new LinkInfo(Shape.GetTag(LinkInfo.TagName)).SourceType == SourceType.PowerPoint);
                            ContainsMelmefenLinkedText = linkOnShape;

                            // An existing GUID tag is reused so the same shape keeps the same
                            // ShapeGuid across selections. Otherwise a new GUID is written onto
                            // the shape, which changes the presentation.
                            if (Shape.ContainsTag(SelectionChangeInfo.INLINE_TEXT_SHAPE_GUID))
                            {
                                ShapeGuid = Shape.GetTag(SelectionChangeInfo.INLINE_TEXT_SHAPE_GUID);
                            }
                            else
                            {
                                ShapeGuid = Guid.NewGuid().ToString();
                                Shape.SetTag(SelectionChangeInfo.INLINE_TEXT_SHAPE_GUID, ShapeGuid);
                            }

                            // The LinkInfoSet is read from the shape only when the link test
                            // passed; otherwise it is an empty set.
                            if (ContainsMelmefenLinkedText)
                            {
                                LinkInfoSet = new LinkInfoSet(Shape);
                            }
                            else
                            {
                                LinkInfoSet = new LinkInfoSet();
                            }
                        }

                    }
                }
            }
        }

        public SelectionChangeInfo(SelectionChangeInfo previousSelection)
        {
            Type = previousSelection.Type;
            SelectedShapeHasTextBox = previousSelection.SelectedShapeHasTextBox;
            ContainsMelmefenLinkedText = previousSelection.ContainsMelmefenLinkedText;
            // The LinkInfoSet reference is shared with the earlier snapshot, not copied.
            LinkInfoSet = previousSelection.LinkInfoSet;
            ShapeGuid = previousSelection.ShapeGuid;
            FullText = previousSelection.FullText;
            SelectionPosition = previousSelection.SelectionPosition;
            SelectionText = previousSelection.SelectionText;
            SelectionLength = previousSelection.SelectionLength;
            if (previousSelection.Shape != null)
            {
                // Cloning gives this snapshot its own wrapper to release in Dispose.
                Shape = previousSelection.Shape.Clone();
            }
            // Removes text from FullText. With "abcdef", position 2 and length 3, the result is
            // "abf" with length 0. With length 0 at position 2, the character "c" is removed and
            // the result is "abdf". A caret at or past the end (position 6) leaves the text
            // unchanged.
            if (FullText != null && SelectionPosition < FullText.Length)
            {
                if (SelectionLength > 0)
                {

                    FullText = FullText.Remove(SelectionPosition, SelectionLength);
                    SelectionLength = 0;
                    SelectionText = "";
                }
                else
                {

                    FullText = FullText.Remove(SelectionPosition, 1);
                    SelectionText = "";
                }
            }
        }

        /// <summary>
        /// Shape tag key under which the shape's GUID is stored and looked up.
        /// </summary>
        public const string INLINE_TEXT_SHAPE_GUID = "InlineTextShapeGuid";
        public string ShapeGuid;
        public bool SelectedShapeHasTextBox { get; set; }
        public PowerPointWrappers.EnumsWrapper.PPTSelectionType Type { get; set; }
        public string FullText { get; set; }
        public int SelectionPosition { get; set; }
        public int SelectionLength { get; set; }
        public string SelectionText { get; set; }
        public bool ContainsMelmefenLinkedText { get; set; }
        public LinkInfoSet LinkInfoSet { get; set; }
        public ShapeWrapper Shape { get; private set; }

        #region IDisposable

        public void Dispose()
        {
            if (Shape != null)
                Shape.Dispose();
        }

        #endregion IDisposable
    }
}
