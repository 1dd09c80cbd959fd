using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Settings;
using System;

namespace MITEZA.WordLinking
{
    public class WordSettingsHelper
    {
        public static DestinationType GetDefaultLinkTypeAsPerSourceObject(LinkInfo linkInfos, DestinationType destType)
        {
            // Only a range source with no destination type yet gets a default; any other source
            // type, or a type already chosen, is returned unchanged.
            if (destType.Equals(DestinationType.None) && linkInfos.SourceType.Equals(SourceType.ExcelRange))
            {
                // A single cell and a multi-cell range read separate settings, so the two can
                // default to different link types.
                if (linkInfos.IsSingleCellRange())
                {
                    destType = ToDestinationType(CoreSettings.Instance.DefaultLinkTypeForSingleCell);
                }
                else
                {
                    destType = ToDestinationType(CoreSettings.Instance.DefaultLinkTypeForRange);
                }
            }

            return destType;
        }

        /// <summary>
        /// This method is only needed because we have a hardcoded object 'Table' in the settings, but never
        /// added that value to the enum! By not changing the enum, we don't break backcompat on the setting.
        /// We also therefore can't change 'Table' to 'TextBox' yet either.
        /// </summary>
        private static DestinationType ToDestinationType(string destinationType)
        {
            // A stored "Table" has no enum member and is read as TextBox, so older settings still
            // parse.
            if (destinationType == "Table")
            {
                destinationType = DestinationType.TextBox.ToString();
            }

            var result = DestinationType.None;
            // The TryParse result is ignored; an unknown or empty setting leaves None (TryParse
            // also sets its out value to the default on failure), which callers see as no default.
            Enum.TryParse(destinationType, out result);
            return result;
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
