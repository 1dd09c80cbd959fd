/*
 * Chooses the default destination type for pasting a link from the source type, the user's
 * settings and what is selected in PowerPoint. The settings are consulted only for Excel cell
 * sources with KeepSourceFormatting requested. Any Text result is then forced to Native when a
 * whole table is selected together with part of a table or with text.
 */
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.PowerPointWrappers;
using static FENDALIO.PowerPointWrappers.EnumsWrapper;
using FENDALIO.Settings;
using System;

namespace MITEZA.PowerPointLinking
{
    public class PowerPointSettingsHelper
    {
        public static DestinationType GetDefaultLinkTypeAsPerSourceObject(LinkInfo linkInfos, DestinationType destType, SelectionWrapper selection)
        {
            var selectionHasFullTable = FENDALIO.PowerPointLinking.ApplicablePasteOptions.PowerPointBasePasteOption.IsTableSelected(selection);
            var selectionHasPartialTable = FENDALIO.PowerPointLinking.ApplicablePasteOptions.PowerPointBasePasteOption.IsPartialTableSelected(selection);
            var iSTextRangeFormatSelected = selection.Type == PPTSelectionType.ppSelectionText;

            // Every other requested type falls through unchanged to the Text check at the end.
            if (destType == DestinationType.KeepSourceFormatting)
            {
                using (var application = selection.Application)
                {
                    if (linkInfos.SourceType == SourceType.ExcelCell)
                    {
                        if (linkInfos.CanPasteAsInlineText())
                        {
                            destType = ToDestinationType(CoreSettings.Instance.DefaultLinkTypeForSingleCell);
                            if (selectionHasFullTable)
                            {
                                // With a full table selected, the single-cell default is
                                // overridden: a partial table or a text selection gives Native,
                                // and so does a Text default.
                                if (selectionHasPartialTable || iSTextRangeFormatSelected)
                                    return DestinationType.Native;

                                if (!selectionHasPartialTable && destType == DestinationType.Text)
                                    return DestinationType.Native;
                            }


                            // A text selection gives Text only when the paste-as-text option
                            // applies to the application.
                            if (iSTextRangeFormatSelected && FENDALIO.PowerPointLinking.ApplicablePasteOptions.PowerPointPasteAsTextOption.Default.IsApplicable(application))
                                return DestinationType.Text;

                        }
                        else
                        {
                            // For a range, the same table-and-text selection gives Native;
                            // otherwise the range setting decides.
                            if (selectionHasFullTable && (selectionHasPartialTable || iSTextRangeFormatSelected))
                                return DestinationType.Native;

                            destType = ToDestinationType(CoreSettings.Instance.DefaultLinkTypeForRange);
                        }
                    }
                }
            }

            // This applies to every Text result, so a Text setting read above with a full table
            // plus partial or text selection still becomes Native.
            if (destType == DestinationType.Text)
            {
                if (selectionHasFullTable && (selectionHasPartialTable || iSTextRangeFormatSelected))
                {
                    return DestinationType.Native;
                }
            }
            return destType;
        }

        private static DestinationType ToDestinationType(string destinationType)
        {
            // The setting value "Table" means Native; other values must match an enum name
            // exactly, because this TryParse overload is case-sensitive.
            if (destinationType == "Table")
                destinationType = DestinationType.Native.ToString();

            var type = DestinationType.KeepSourceFormatting;
            Enum.TryParse(destinationType, out type);
            return type;
        }

        public static DestinationType GetDefaultTypeForSingleCell()
        {
            return ToDestinationType(CoreSettings.Instance.DefaultLinkTypeForSingleCell);
        }

        public static DestinationType GetDefaultTypeForRange()
        {
            return ToDestinationType(CoreSettings.Instance.DefaultLinkTypeForRange);
        }
    }
}
