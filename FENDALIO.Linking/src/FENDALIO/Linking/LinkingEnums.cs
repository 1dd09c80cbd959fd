/*
 * Maps destination types to paste activity IDs. PowerPoint and Word have separate switches, and
 * the same destination kind can map to different IDs in each. Any type not listed throws
 * NotImplementedException.
 */
using System;
using FENDALIO.Interfaces;

namespace FENDALIO.Linking
{
	public sealed class LinkingEnums
    {
		public LinkingEnums() 
        {
        }
 	}

    public static class DestinationTypeActivityMapping
    {
        public static string GetPastePPTActivityIDByDestinationType(DestinationType destinationType)
        {
            // Covers the PowerPoint types and ExcelRange; any Word type reaching here throws.
            switch (destinationType)
            {
                case DestinationType.PowerPointPicture:
                    return "PasteRangeAsPicture";
                case DestinationType.PowerPointTable:
                    return "PasteRangeAsTable";
                case DestinationType.PowerPointText:
                    return "PasteRangeAsText";
                case DestinationType.PowerPointDefault:
                    return "PasteRangeAsDefault";
                case DestinationType.ExcelRange:
                    return "PasteRangeAsChart";
                case DestinationType.PowerPointNewChart:
                    return "Needs Command Name";
                default:
                    throw new NotImplementedException("ActivityType not defined for DestinationType " + destinationType.ToString());
            }
        }

        public static string GetPasteWdActivityIDByDestinationType(DestinationType destinationType)
        {
            // Covers the Word types only. WordChart maps to the picture-paste ID for charts, not
            // to a range ID.
            switch (destinationType)
            {
                case DestinationType.WordPicture:
                    return "PasteRangeAsPicture";
                case DestinationType.WordText:
                    return "PasteRangeAsText";
                case DestinationType.WordDefault:
                    return "PasteRangeAsDefault";
                case DestinationType.WordChart:
                    return "PasteChartAsPicture";
                case DestinationType.WordTable:
                    return "PasteRangeAsTable";
                default:
                    // The message names the type that has no mapping.
                    throw new NotImplementedException("ActivityType not defined for DestinationType " + destinationType.ToString());
            }
        }
    }
}
