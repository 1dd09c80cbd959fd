/*
 * Offers paste-as-text as a destination option for Excel and entire-row sources, through one
 * lazily built shared instance. IsApplicable runs its rejection checks in order and logs the
 * reason for each failure. Only when every check passes does it defer to the base class with the
 * same arguments.
 */
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities.Helper;
using System.Collections.Generic;
using System.Linq;
using r = MITEZA.Localization.ResourceStrings;

namespace FENDALIO.PowerPointLinking.ApplicablePasteOptions
{
    public class PowerPointPasteAsTextOption: PowerPointBasePasteOption
    {
        /// <summary>
        /// Lock object that guards creation of the shared instance.
        /// </summary>
        private static object _sync = new object();
        #region Singleton
        private static PowerPointPasteAsTextOption _default;

        /// <summary>
        /// Double-checked locking: the unlocked null test skips the lock once the instance exists,
        /// and the second test inside the lock stops two racing threads from each creating one.
        /// </summary>
        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        var temp = new PowerPointPasteAsTextOption();
                        // Makes the constructor's writes visible before the reference is
                        // published, so a thread passing the unlocked check never sees a
                        // half-built instance.
                        System.Threading.Thread.MemoryBarrier();
                        _default = temp;
                    }
                }
            }
        }

        /// <summary>
        /// Lets callers create the instance before its first use through Default.
        /// </summary>
        public static void Initialize()
        {
            EnsureDefault();
        }

        public static PowerPointPasteAsTextOption Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }
        #endregion
        /// <summary>
        /// One list shared by every call to ApplicableSourceTypes, which returns this same object.
        /// </summary>
        private static List<SourceType> s_applicableSourceTypes = new List<SourceType>
        { SourceType.Excel, SourceType.EntireRowSpecial };

        public override DestinationType Type => DestinationType.PasteAsText;

        public override string ButtonLabel => r.PPT_Button_Label_PasteAsTextOption;

        protected override List<SourceType> ApplicableSourceTypes => s_applicableSourceTypes;

        protected override bool IsApplicable(ApplicationWrapper application, 
            SelectionWrapper selection, IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            // Requires exactly one link info whose content can be pasted inline, so an empty array
            // or one with two or more entries fails here.
            if (lis.Length != 1 || !(lis.First().CanPasteAsInlineText()))
            {
                LogNotApplicable("PasteAsTextOption::IsApplicablePPT() - Paste as Text not applicable because more than one cell is selected.");
                return false;
            }

            // On Mso15 only, a non-slide selection that cannot hold text and is not flagged as
            // SmartArt is accepted only when the active pane is in outline view.
            if (!IsSlideSelection(application, selection) && !SelectionSupportsText(selection) &&
                RegistryOfficeSettings.Default.MsoVersion == SystemConfiguration.MsoVersion.Mso15 && 
                !(selection).IsSmartArtShapeButMicrosoftLied)
            {
                // The window and pane wrappers are disposed as soon as the view type has been
                // read.
                using (var wind = application.ActiveWindow)
                using (var pane = wind.ActivePane)
                {
                    if (pane.ViewType != EnumsWrapper.PPTViewType.OutlineView)
                    {
                        LogNotApplicable("PasteAsTextOption::IsApplicablePPT() - Paste as Text not applicable because we are inside a shape that is not TextBox.");
                        return false;
                    }
                }
            }

            if (IsSmartArtShapeMember(selection))
            {
                LogNotApplicable("PasteAsTextOption::IsApplicablePPT() - Paste as Text not applicable because the selection inside a smart art object");
                return false;
            }
            if (IsWordArtShapeMember(selection))
            {
                LogNotApplicable("PasteAsTextOption::IsApplicablePPT() - Paste as Text not applicable because the selection inside a word art object");
                return false;
            }

            if (IsPartialTableSelected(selection))
            {
                LogNotApplicable("PasteAsTextOption::IsApplicablePPT() - Paste as Text not applicable because the selection is multiple cells inside a table.");
                return false;
            }

            if (lis.Length > 1)//Paste as text not available for non contiguous range.
            {
                LogNotApplicable("PasteAsTextOption::IsApplicablePPT() - Paste as Text not applicable because the source is a non-contiguous range.");
                return false;
            }

            // All local checks passed, so the base class makes the final decision.
            return base.IsApplicable(application, selection, sourceTypes, lis);
        }
    }
}
