namespace FENDALIO.WindowsHelper
{
	/// <summary>
	/// All known user interface classes/class names associated with elements of the Office suite
	/// </summary>
	public static class OfficeWindowClassNames
	{
		//Excel:
		/// <summary>
		/// The main Excel application window
		/// </summary>
		public const string ExcelMainWindowClass = "XLMAIN";
		/// <summary>
		/// The desktop pane of Excel
		/// </summary>
		public const string ExcelDesktopWindowClass = "XLDESK";
		/// <summary>
		/// The editor window of Excel
		/// </summary>
		public const string ExcelEditorWindowClass = "EXCEL<";
		/// <summary>
		/// The active worksheet window class
		/// </summary>
		public const string ExcelActiveWorksheetWindowClass = "EXCEL9";
		/// <summary>
		/// The Excel print preview window
		/// </summary>
		public const string ExcelPrintPreviewWindowClass = "EXCELB";
		/// <summary>
		/// The window containing Excel accessibility information
		/// </summary>
		public const string ExcelAccessibilityWindowClass = "EXCEL7";
		/// <summary>
		/// The page layout header tool bar used by recent versions of Excel
		/// </summary>
		public const string Excel2007PageLayoutHeaderWindowClass = "EXCELG";
		/// <summary>
		/// The page layout header tool bar used by recent versions of Excel
		/// </summary>
		public const string Excel2010PageLayoutHeaderWindowClass = "EXCELF";
		/// <summary>
		/// The file menu pane window for Excel 2010
		/// </summary>
		public const string Excel2010FileMenuWindow = "FullpageUIHost";

		/// <summary>
		/// The Excel edit mode window
		/// </summary>
		public const string ExcelEditModeWindowClass = "EXCEL6";

		// Word:

		/// <summary>
		/// The main window of Word
		/// </summary>
		public const string WordMainWindowClass = "OpusApp";

		/// <summary>
		/// The class holding OLE objects in Word
		/// </summary>
		public const string WordOleObjectContainerWindowClass = "_WwT";

		/// <summary>
		/// The window holding document(s) in word
		/// </summary>
		public const string WordMainWorkspaceWindowClass = "_WwG";

		/// <summary>
		/// The window containing not application interactive elements.
		/// When graphs are being displayed, you will find the actuall graph in this area.
		/// </summary>
		public const string WordEmptyPaneWindowClass = "_WwB";

		/// <summary>
		/// The window frame of a window inside the word application
		/// this is the child window of Word, while _WwG and _WwB are the children of this window
		/// </summary>
		public const string WordWindowMainFrameClass = "_WwF";

		/// <summary>
		/// The window containing MS Word accessibility information.
		/// </summary>
		public const string WordAccessibilityWindowClass = "_WwG";


		// PowerPoint:


		/// <summary>
		/// The main window of PowerPoint 2000
		/// </summary>
		public const string PowerPoint2000MainWindowClass = "PP9FrameClass";
		/// <summary>
		/// The main window of PowerPoint 2003
		/// </summary>
		public const string PowerPoint2003MainWindowClass = "PP11FrameClass";
		/// <summary>
		/// The main window of PowerPoint 2007
		/// </summary>
		public const string PowerPoint2007MainWindowClass = "PP12FrameClass";
		/// <summary>
		/// The main window of PowerPoint 2010
		/// </summary>
		public const string PowerPoint2010MainWindowClass = "PPTFrameClass";

		/// <summary>
		/// The class that holds the elements of PowerPoint that are in accessibility mode.
		/// This class name is used in PP2007 and PP2010. PP2013 uses another class
		/// </summary>
		public const string PowerPointAccessibilityWindowClass = "paneClassDC";

		/// <summary>
		/// The class that holds the elements of PowerPoint that are in accessibility mode.
		/// This class name is used in PP2013. Previous versions of PP use another class
		/// </summary>
		public const string PowerPoint2013AccessibilityWindowClass = "mdiClass";

		/// <summary>
		/// The parent window of the presentation itself.
		/// Child of the PowerPoint main window
		/// </summary>
		public const string PowerPointMdiClientWindowClass = "MDIClient";

		/// <summary>
		/// A child window of a <see cref="PowerPointOleObjectContainerWindowClass"/> class.
		/// A generic window that contains some OLE objects 
		/// - sometimes the OLE launch images for OLE objects
		/// - other times the actual OLE control
		/// - multiple instances of this window seem to exist 
		/// </summary>
		public const string PowerPointMdiClientChildWindowClass = "mdiClass";

		/// <summary>
		/// A child window of a <see cref="PowerPointMdiClientChildWindowClass"/> class.
		/// A generic window that contains some OLE objects 
		/// - sometimes the OLE launch images for OLE objects
		/// - other times the actual OLE control.
		/// - Only one seems to exist.
		/// </summary>
		public const string PowerPointMdiClientPaneWindowClass = "paneClassDC";

		/// <summary>
		/// A child window of a <see cref="PowerPointMdiClientChildWindowClass"/> class.
		/// It contains an OLE objects 
		/// - sometimes the OLE launch images for OLE objects
		/// - other times the actual OLE control.
		/// </summary>
		public const string PowerPointOleObjectContainerWindowClass = "childClass";

		/// <summary>
		/// The pop-up window associated with edit server custom object on PowerPoint
		/// </summary>
		public const string OnObjectCustomizationButtonClass = "NUIDialog";

		}
	}
