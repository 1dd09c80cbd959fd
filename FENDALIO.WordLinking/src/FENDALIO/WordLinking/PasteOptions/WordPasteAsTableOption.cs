/*
 * Decides whether a linked Excel range can be pasted as a Word table, and whether the paste would
 * go into an existing table. One lazily created instance is shared. Each pass of the IsApplicable
 * override sets _isPasteInto before any rejection. ButtonLabel, IsPasteInto and CanPasteInto
 * therefore report the most recent check made through this shared instance, by any caller.
 */
using System.Collections.Generic;
using FENDALIO.Interfaces;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using MITEZA.Localization;
using System.Threading;
using FENDALIO.Linking;

namespace FENDALIO.WordLinking.PasteOptions
{
    public class WordPasteAsTableOption : WordBasePasteOption
    {
        static object _sync = new object();
        static WordPasteAsTableOption _default;

        static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        WordPasteAsTableOption defaultOption = new WordPasteAsTableOption();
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

        public static WordPasteAsTableOption Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }
        /// <summary>
        /// Only Excel sources can become a Word table.
        /// </summary>
        static List<SourceType> s_applicableSourceTypes = new List<SourceType>() { SourceType.Excel };

        /// <summary>
        /// Stays set even when the option is then rejected, and keeps its old value when a check
        /// stops before reaching the override.
        /// </summary>
        bool _isPasteInto;

        public override DestinationType Type
        {
            get { return DestinationType.WordTable; }
        }

        public override string ButtonLabel
        {
            get
            {
                return _isPasteInto ? ResourceStrings.Word_Button_Label_PasteIntoTableOption : ResourceStrings.Word_Button_Label_PasteAsTableOption;
            }
        }

        public bool IsPasteInto
        {
            get { return _isPasteInto; }
        }

        protected override List<SourceType> ApplicableSourceTypes { get { return s_applicableSourceTypes; } }  // Used by base to determine if option is applicable

        protected override bool IsApplicable(ApplicationWrapper application, SelectionWrapper selection, IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            using (var selectionCells = selection.Cells)
            {
                // Paste-into applies when the selection is in a table and is a column or a single
                // cell, or when the selected rows cover the whole table. The non-short-circuit |
                // always runs IsEntireTableSelected. For example, a caret in one cell gives
                // Cells.Count 1, so the flag is true.
                _isPasteInto = (selection.IsWithinTable && (selection.Type == WordSelectionType.wdSelectionColumn || selectionCells.Count == 1))
						| IsEntireTableSelected(selection);
            }

            // More than one LinkInfo means a non-contiguous source. For example, two links are
            // rejected.
            if (lis.Length > 1)
            {
                LogNotApplicable("PasteAsWordTableOption::IsApplicableWord() - Paste as Word Table not applicable because the source is a non-contiguous range.");
                return false;
            }

            // Only non-shape selections are tested here. Any shape in their ShapeRange means the
            // caret is inside a shape, so the paste is rejected.
            if (selection.Type != WordSelectionType.wdSelectionInlineShape && selection.Type != WordSelectionType.wdSelectionShape)
            {
                using (var destinationShapeRange = selection.ShapeRange)
                {
                    if (destinationShapeRange.Count > 0)
                    {
                        LogNotApplicable("PasteAsWordTableOption::IsApplicableWord() - Paste as Word Table not applicable because the selection type is inside a shape.");
                        return false;
                    }
                }
            }

            return base.IsApplicable(application, selection, sourceTypes, lis); // test all others options
        }

        /// <summary>
        /// The result of IsApplicable is ignored. If the clipboard has no data, there is no open
        /// window, or an exception is caught, the override is not reached and the previous flag is
        /// returned.
        /// </summary>
        public bool CanPasteInto(ApplicationWrapper app)
        {
            IsApplicable(app);
            return IsPasteInto;
        }
    }
}
