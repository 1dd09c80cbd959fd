/*
 * Holds the Win32 window class names that the readiness tests and the Excel application cache
 * compare with GetClassName results. Both == and the default dictionary comparer are
 * case-sensitive, so each value must match the class name exactly.
 */
namespace FENDALIO.OfficeAutomation
{
    /// <summary>
    /// Static class used to centralize listing the class names of various Office
    /// and related windows.
    /// </summary>
    public static class OfficeWindowClassNames
    {
        #region Excel Classes
        /// <summary>
        /// Filters top-level windows in both the readiness walk and the cache scan; only windows of
        /// this class have their children examined.
        /// </summary>
        public const string ExcelMainWindowClass = "XLMAIN";
        public const string ExcelDesktopWindowClass = "XLDESK";
        public const string ExcelEditorWindowClass = "EXCEL<";
        public const string ExcelActiveWorksheetWindowClass = "EXCEL9";
        /// <summary>
        /// This print preview class, the file menu class and the two page layout header classes
        /// below mark a failure in the readiness walk.
        /// </summary>
        public const string ExcelPrintPreviewWindowClass = "EXCELB";
        /// <summary>
        /// The cache asks windows of this class for their native object model to reach the Excel
        /// Application.
        /// </summary>
        public const string ExcelAccessibilityWindowClass = "EXCEL7";
        public const string Excel2007PageLayoutHeaderWindowClass = "EXCELG";
        public const string Excel2010PageLayoutHeaderWindowClass = "EXCELF";
        public const string Excel2010FileMenuWindow = "FullpageUIHost";
        public const string ExcelEditModeWindowClass = "EXCEL6";
        #endregion

        #region Word Classes
        public const string WordMainWindowClass = "OpusApp";
        public const string WordOleObjectContainerWindowClass = "_WwT";
        public const string WordMainWorkspaceWindowClass = "_WwG";
        public const string WordEmptyPaneWindowClass = "_WwB";
        public const string WordWindowMainFrameClass = "_WwF";
        /// <summary>
        /// Same value as WordMainWorkspaceWindowClass, so a comparison against either constant
        /// matches the same windows.
        /// </summary>
        public const string WordAccessibilityWindowClass = "_WwG";
        #endregion

        #region PowerPoint Classes
        public const string PowerPoint2000MainWindowClass = "PP9FrameClass";
        public const string PowerPoint2003MainWindowClass = "PP11FrameClass";
        public const string PowerPoint2007MainWindowClass = "PP12FrameClass";
        public const string PowerPoint2010MainWindowClass = "PPTFrameClass";
        /// <summary>
        /// Several PowerPoint names share a value, such as the accessibility and MDI pane names, so
        /// either constant matches the same windows.
        /// </summary>
        public const string PowerPointAccessibilityWindowClass = "paneClassDC";
        public const string PowerPoint2013AccessibilityWindowClass = "mdiClass";
        public const string PowerPointMdiClientWindowClass = "MDIClient";
        public const string PowerPointMdiClientChildWindowClass = "mdiClass";
        public const string PowerPointMdiClientPaneWindowClass = "paneClassDC";
        public const string PowerPointOleObjectContainerWindowClass = "childClass";

        public const string OnObjectCustomizationButtonClass = "NUIDialog";

        #endregion
    }
}
