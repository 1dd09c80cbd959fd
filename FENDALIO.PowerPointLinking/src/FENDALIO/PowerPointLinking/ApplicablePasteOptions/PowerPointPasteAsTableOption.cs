/*
 * Provides the singleton table paste option and the IsPasteInto test, which tells whether a paste
 * would land inside an existing table. Its IsApplicable applies rejections based on link count and
 * selection shape, then chains to the base check, which limits sources to Excel through
 * s_applicableSourceTypes.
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
    /// Table paste accepts one Excel range link only, because several links mean a non-contiguous
    /// range. Text editing is allowed only inside a table; SmartArt shape selections are rejected.
    /// </summary>
    public class PowerPointPasteAsTableOption : PowerPointBasePasteOption
    {
        private static PowerPointPasteAsTableOption _default;
        private static object _sync = new object();
        private static List<SourceType> s_applicableSourceTypes = new List<SourceType>()
        {
            SourceType.Excel
        };

        /// <summary>
        /// Uses the same lazily created, lock-guarded singleton pattern as the default option. The
        /// barrier orders construction before publication.
        /// </summary>
        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        PowerPointPasteAsTableOption tmp = new PowerPointPasteAsTableOption();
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

        public static PowerPointPasteAsTableOption Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        public override DestinationType Type
        {
            get { return DestinationType.Table; }
        }

        public override string ButtonLabel
        {
            get { return ResourceStrings.PPT_Button_Label_PasteAsTableOption; }
        }

        /// <summary>
        /// Returns true when the text caret sits in a table shape, or when a shapes selection
        /// covers part of a table's cells. Selecting a whole table, or none of its cells, returns
        /// false, and so does a null application.
        /// </summary>
        public static bool IsPasteInto(ApplicationWrapper application)
        {
            if (application == null)
            {
                return false;
            }
            using (DocumentWindowWrapper activeWindow = application.ActiveWindow)
            using (SelectionWrapper selection = activeWindow.Selection)
            {
                // For a caret selection, only the last shape's table can produce true. Any text
                // selection outside a table yields false.
                if (selection.Type == PPTSelectionType.PPTSelectionText)
                {
                    if (selection.HasShapeRange())
                    {
                        using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                        using (ShapeWrapper shape = shapeRange[shapeRange.Count - 1])
                        {
                            if (shape.HasTable)
                            {
                                return true;
                            }
                        }
                    }
                    if (selection.IsSmartArtShapeButMicrosoftLied)
                    {
                        return false;
                    }
                    using (DocumentWindowWrapper currentWindow = application.ActiveWindow)
                    using (PaneWrapper activePane = currentWindow.ActivePane)
                    {
                        if (activePane.ViewType == PPTViewType.PPTViewOutline)
                        {
                            return false;
                        }
                    }
                    return false;
                }

                // Non-text selections defer to IsPartialTableSelected, which itself requires a
                // shapes selection.
                return IsPartialTableSelected(selection);
            }
        }

        protected override List<SourceType> ApplicableSourceTypes
        {
            get { return s_applicableSourceTypes; }
        }

        /// <summary>
        /// These rejections run before the base check so that their specific reasons are logged.
        /// Only when none of them applies do the base visualization, empty-selection and
        /// source-type checks run.
        /// </summary>
        protected override bool IsApplicable(ApplicationWrapper application, SelectionWrapper selection,
            IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            // More than one link is refused; for example, two links give a Length of 2 and fail
            // here.
            if (lis.Length > 1)
            {
                LogNotApplicable(
                    "PasteAsPowerPointTableOption::IsApplicablePPT() - Paste as PowerPoint Table not applicable because the source is a non-contiguous range.");
                return false;
            }
            // A caret outside a table is refused, except when the selection is flagged as SmartArt
            // or the outline pane is active. Those cases go on to the base check.
            if (selection.Type == PPTSelectionType.PPTSelectionText)
            {
                if (!SelectionHasTable(selection) && !selection.IsSmartArtShapeButMicrosoftLied)
                {
                    using (DocumentWindowWrapper activeWindow = application.ActiveWindow)
                    using (PaneWrapper activePane = activeWindow.ActivePane)
                    {
                        if (activePane.ViewType != PPTViewType.PPTViewOutline)
                        {
                            LogNotApplicable(
                                "PasteAsPowerPointTableOption::IsApplicablePPT() - Paste into PowerPoint Table not applicable because the selection is inside a Shape that is not a PowerPoint table.");
                            return false;
                        }
                    }
                }
            }
            else if (IsSmartArtShapeMember(selection))
            {
                LogNotApplicable(
                    "PasteAsPowerPointTableOption::IsApplicablePPT() - Paste as PowerPoint Table not applicable because the selection inside a smart art object");
                return false;
            }

            return base.IsApplicable(application, selection, sourceTypes, lis);
        }

        /// <summary>
        /// Looks only at the last shape of the selected range, matching the other helpers. A
        /// selection with no shape range gives false.
        /// </summary>
        private bool SelectionHasTable(SelectionWrapper selection)
        {
            bool hasTable = false;
            if (selection.HasShapeRange())
            {
                using (ShapeRangeWrapper shapeRange = selection.ShapeRange)
                {
                    int lastSelectedShapeIndex = shapeRange.Count - 1;
                    using (ShapeWrapper lastSelectedShape = shapeRange[lastSelectedShapeIndex])
                    {
                        hasTable = lastSelectedShape.HasTable;
                    }
                }
            }
            return hasTable;
        }
    }
}
