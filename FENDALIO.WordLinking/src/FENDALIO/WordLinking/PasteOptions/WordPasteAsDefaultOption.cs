/*
 * Decides whether the default paste menu item applies, using one lazily created shared instance.
 * For Excel sources it reads the configured default destination type, using the single-cell
 * setting or the range setting. A specific configured type is delegated to that option's own
 * validator. A configured Default is settled by the base rules alone. When the source is not
 * Excel, or the configured option rejects the paste, the item is still offered if the picture,
 * table or text option applies. Each delegated check reads the clipboard and the active Word
 * selection again.
 */
using FENDALIO.Interfaces;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Linking;
using FENDALIO.Logging;
using FENDALIO.WordWrappers;
using MITEZA.Localization;
using MITEZA.WordLinking;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace FENDALIO.WordLinking.PasteOptions
{
    public class WordPasteAsDefaultOption : WordBasePasteOption
    {
        static object _sync = new object();
        static WordPasteAsDefaultOption _default;

        /// <summary>
        /// Double-checked creation. The outer null test skips the lock once the instance exists.
        /// The inner test under _sync stops two threads that both saw null from building two
        /// instances. The memory barrier makes the constructed object's writes visible before
        /// _default becomes non-null to threads that never take the lock.
        /// </summary>
        static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        WordPasteAsDefaultOption defaultOption = new WordPasteAsDefaultOption();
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

        public static WordPasteAsDefaultOption Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        public override DestinationType Type
        {
            get { return DestinationType.Default; }
        }

        public override string ButtonLabel
        {
            get { return ResourceStrings.Word_Button_Label_DefaultPasteOption; }
        }

        /// <summary>
        /// Accepts every listed source type, so the base source-type test never rejects this
        /// option.
        /// </summary>
        protected override List<SourceType> ApplicableSourceTypes
        {
            get { return s_allSourceTypes; }
        }

        protected override bool IsApplicable(ApplicationWrapper application, SelectionWrapper selection, IEnumerable<SourceType> sourceTypes, LinkInfo[] lis)
        {
            DestinationType dt;
            // One LinkInfo that can paste as inline text uses the single-cell setting. Two links
            // use the range setting, even if both could paste inline.
            if (sourceTypes.Contains(SourceType.Excel))
            {
                if (lis.Count() == 1 && lis.Any(t => t.CanPasteAsInlineText()))
                {
                    dt = WordSettingsHelper.GetDefaultTypeForSingleCell();
                }
                else
                {
                    dt = WordSettingsHelper.GetDefaultTypeForRange();
                }

                // If the configured option's full check fails, this method does not return here;
                // it falls through to the picture, table and text checks below.
                if (dt != DestinationType.Default)
                {
                    if (AllValidators[dt].IsApplicable(application))
                    {
                        LogApplicable(string.Format("PasteDefaultOption::IsApplicableWord() - Paste applicable because default option {0} is applicable.", dt.ToString()));
                        return true;
                    }
                }
                else
                {
                    if (lis == null)
                    {
                        return false;
                    }
                    // With Default configured, the result of the base rules is final and the
                    // fallback options are not tried.
                    return base.IsApplicable(application, selection, sourceTypes, lis);
                }
            }

            // The fallbacks are tried in the order picture, table, text, and the first that
            // applies wins. The table option accepts only Excel sources and the text option only
            // Excel, Visio and Project, so for other sources the picture option mostly decides.
            if (WordPasteAsPictureOption.Default.IsApplicable(application))
            {
                LogApplicable("PasteDefaultOption::IsApplicableword() - Paste applicable because source type is not a range, but Paste as Picture is available");
                return true;
            }

            if (WordPasteAsTableOption.Default.IsApplicable(application))
            {
                LogApplicable("PasteDefaultOption::IsApplicableword() - Paste applicable because source type is not a range, but some other option is available");
                return true;
            }

            if (WordPasteAsTextOption.Default.IsApplicable(application))
            {
                LogApplicable("PasteDefaultOption::IsApplicableword() - Paste applicable because source type is not a range, but some other option is available");
                return true;
            }

            LogNotApplicable("PasteDefaultOption::IsApplicableword() - Paste not applicable because no options are available.");
            return false;
        }
    }
}
