/*
 * Decides whether the Word paste-as-picture menu option is offered, based on the clipboard's link
 * source types and the current selection. One shared instance is created lazily and exposed
 * through Default, which the base class reads while building AllValidators. The IsApplicable
 * override first turns the option off when the selection sits inside a floating shape or its last
 * shape is a diagram, then hands over to the base checks.
 */
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using MITEZA.Localization;
using System.Collections.Generic;
using System.Threading;

namespace FENDALIO.WordLinking.PasteOptions
{
    public class WordPasteAsPictureOption : WordBasePasteOption
    {
        static object _sync = new object();
        static WordPasteAsPictureOption _default;

        /// <summary>
        /// Double-checked locking. The outer null test skips the lock once the instance exists, and
        /// the inner test stops a second instance when two threads both saw null. The memory
        /// barrier makes the constructor's writes visible before _default is published.
        /// </summary>
        static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        WordPasteAsPictureOption defaultOption = new WordPasteAsPictureOption();
                        Thread.MemoryBarrier();
                        _default = defaultOption;
                    }
                }
            }
        }

        /// <summary>
        /// Lets startup code create the instance ahead of time without reading it.
        /// </summary>
        public static void Initialize()
        {
            EnsureDefault();
        }

        public static WordPasteAsPictureOption Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        public override DestinationType Type
        {
            get { return DestinationType.Picture; }
        }

        public override string ButtonLabel
        {
            get { return ResourceStrings.Word_Button_Label_PasteAsPictureOption; }
        }

        /// <summary>
        /// Any link whose source type is not in this list makes the base check return false.
        /// </summary>
        static List<SourceType> s_applicableSourceTypesPPT = new List<SourceType>() { SourceType.Excel, SourceType.Visio, SourceType.Project };
        protected override List<SourceType> ApplicableSourceTypes
        {
            get { return s_applicableSourceTypesPPT; }
        }
        protected override bool IsApplicable(ApplicationWrapper application, SelectionWrapper selection, IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            //handle special case for shape inside a shape
            using (var shapeRange = selection.ShapeRange)
            {
                // Stays 0 for caret, inline-shape and footnote-pane selections, so the shape
                // checks below are skipped for them.
                int numShapes = 0;
                // Caret and inline-shape selections are not counted as floating shapes. Footnote
                // panes are excluded because the count there is not reliable.
                if (selection.IsInFootnoteEndnotePane == false && // In Footnote pane ShapeRange returns non null, but count = 8 garbage.
                    selection.Type != WordSelectionType.wdSelectionIP && selection.Type != WordSelectionType.wdSelectionInlineShape)
                {
                    numShapes = shapeRange.Count;
                }

                if (numShapes > 0)
                {
                    // A floating shape that is found but not selected as a shape means the caret
                    // is inside it, so pasting as a picture is blocked.
                    if (selection.Type != WordSelectionType.wdSelectionInlineShape && selection.Type != WordSelectionType.wdSelectionShape)
                    {
                        LogNotApplicable("PasteAsPictureOption::IsApplicableWord() - Paste as Picture not applicable because the selection is inside a shape that is not a table.");
                        return false;
                    }

                    // Only the last shape in the range is checked. With two shapes that is index
                    // 1.
                    using (FloatingShapeWrapper lastSelectedShape = shapeRange[numShapes - 1])
                    {
                        if (lastSelectedShape.Type == ShapeType.Diagram)
                        {
                            LogNotApplicable("PasteAsPictureOption::IsApplicableWord() - Paste as Picture not applicable because the selection is inside a diagram (Office 2k3).");
                            return false;
                        }
                    }
                }
            }

            // Runs only when the shape checks pass.
            return base.IsApplicable(application, selection, sourceTypes, lis); // test all others options
        }
    }
}
