/*
 * Decides whether the chart paste choice is offered for the current selection and link clipboard.
 * One lazily created instance, reached through Default and listed in the base class's
 * AllValidators map, is asked through the inherited public IsApplicable. That method reads the
 * clipboard and then calls the override here. The override rejects on the shape of the selection
 * first, then hands off to the base checks for view, active slide and source types.
 */
using System.Collections.Generic;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;
using MITEZA.Localization;
using PPTSelectionType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTSelectionType;
using PPTViewType = FENDALIO.PowerPointWrappers.EnumsWrapper.PPTViewType;

namespace FENDALIO.PowerPointLinking.ApplicablePasteOptions
{
    /// <summary>
    /// Chart paste accepts document-page sources only. It is rejected while editing text outside
    /// the outline pane, inside SmartArt, or on any table, whether whole or partly selected.
    /// </summary>
    public class PowerPointPasteAsChartOption : PowerPointBasePasteOption
    {
        private static PowerPointPasteAsChartOption _default;
        private static object _sync = new object();
        /// <summary>
        /// Only SourceType.Excel is listed, so a clipboard that mixes an Excel link with any other
        /// kind of link fails the base source-type loop.
        /// </summary>
        private static List<SourceType> s_applicableSourceTypesPPT = new List<SourceType>()
        {
            SourceType.Excel
        };

        /// <summary>
        /// Same double-checked singleton pattern as the other paste choices.
        /// </summary>
        private static void EnsureDefault()
        {
            // The unlocked check lets every call after the first skip the lock.
            if (_default == null)
            {
                lock (_sync)
                {
                    // Rechecked under the lock so that two threads that both saw null still build
                    // only one instance.
                    if (_default == null)
                    {
                        PowerPointPasteAsChartOption tmp = new PowerPointPasteAsChartOption();
                        System.Threading.Thread.MemoryBarrier();
                        _default = tmp;
                    }
                }
            }
        }

        public static void Initialize()
        {
            EnsureDefault();
        }

        /// <summary>
        /// Both the AllValidators map and PowerPointDefaultPasteOption reach this choice through
        /// this property, so they share the same instance.
        /// </summary>
        public static PowerPointPasteAsChartOption Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        public override DestinationType Type
        {
            get { return DestinationType.Chart; }
        }

        public override string ButtonLabel
        {
            get { return ResourceStrings.PPT_Button_Label_PasteAsChartOption; }
        }

        protected override List<SourceType> ApplicableSourceTypes
        {
            get { return s_applicableSourceTypesPPT; }
        }

        protected override bool IsApplicable(ApplicationWrapper application, SelectionWrapper selection,
            IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            // A text-cursor selection rejects unless the selection wrapper flags it as SmartArt or
            // the active pane is the outline view; in those two cases control moves on to the
            // checks below.
            if (selection.Type == PPTSelectionType.PPTSelectionText && !selection.IsSmartArtShapeButMicrosoftLied)
            {
                using (DocumentWindowWrapper activeWindow = application.ActiveWindow)
                using (PaneWrapper activePane = activeWindow.ActivePane)
                {
                    if (activePane.ViewType != PPTViewType.PPTViewOutline)
                    {
                        LogNotApplicable(
                            "PasteAsChartOption::IsApplicablePPT() - Paste as Chart not applicable because the selection is Text (inside a shape or table)");
                        return false;
                    }
                }
            }
            // A SmartArt node is reported as a shape selection with a child shape range, so the
            // text check above does not catch it.
            if (IsSmartArtShapeMember(selection))
            {
                LogNotApplicable(
                    "PasteAsChartOption::IsApplicablePPT() - Paste as Chart not applicable because the selection inside a smart art object");
                return false;
            }
            // Unlike picture paste, chart paste also rejects a whole selected table, not just a
            // partial cell selection.
            if (IsPartialTableSelected(selection) || IsTableSelected(selection))
            {
                LogNotApplicable(
                    "PasteAsChartOption::IsApplicablePPT() - Paste as Chart not applicable because the selection is multiple cells inside a table.");
                return false;
            }

            // Reached only when no selection rule rejected. The base still turns down
            // visualization pages and selections, a slide-sorter view, an empty selection with no
            // active slide, and any source type other than Excel.
            return base.IsApplicable(application, selection, sourceTypes, lis);
        }
    }
}
