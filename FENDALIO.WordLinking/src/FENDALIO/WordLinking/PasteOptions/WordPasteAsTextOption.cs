using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using MITEZA.Localization;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FENDALIO.Linking;

namespace FENDALIO.WordLinking.PasteOptions
{
    public class WordPasteAsTextOption : WordBasePasteOption
    {
        static object _sync = new object();
        static WordPasteAsTextOption _default;

        static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        WordPasteAsTextOption defaultOption = new WordPasteAsTextOption();
                        Thread.MemoryBarrier();
                        _default = defaultOption;
                    }
                }
            }
        }

        public static void Initialize()
        {
            EnsureDefault();
        }

        public static WordPasteAsTextOption Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }
		
		public override DestinationType Type
        {
            get { return DestinationType.Text; }
        }

        public override string ButtonLabel
        {
            get { return ResourceStrings.Word_Button_Label_PasteAsTextOption; }
        }

        static List<SourceType> s_applicableSourceTypesPPT = new List<SourceType>() { SourceType.Excel, SourceType.Visio, SourceType.Project };
        /// <summary>
        /// Only Excel, Visio and Project links can be pasted as text.
        /// </summary>
        protected override List<SourceType> ApplicableSourceTypes { get { return s_applicableSourceTypesPPT; } }  // Used by base to determine if option is applicable

        protected override bool IsApplicable(ApplicationWrapper application, SelectionWrapper selection, IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            using (var shapesWrapper = selection.ShapeRange)
            {
                int numShapes = 0;
                // Inside the footnote or endnote pane the shape count is not reliable, so it is
                // left at 0.
                if (selection.IsInFootnoteEndnotePane == false) // In Footnote pane ShapeRange returns non null, but count = 8 garbage.
                {
                    if (selection.Type == WordSelectionType.wdSelectionInlineShape)
                    {
                        using (InlineShapesWrapper inlineShapes = selection.InlineShapes)
                        {
                            // For an inline shape selection numShapes stays 0, and the inline case
                            // is handled further down by PasteAsTextOnInlineShapePossible.
                            int nInlineShapes = inlineShapes.Count;
                        }
                    }
                    else
                    {
                        numShapes = shapesWrapper.Count;
                    }
                }
                int numTables = 0;
                TablesWrapper tables;
                // TryGetTables can fail. When it does, numTables stays 0 and the table checks
                // below are skipped.
                if (selection.TryGetTables(out tables))
                {
                    using (tables)
                    {
                        numTables = tables.Count;
                    }
                }

                // Pasting as text needs exactly one link, and that link must be able to paste as
                // inline text.
                if (lis.Count() != 1 || !lis.Any(t => t.CanPasteAsInlineText()))
                {
                    LogNotApplicable("PasteAsTextOption::IsApplicableWord() - Paste as Text not applicable because more than one cell is selected.");
                    return false;
                }
                if (numShapes > 0)	//only inlineshape returns 0
                {
					/*Check shape handled case not pasted properly by Word as inline shape.
						1. Paste excel range on Word document(Will be pasted as inline shape)			// I created this paste link first inline shape and i it is ok
						2. Now select shape and copy it						// I copy (ctrl + c) that pasted link at inline shape
						3. Select the text  								// I select area on the left just next to shape border (make sure that selection is in text versus at shape border level)
						4. And do paste as text
						5. You will notice that paste as text option disabled.	//NOT TRUE WITH PEPARED WORD CORD, BECAUSE ACTUALLY AT INLINE SHAPE.
					*/
                    using (FloatingShapeWrapper lastSelectedShape = shapesWrapper[numShapes - 1])
                    {
                        // A caret inside a shape means the text goes into the shape. Only text
                        // boxes and autoshapes can take that text.
                        if (selection.Type == WordSelectionType.wdSelectionIP)
                        {
                            //Ensure textbox & autoshape are consuming paste as text properly
                            if (lastSelectedShape.Type == ShapeType.TextBox || lastSelectedShape.Type == ShapeType.AutoShape)
                            {
                                LogApplicable("PasteAsTextOption::IsApplicableWord() - Paste as Text applicable because we are inside a TextBox or AutoShape.");
                                return true;
                            }
                            LogNotApplicable("PasteAsTextOption::IsApplicableWord() - Paste as Text not applicable because we are inside a shape, but it is not a TextBox or an AutoShape.");
                            return false;
                        }
                        if (lastSelectedShape.Type == ShapeType.SmartArt)
                        {
                            LogNotApplicable("PasteAsTextOption::IsApplicableWord() - Paste as Text not applicable because we have selected SmartArt object which doesn't support text.");
                            return false;
                        }
                    }
                }

                // Only an inline shape can be the target here. Pictures and linked pictures allow
                // the paste, and every other inline type blocks it.
                if (selection.Type == WordSelectionType.wdSelectionInlineShape && numShapes == 0) // test last inline shape
                {
                    bool inlineShapePastePossible = PasteAsTextOnInlineShapePossible(selection);
                    if (!inlineShapePastePossible)
                    {
                        LogNotApplicable("PasteAsTextOption::IsApplicableWord() - Paste as Text not applicable because we have selected an object such as Clip Art which doesn't support text.");
                        return false;
                    }
                }
				
				/*Check selection column type cases not paste as text properly - Bug 2177-286-1114.
					1. Copy excel range and paste it in Word as column cut(selection type column)
					2. Copy the pasted link from Word
					3. Paste it in Word as text(No text will be pasted)
					4. In fact we should be able to paste as text
				*/
                if (selection.Type == WordSelectionType.wdSelectionColumn || selection.Type == WordSelectionType.wdSelectionNormal || selection.Type == WordSelectionType.wdSelectionRow)
                {
                    //Important to check not when the task pane is open, so use the Word selection object.
                    if (numTables >= 1) //In word selection can be with in table, so if user click on the down of the column it will pass this check
                    {
                        using (RangeWrapper destinationRange = selection.Range)
                        {
                            using (TablesWrapper selectionTables = selection.Tables) //Important to handle clip column this the only have view of only one table in case of column select
                            {
                                using (TableWrapper firstTable = selectionTables[0])
                                {
                                    using (RangeWrapper firstTableRange = firstTable.Range)
                                    {
                                        // In a column, normal or row selection, the paste is
                                        // refused when more than one table is involved, or when
                                        // the selection reaches outside its single table.
                                        if (numTables > 1 || (numTables == 1 && (destinationRange.InRange(firstTableRange) == false)))
                                        {
                                            LogNotApplicable("PasteAsTextOption::IsApplicableWord() - Paste as Text not applicable because we are inside a table and selection type is column.");
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The base check also checks the source types, quick parts, text boxes, and a
            // selection just outside a table.
            return base.IsApplicable(application, selection, sourceTypes, lis); // test all others options
        }

        /// <summary>
        /// Check if the last selected inline shape selected and PT can be work with it.
        /// To check it we need to check the last inline shape selected at Activetask pane if there is a cord that supports it in this case the task pane will be enable(Cords on all type of object except for inline objects(those that occupy space in the text)).
        /// Supported type are image and text box.
        /// </summary>
        /// <param name="selection"></param>
        /// <returns></returns>
        private bool PasteAsTextOnInlineShapePossible(SelectionWrapper selection)
        {
            // Only the last selected inline shape is checked. An empty inline shape collection
            // gives false.
            using (InlineShapesWrapper selectedInlineShape = selection.InlineShapes)
            {
                int inlineShapeCount = selectedInlineShape.Count;
                if (inlineShapeCount > 0)
                {
                    using (InlineShapeWrapper lastInlineShape = selectedInlineShape[inlineShapeCount - 1])
                    {
                        switch (lastInlineShape.Type)
                        {
                            //PT not support others inline type than image and text box
                            case WordInlineShapeType.Picture:
                            case WordInlineShapeType.PictureHorizontalLine:
                            case WordInlineShapeType.LinkedPicture:
                                return true;
                        }
                    }
                }
                return false;
            }
        }
    }
}
