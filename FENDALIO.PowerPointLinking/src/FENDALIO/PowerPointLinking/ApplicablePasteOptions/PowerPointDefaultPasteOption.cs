/*
 * Provides the singleton default paste option. It is offered when the user's configured default
 * destination is applicable to the clipboard links and current selection, or failing that, when
 * one of the picture, table or text destinations is. For Excel sources, the configured single-cell
 * or range default is looked up in AllValidators and checked through that option's own public
 * IsApplicable. Other sources fall through to trying the picture, table and text options in that
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;
using MITEZA.PowerPointLinking;
using MITEZA.Localization;

namespace FENDALIO.PowerPointLinking.ApplicablePasteOptions
{
    public class PowerPointDefaultPasteOption : PowerPointBasePasteOption
    {
        private static PowerPointDefaultPasteOption _default;
        private static object _sync = new object();

        /// <summary>
        /// Double-checked locking: the lock is taken only while the instance is missing. The memory
        /// barrier makes the constructed object visible to other threads before its reference is
        /// published.
        /// </summary>
        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        PowerPointDefaultPasteOption tmp = new PowerPointDefaultPasteOption();
                        System.Threading.Thread.MemoryBarrier();
                        _default = tmp;
                    }
                }
            }
        }

        /// <summary>
        /// Forces creation of the instance ahead of its first use.
        /// </summary>
        public static void Initialize()
        {
            EnsureDefault();
        }

        public static PowerPointDefaultPasteOption Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        protected override bool IsApplicable(ApplicationWrapper application, SelectionWrapper selection,
            IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            // Only Excel range sources use the configured default. A single link that can paste
            // inline uses the single-cell setting; anything else uses the range setting.
            if (sourceTypes.Contains(SourceType.Excel))
            {
                DestinationType defaultPasteType;
                if (lis != null && lis.Count() == 1 && lis.Any(t => t.CanPasteAsInlineText()))
                {
                    defaultPasteType = PowerPointSettingsHelper.GetDefaultTypeForSingleCell();
                }
                else
                {
                    defaultPasteType = PowerPointSettingsHelper.GetDefaultTypeForRange();
                }

                // A configured Default goes straight to the base check. Looking it up in
                // AllValidators would return this same option and re-enter this method.
                if (defaultPasteType == DestinationType.Default)
                {
                    if (lis == null)
                    {
                        return false;
                    }
                    return base.IsApplicable(application, selection, sourceTypes, lis);
                }
                // The chosen option re-reads the clipboard and selection itself. If it is not
                // applicable, the Excel case falls through to the fallbacks below instead of
                // failing.
                if(AllValidators[defaultPasteType].IsApplicable(application))
                {
                    LogApplicable(
                        string.Format(
                            "PasteDefaultOption::IsApplicablePPT() - Paste applicable because default option {0} is applicable.",
                            defaultPasteType.ToString()));
                    return true;
                }
            }
            // The fallbacks run in picture, table, text order and stop at the first applicable
            // one. Each call repeats the clipboard read and that option's own checks, so this path
            // runs no base check of its own.
            if (PowerPointPasteAsPictureOption.Default.IsApplicable(application))
            {
                LogApplicable(
                    "PasteDefaultOption::IsApplicablePPT() - Paste applicable because source type is not a range, but some other option is available");
                return true;
            }
            if (PowerPointPasteAsTableOption.Default.IsApplicable(application))
            {
                LogApplicable(
                    "PasteDefaultOption::IsApplicablePPT() - Paste applicable because source type is not a range, but some other option is available");
                return true;
            }
            if (PowerPointPasteAsTextOption.Default.IsApplicable(application))
            {
                LogApplicable(
                    "PasteDefaultOption::IsApplicablePPT() - Paste applicable because source type is not a range, but some other option is available");
                return true;
            }

            LogNotApplicable(
                "PasteDefaultOption::IsApplicablePPT() - Paste not applicable because no options are available.");
            return false;
        }

        public override DestinationType Type
        {
            get { return DestinationType.Default; }
        }

        public override string ButtonLabel
        {
            get { return ResourceStrings.PPT_Button_Label_DefaultPasteOption; }
        }


        /// <summary>
        /// All source types pass the list check here. The base check still rejects visualization
        /// selections and pages whenever it is reached.
        /// </summary>
        protected override List<SourceType> ApplicableSourceTypes
        {
            get { return s_allSourceTypes; }
        }
    }
}
