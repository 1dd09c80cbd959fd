/*
 * Gives each command a fixed integer id: add-in commands from 4 to 29, native Word commands from
 * 28 to 86, and settings and backup commands at 156 and above. UnprotectedNativeWordQuickKeys
 * picks some of the native ids into a set, and callers can test a command with Contains. Ids are
 * plain ints, so nothing stops two names from sharing a value. Any new id must be checked against
 * every group by hand.
 */
using System.Collections.Generic;
namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Word native command ids whose quick keys are not protected. A HashSet keeps one copy of a
    /// repeated id.
    /// </summary>
    public static class UnprotectedNativeWordQuickKeys
    {
        /// <summary>
        /// The set reads WordCommandIds fields while it initializes, which triggers that class's
        /// static initialization first, so no entry is ever read as 0. readonly only fixes the
        /// reference, so Add or Remove on this set changes it for every caller. For example,
        /// Contains(41) is true, while Contains(38), NativeBold, is false.
        /// </summary>
        public static readonly HashSet<int> CommandIds = new HashSet<int>()
        {
            WordCommandIds.NativeOpenFile,
            WordCommandIds.NativeCloseDocument,
            WordCommandIds.NativeDecreaseFontSize,
            WordCommandIds.NativeIncreaseFontSize,
            WordCommandIds.NativeSplitDocumentWindow,
            WordCommandIds.NativeRemoveDocumentWindowSplit2,
            WordCommandIds.NativeGotoPreviousChanges,
            WordCommandIds.NativePrintPreview,
            WordCommandIds.NativePrintPreview,
            WordCommandIds.NativeSwitchCase,
            WordCommandIds.NativeSubscript,
            WordCommandIds.NativeSuperscript
        };
    }

    /// <summary>
    /// Word command ids. Some are const and some static readonly. Consts are baked into callers at
    /// compile time, so changing them needs callers rebuilt.
    /// </summary>
    public static class WordCommandIds
    {
        /// <summary>
        /// These ids are static readonly rather than const, so they cannot be case labels in a
        /// switch or attribute arguments; callers must compare them with if or equality checks.
        /// </summary>
        public static readonly int PasteRangeAsPicture = 4;
        public static readonly int GoToSource = 5;
        public static readonly int UpdateSelection = 6;
        public static readonly int PasteRangeAsText = 7;
        public static readonly int PasteChartAsPicture = 8;
        public static readonly int UpdatePage = 9;
        public static readonly int UpdateDocument = 10;
        public static readonly int PasteRangeAsTable = 11;
        public static readonly int Login = 12;
        public static readonly int PasteRangeAsDefault = 13;
        public static readonly int UpdateSmart = 14;
        public static readonly int LaunchLinkedItemManager = 15;
        public static readonly int OfficeToolsManager = 16;

        /// <summary>
        /// Being const, these three can be used directly as switch case labels, unlike the static
        /// readonly group above.
        /// </summary>
        public const int LaunchChartBuilder = 17;
        public const int EditMITEZAChart = 18;
        public const int RefreshMITEZAChart = 19;

        /// <summary>
        /// Highlight ids are not in name order: Selection is 21 and Page is 22.
        /// </summary>
        public const int HighlightLinksForPage = 22;
        public const int HighlightLinksForSelection = 21;
        public const int HighlightLinksForDocument = 23;
        public const int RemoveHighlightLinks = 24;
        public const int SelectNextLinkedItem = 25;
        public const int SelectPreviousLinkedItem = 26;
        public const int ValidateChartingGroup = 27;

        /// <summary>
        /// Ids with a 2 suffix (29, 33, 80) are distinct values from their unsuffixed partners, so
        /// matching one does not match the other. The unprotected set holds 28, 32 and 79, but not
        /// 29, 33 or 80.
        /// </summary>
        public static readonly int NativeOpenFile = 28;
        public static readonly int NativeOpenFile2 = 29;
        public static readonly int NativeCreateNewDocument = 30;
        public static readonly int NativeSave = 31;
        public static readonly int NativeCloseDocument = 32;
        public static readonly int NativeCloseDocument2 = 33;
        public static readonly int NativeCut = 34;
        public static readonly int NativeCopy = 35;
        public static readonly int NativePaste = 36;
        public static readonly int NativeSelectAll = 37;
        public static readonly int NativeBold = 38;
        public static readonly int NativeItalics = 39;
        public static readonly int NativeUnderline = 40;
        /// <summary>
        /// 43 and 44 are unused here, as are 52, 20 and the gap 87 to 155.
        /// </summary>
        public static readonly int NativeDecreaseFontSize = 41;
        public static readonly int NativeIncreaseFontSize = 42;
        public static readonly int NativeCenterText = 45;
        public static readonly int NativeLeftAlignText = 46;
        public static readonly int NativeRightAlignText = 47;
        public static readonly int NativeJustifyText = 48;
        public static readonly int NativeUndo = 49;
        public static readonly int NativeRedo = 50;
        /// <summary>
        /// 51 is in the unprotected set, and so is 53 below, so a lookup for either id returns
        /// true.
        /// </summary>
        public static readonly int NativeSplitDocumentWindow = 51;
        /// <summary>
        /// There is no entry for 52.
        /// </summary>
        public static readonly int NativeRemoveDocumentWindowSplit2 = 53;
        public static readonly int NativeMoveLeftOneWord = 54;
        public static readonly int NativeMoveRightOneWord = 55;
        public static readonly int NativeMoveUpOneParagraph = 56;
        public static readonly int NativeMoveDownOneParagraph = 57;
        public static readonly int NativeMovetoTopofScreen = 58;
        public static readonly int NativeMovetoBottomofScreen = 59;
        public static readonly int NativeMovetoNextPage = 60;
        public static readonly int NativeMovetoPreviousPage = 61;
        public static readonly int NativeMovetoEnd = 62;
        public static readonly int NativeMovetoStart = 63;
        public static readonly int NativeFind = 64;
        public static readonly int NativeReplace = 65;
        public static readonly int NativeBookmark = 66;
        public static readonly int NativeGoTo = 67;
        /// <summary>
        /// 68 is the only move or select navigation id in the unprotected set; 54 to 67 and 69 to
        /// 77 are not.
        /// </summary>
        public static readonly int NativeGotoPreviousChanges = 68;
        public static readonly int NativeSelectUpOneParagraph = 69;
        public static readonly int NativeSelectDownOneParagraph = 70;
        public static readonly int NativeSelectLeftOneWord = 71;
        public static readonly int NativeSelectRightOneWord = 72;
        public static readonly int NativeSelecttoEnd = 73;
        public static readonly int NativeSelecttoBeginning = 74;
        public static readonly int NativeSelecttoBottomofWindow = 75;
        public static readonly int NativeSwitchtoNextDocument = 76;
        public static readonly int NativeSwitchtoPreviousDocument = 77;
        public static readonly int NativePrint = 78;
        public static readonly int NativePrintPreview = 79;
        public static readonly int NativePrintPreview2 = 80;
        public static readonly int NativeInsertHyperlink = 81;
        public static readonly int NativeDeleteWordtotheLeft = 82;
        public static readonly int NativeFontDialog = 83;
        /// <summary>
        /// 84, 85 and 86 are all in the unprotected set, so these three end the native range at 86.
        /// </summary>
        public static readonly int NativeSwitchCase = 84;
        public static readonly int NativeSubscript = 85;
        public static readonly int NativeSuperscript = 86;

        /// <summary>
        /// This group is out of numeric order: 197 to 199 come before 156 and 158, so reading down
        /// the file does not give ascending ids.
        /// </summary>
        public const int AutoBackUpSettings = 197;
        public const int LaunchDocumentToolsPanel = 198;
        public const int LaunchTaskPaneChartBuilder = 199;

        /// <summary>
        /// 157 has no entry between these two. Unlike the consts around them, these are static
        /// readonly, so switch statements cannot use them.
        /// </summary>
        public static readonly int ExportSettings = 156;
        public static readonly int ImportSettings = 158;

        /// <summary>
        /// 251 sits far above every other id, with 200 to 250 unassigned in this class.
        /// </summary>
        public const int ImportAutobackupSettingsFromServer = 251;
    }
}
