/*
 * Presentation counterparts of the spreadsheet tables. The first gives readable member names to
 * built-in PowerPoint control identifier strings. The second is a set of integer command numbers
 * taken from PowerPointCommandIds constants rather than written inline. Some identifier strings
 * are the same as spreadsheet ones, such as FontSizeIncrease and PasteSpecialDialog, so only the
 * containing class tells which application a value is meant for.
 */
using System.Collections.Generic;

namespace FENDALIO.Interfaces
{
   public static class PowerPointidMso
    {
        // Addin: Natives
        public static readonly string NativePowerPointAddSection = "SectionAdd";
        public static readonly string NativePowerPointDecreaseFontSize = "FontSizeDecrease";
        public static readonly string NativePowerPointDuplicateSelectedShapes = "PasteDuplicate";
        public static readonly string NativePowerPointFontProperties = "FontDialogPowerPoint";
        public static readonly string NativePowerPointIncreaseFontSize = "FontSizeIncrease";
        public static readonly string NativePowerPointPasteSpecial = "PasteSpecialDialog";
        public static readonly string NativePowerPointGroupObjects = "ObjectsGroup";
        public static readonly string NativePowerPointUngroupObjects = "ObjectsUngroup";
        public static readonly string NativePowerPointResetTextFormatting = "ClearFormatting";
        public static readonly string NativePowerPointBringObjectToFront = "ObjectBringToFront";
        public static readonly string NativePowerPointBringObjectForward = "ObjectBringForward";
        public static readonly string NativePowerPointSendObjectBackward = "ObjectSendBackward";
        public static readonly string NativePowerPointSendObjectToBack = "ObjectSendToBack";
        public static readonly string NativePowerPointHeaderFooter = "HeaderFooterInsert";
        /// <summary>
        /// The six Smart align identifiers, the two distribute identifiers and the ordering
        /// identifiers above have no PowerPointCommandIds entry of the same name in the set below.
        /// </summary>
        public static readonly string NativePowerPointObjectsAlignLeftSmart = "ObjectsAlignLeftSmart";
        public static readonly string NativePowerPointObjectsAlignCenterHorizontalSmart = "ObjectsAlignCenterHorizontalSmart";
        public static readonly string NativePowerPointObjectsAlignRightSmart = "ObjectsAlignRightSmart";
        public static readonly string NativePowerPointObjectsAlignTopSmart = "ObjectsAlignTopSmart";
        public static readonly string NativePowerPointObjectsAlignMiddleVerticalSmart = "ObjectsAlignMiddleVerticalSmart";
        public static readonly string NativePowerPointObjectsAlignBottomSmart = "ObjectsAlignBottomSmart";
        public static readonly string NativePowerPointAlignDistributeHorizontally = "AlignDistributeHorizontally";
        public static readonly string NativePowerPointAlignDistributeVertically = "AlignDistributeVertically";        
        // Addin: Non Natives
        public static readonly string ContentLibraryFooter = "HeaderFooterInsert";
    }

    public static class UnprotectedNativePowerPointQuickKeys
    {
        /// <summary>
        /// The numbers come from named constants, so the set follows whatever values
        /// PowerPointCommandIds defines. Header and footer contributes four entries. If any two
        /// constants share a value, the set keeps only one.
        /// </summary>
        public static readonly HashSet<int> CommandIds = new HashSet<int>()
        {
            PowerPointCommandIds.NativePowerPointAddSection,
            PowerPointCommandIds.NativePowerPointDecreaseFontSize,
            PowerPointCommandIds.NativePowerPointDuplicateSelectedShapes,
            PowerPointCommandIds.NativePowerPointFontProperties,
            PowerPointCommandIds.NativePowerPointIncreaseFontSize,
            PowerPointCommandIds.NativePowerPointPasteSpecial,
            PowerPointCommandIds.NativePowerPointGroupObjects,
            PowerPointCommandIds.NativePowerPointUngroupObjects,
            PowerPointCommandIds.NativePowerPointResetTextFormatting,
            PowerPointCommandIds.NativePowerPointHeaderFooter,
            PowerPointCommandIds.NativePowerPointHeaderFooter2,
            PowerPointCommandIds.NativePowerPointHeaderFooter3,
            PowerPointCommandIds.NativePowerPointHeaderFooter4
        };
    }
}
