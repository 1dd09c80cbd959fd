/*
 * Decides whether the picture paste choice is offered for the current selection and link
 * clipboard. It uses the same single lazily created instance and the same dispatch as the other
 * choices: the inherited public IsApplicable reads the clipboard and then calls the override here.
 * PowerPointDefaultPasteOption also tries this choice first in its fallback chain. The override
 * rejects text editing unless every link is a visualization, a SmartArt node, or a partial table
 * selection, and then defers to the base rules.
 */
using System.Collections.Generic;
using System.Linq;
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
    /// Picture paste accepts document-page, visualization and data-connection sources. It is
    /// rejected inside SmartArt and on partial table selections.
    /// </summary>
    public class PowerPointPasteAsPictureOption : PowerPointBasePasteOption
    {
        private static PowerPointPasteAsPictureOption _default;
        private static object _sync = new object();
        /// <summary>
        /// A clipboard whose distinct source types are all in this list passes the base loop.
        /// Adding, for example, a Dataset or Filter link makes the whole clipboard fail.
        /// </summary>
        private static List<SourceType> s_applicableSourceTypesPPT = new List<SourceType>()
        {
            SourceType.Excel,
            SourceType.Visualization,
            SourceType.DataConnection
        };

        /// <summary>
        /// Same double-checked singleton pattern as the other paste choices.
        /// </summary>
        private static void EnsureDefault()
        {
            // The unlocked check lets every call after the first skip the lock; the locked recheck
            // keeps racing threads from building two instances.
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        PowerPointPasteAsPictureOption tmp = new PowerPointPasteAsPictureOption();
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
        /// PowerPointDefaultPasteOption calls IsApplicable on this instance, which reads the
        /// clipboard again through the public overload.
        /// </summary>
        public static PowerPointPasteAsPictureOption Default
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
            get { return ResourceStrings.PPT_Button_Label_PasteAsPictureOption; }
        }

        protected override List<SourceType> ApplicableSourceTypes
        {
            get { return s_applicableSourceTypesPPT; }
        }

        protected override bool IsApplicable(ApplicationWrapper application, SelectionWrapper selection,
            IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            // The base class's private overload has already returned on a null link array, so
            // lis.Any below runs on a real array.
            if (selection.Type == PPTSelectionType.PPTSelectionText && !selection.IsSmartArtShapeButMicrosoftLied)
            {
                // A text selection blocks picture paste only when at least one link is not a
                // visualization; a clipboard holding only visualizations can still go in as a
                // picture while editing text.
                if (lis.Any(p => p.SourceType != SourceType.Visualization))
                {
                    using (DocumentWindowWrapper activeWindow = application.ActiveWindow)
                    using (PaneWrapper activePane = activeWindow.ActivePane)
                    {
                        // The outline pane is exempt, so text editing there does not reject and
                        // falls through to the later checks.
                        if (activePane.ViewType != PPTViewType.PPTViewOutline)
                        {
                            LogNotApplicable(
                                "PasteAsPictureOption::IsApplicablePPT() - Paste as Picture not applicable because the selection is Text (inside a shape or table)");
                            return false;
                        }
                    }
                }
            }
            // A SmartArt node shows up as a shape selection with a child shape range, so it is
            // tested apart from the text case above.
            if (IsSmartArtShapeMember(selection))
            {
                LogNotApplicable(
                    "PasteAsPictureOption::IsApplicablePPT() - Paste as Picture not applicable because the selection inside a smart art object");
                return false;
            }
            // Only a partial cell selection rejects. For example, 5 of 12 cells selected in a 3x4
            // table rejects, but a whole table shape with no cells selected counts 0 and passes,
            // unlike chart paste.
            if (IsPartialTableSelected(selection))
            {
                LogNotApplicable(
                    "PasteAsPictureOption::IsApplicablePPT() - Paste as Picture not applicable because the selection is multiple cells inside a table");
                return false;
            }
            // The base then applies the visualization-page, slide-sorter, active-slide and
            // source-type rules.
            return base.IsApplicable(application, selection, sourceTypes, lis);
        }
    }
}
