/*
 * Wraps a Word Application COM object so its windows, documents, selection, unit conversions and
 * display settings can be reached as wrapper objects, and adds two exception types for a missing
 * Documents or Windows collection. Instances come from CreateWrapper, which reuses a pooled
 * wrapper when WrapperPoolsManager yields one and otherwise builds a new one. The parameterless
 * Initialize override hooks Word's WindowSelectionChange event, and Dispose unhooks it. Each
 * wrapper-returning member calls a CreateWrapper factory on every access, and members in this file
 * release such wrappers with using blocks. Several members swallow COM exceptions and turn them
 * into null or false, so callers must check results.
 */
namespace FENDALIO.WordWrappers
{
   using System;
   using System.Runtime.InteropServices;
   using System.Windows.Forms;

   using FENDALIO.ComWrappers;
   using FENDALIO.Logging;
   using FENDALIO.OfficeWrappers;
   using FENDALIO.PlatformInvoke;
   using FENDALIO.Settings;
   using FENDALIO.SystemConfiguration;
   using FENDALIO.Utilities;
   using FENDALIO.WindowsHelper;
   using MITEZA.Localization;
   using WordWrappers;

   using Core = Microsoft.Office.Core;
   using Office = Microsoft.Office.Core;
   using Word = Microsoft.Office.Interop.Word;
   using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

   ///<summary>
   /// Wrapper class for Microsoft.Office.Interop.Word.Application
   ///</summary>
   public class ApplicationWrapper : ComWrapper<Word.Application>, IOfficeApplication
   {
      #region Factory Method

      /// <summary>
      /// Asks the pool for an instance of this exact type. The as cast yields null when the pool
      /// has none, and a new wrapper is then built around the object. Otherwise the pooled instance
      /// is pointed at the new object through Initialize(wrappedObject).
      /// </summary>
      public static ApplicationWrapper CreateWrapper(Word.Application wrappedObject)
      {
         ApplicationWrapper result = WrapperPoolsManager.GetWrapper(typeof(ApplicationWrapper)) as ApplicationWrapper;
         if (result != null)
         {
            result.Initialize(wrappedObject);
         }
         else
         {
            result = new ApplicationWrapper(wrappedObject);
         }

         return result;
      }

      private ApplicationWrapper(Word.Application wrappedObject)
         : base(wrappedObject)
      {
      }

      /// <summary>
      /// Runs the base initialization first and then subscribes OnSelectionChange. From then on the
      /// wrapper listens to Word selection changes until Dispose detaches the handler.
      /// </summary>
      protected override void Initialize()
      {
         base.Initialize();
         WrappedObject.WindowSelectionChange += OnSelectionChange;
      }

      public override void Dispose()
      {
         // The handler is detached before base.Dispose while WrappedObject is still set. The null
         // check skips detaching when there is no wrapped object.
         if (null != WrappedObject)
         {
            WrappedObject.WindowSelectionChange -= OnSelectionChange;
         }
         base.Dispose();
      }

      #endregion Factory Method

      #region Events

      /// <summary>
      /// Raised with this wrapper as sender and null EventArgs whenever Word reports a window
      /// selection change and global event handling is on.
      /// </summary>
      public event EventHandler SelectionChange;

      /// <summary>
      /// The Word.Selection argument is ignored. Nothing is raised when GlobalSettings disables
      /// event handling or when no one has subscribed.
      /// </summary>
      private void OnSelectionChange(Word.Selection Selection)
      {
         if (GlobalSettings.Instance.EventHandlingEnabled && SelectionChange != null)
         {
            SelectionChange(this, null);
         }
      }

      #endregion Events

      #region Public Static

      public static ApplicationWrapper GetActiveObject()
      {
         // Marshal.GetActiveObject looks up an already running Word instance by its ProgID and
         // throws a COMException when none is registered, so this method never starts Word.
         return CreateWrapper((Word.Application)Marshal.GetActiveObject("Word.Application"));
      }

      /// <summary>
      /// Returns the raw Word.Application held by this wrapper, for calls that have no wrapper
      /// member here.
      /// </summary>
      public Word.Application GetUnsafeApplication()
      {
         return WrappedObject;
      }

      public static ApplicationWrapper CreateNewApplication(bool closeOnDispose)
      {
         // Constructing ApplicationClass starts a new Word instance instead of attaching to a
         // running one. The closeOnDispose flag is stored in CloseOnDispose after creation.
         ApplicationWrapper app = CreateWrapper(new Word.ApplicationClass());
         app.CloseOnDispose = closeOnDispose;
         return app;
      }

      #endregion Public Static

      #region Public Properties

      public WindowWrapper ActiveWindow
      {
         get
         {
            WindowWrapper result = null;
            // Word throws when it has no active window, for example when no document is open. Any
            // exception here yields null, so callers must test the result.
            try
            {
               result = WindowWrapper.CreateWrapper(WrappedObject.ActiveWindow);
            }
            catch
            {
               result = null;
            }

            return result;
         }
      }

      public WindowsWrapper Windows
      {
         get
         {
            return WindowsWrapper.CreateWrapper(WrappedObject.Windows);
         }
      }

      public UndoRecordWrapper UndoRecord
      {
         get
         {
            return UndoRecordWrapper.CreateWrapper(WrappedObject.UndoRecord);
         }
      }

      public SelectionWrapper Selection
      {
         get
         {
            return SelectionWrapper.CreateWrapper(WrappedObject.Selection);
         }
      }

      public TemplateWrapper NormalTemplate
      {
         get
         {
            return TemplateWrapper.CreateWrapper(WrappedObject.NormalTemplate);
         }
      }

      public DocumentsWrapper Documents
      {
         get
         {
            return DocumentsWrapper.CreateWrapper(WrappedObject.Documents);
         }
      }

      public bool Visible
      {
         get
         {
            return WrappedObject.Visible;
         }
         set
         {
            WrappedObject.Visible = value;
         }
      }

      public bool ScreenUpdating
      {
         get
         {
            return WrappedObject.ScreenUpdating;
         }
         set
         {
            WrappedObject.ScreenUpdating = value;
         }
      }

      #region IOfficeApplication Members

      public DocumentWrapper GetActiveDocument()
      {
         return ActiveDocument;
      }

      public float PointsToInches(float points)
      {
         return WrappedObject.PointsToInches(points);
      }

      public float InchesToPoints(float inches)
      {
         return WrappedObject.InchesToPoints(inches);
      }

      public float PointsToCentimeters(float points)
      {
         return WrappedObject.PointsToCentimeters(points);
      }

      public float CentimetersToPoints(float centimeters)
      {
         return WrappedObject.CentimetersToPoints(centimeters);
      }

      public float PointsToLines(float points)
      {
         return WrappedObject.PointsToLines(points);
      }

      public float LinesToPoints(float lines)
      {
         return WrappedObject.LinesToPoints(lines);
      }

      public DocumentWrapper ActiveDocument
      {
         get
         {
            DocumentWrapper result = null;
            try
            {
               result = DocumentWrapper.CreateWrapper(WrappedObject.ActiveDocument);
            }
            catch
            {
               result = null;
            }

            return result;
         }
      }

      public bool IsProtectedView
      {
         get
         {
            // ActiveProtectedViewWindow is not available up to Office12, so those versions report
            // false without touching the property.
            if (MsoVersion <= MsoVersion.Office12)
               return false;

            bool result = false;
            try
            {
               // If wrapping the active Protected View window succeeds, such a window exists; the
               // wrapper is disposed at once. Any exception, such as Word reporting no such
               // window, leaves the result false.
               using (ProtectedViewWindowWrapper.CreateWrapper(WrappedObject.ActiveProtectedViewWindow))
                  result = true;
            }
            catch
            { }

            return result;
         }
      }

      public string CurrentFilePath
      {
         get
         {
            try
            {
               // When ActiveDocument is null, reading doc.Path throws a NullReferenceException,
               // which the catch logs and turns into a null return. Word's Path is the folder of
               // the saved document, not its file name.
               using (DocumentWrapper doc = this.ActiveDocument)
               {
                  return doc.Path;
               }
            }
            catch (Exception ex)
            {
              TraceLogger.Instance.Get(TraceCategory.OfficeObjects).TraceInformation("Exception in CurrentFilePath for Word application: "+ex.Message);
            }

            return null;
         }
      }

      public bool IsEmbeddedObject
      {
         get
         {
            //  Determine if PowerPoint or MicroSoft Excel are active but the Object is not shown
            //   the user probably double-clicked on the object to edit it in place  
            IntPtr handleWindow;
            // GetActiveWindow returns the active window of the calling thread's message queue. For
            // either branch to count, this must equal the host application's main window.
            IntPtr ForegroundWindowHandle = User32.GetActiveWindow();
            IntPtr hAppHandle = OfficeApplicationWindow.Default.PowerPointHandle;
            // PowerPoint is tested first. Once its window is the visible active one, the answer
            // comes from this branch alone and Excel is not checked.
            if (hAppHandle != IntPtr.Zero && User32.IsWindowVisible(hAppHandle) && hAppHandle == ForegroundWindowHandle)
            {
               // Descends through the child window classes MDIClient, mdiClass and paneClassDC,
               // then looks for _WwT. Only a visible _WwT child gives true.
               handleWindow = User32.FindWindowEx(User32.FindWindowEx(User32.FindWindowEx(User32.FindWindowEx(hAppHandle, IntPtr.Zero, "MDIClient", null), IntPtr.Zero, "mdiClass", null), IntPtr.Zero, "paneClassDC", null), IntPtr.Zero, "_WwT", null);

               return handleWindow != IntPtr.Zero && User32.IsWindowVisible(handleWindow);
            }

            hAppHandle = OfficeApplicationWindow.Default.ExcelHandle;
            if (hAppHandle != IntPtr.Zero && User32.IsWindowVisible(hAppHandle) && hAppHandle == ForegroundWindowHandle)
            {
               // Excel's chain is XLDESK, then EXCEL7, then _WwT. As with PowerPoint, the result
               // is true only when the last child exists and is visible.
               handleWindow = User32.FindWindowEx(User32.FindWindowEx(User32.FindWindowEx(hAppHandle, IntPtr.Zero, "XLDESK", null), IntPtr.Zero, "EXCEL7", null), IntPtr.Zero, "_WwT", null);

               return handleWindow != IntPtr.Zero && User32.IsWindowVisible(handleWindow);
            }
            else
            {
               return false;
            }
         }
      }

      public IntPtr Handle
      {
         get
         {
            // ActiveWindow can be null, and disposing null in a using block is harmless. In that
            // case, or when the window reports a zero handle, the first top-level window of class
            // OpusApp (Word's main window class) is returned instead.
            using (WindowWrapper window = ActiveWindow)
            {
               if (window == null || window.Handle == IntPtr.Zero)
                  return User32.FindWindow("OpusApp", null);

               return window.Handle;
            }
         }
      }

      public bool CloseOnDispose
      {
         get;
         set;
      }

      public bool SoftKill
      {
         get;
         set;
      }

      public CommandBars CommandBars
      {
         get
         {
            // A null WrappedObject yields null instead of an exception.
            if (WrappedObject == null)
            {
               return null;
            }
            return CommandBars.CreateWrapper(WrappedObject.CommandBars);
         }
      }

      public WordEnums.WordAlertLevel DisplayAlerts
      {
         // Both directions cast numerically between WordAlertLevel and WdAlertLevel, so the two
         // enums must keep matching values.
         get { return (WordEnums.WordAlertLevel)WrappedObject.DisplayAlerts; }
         set { WrappedObject.DisplayAlerts = (Microsoft.Office.Interop.Word.WdAlertLevel)value; }
      }

      public string Caption
      {
         get
         {
            return WrappedObject.Caption;
         }
         set
         {
            WrappedObject.Caption = value;
         }
      }

      public string Version
      {
         get { return WrappedObject.Version; }
      }

      public MsoVersion MsoVersion
      {
         // Parsed from the Version string on every read, which costs a COM call each time.
         // IsProtectedView depends on this value.
         get { return MsoVersionHelper.GetMsoVersion(Version); }
      }

      public OptionsWrapper Options
      {
         get
         {
            return OptionsWrapper.CreateWrapper(WrappedObject.Options);
         }
      }

      public FENDALIO.OfficeWrappers.FileDialog GetFileDialog(OfficeWrapperEnums.FileDialogType fileDialogType)
      {
         // The library's FileDialogType is cast straight to MsoFileDialogType, so it relies on
         // equal numeric values.
         return FENDALIO.OfficeWrappers.FileDialog.CreateWrapper(WrappedObject.get_FileDialog((Microsoft.Office.Core.MsoFileDialogType)fileDialogType));
      }

      public void ScreenRefresh()
      {
         WrappedObject.ScreenRefresh();
      }

      public void Activate()
      {
         WrappedObject.Activate();
      }

      public void Undo()
      {
         // Does nothing when there is no active document, because ActiveDocument returns null
         // instead of throwing.
         using (DocumentWrapper document = ActiveDocument)
         {
            if (document != null)
            {
               document.Undo();
            }
         }
      }

      public bool TryGetActiveSelection(out SelectionWrapper selection)
      {
         // Unlike TryGetDocuments and TryGetActiveWindows, this catches COM failures and reports
         // them as false with a null selection.
         try
         {
            Word.Selection sel = WrappedObject.Selection;
            if (sel != null)
            {
               selection = SelectionWrapper.CreateWrapper(sel);
               return true;
            }
            selection = null;
            return false;
         }
         catch
         {
            selection = null;
            return false;
         }
      }

      public DocumentsWrapper GetActiveDocuments()
      {
         DocumentsWrapper result;
         // Throws NoActiveDocumentsException only when Word returns a null Documents collection.
         // COM exceptions raised inside TryGetDocuments propagate unchanged.
         if (TryGetDocuments(out result))
         {
            return result;
         }

         throw new NoActiveDocumentsException();
      }

      public bool TryGetDocuments(out DocumentsWrapper documents)
      {
         // There is no try/catch here, so an exception from Word reaches the caller instead of
         // producing false.
         Word.Documents docs = WrappedObject.Documents;
         if (docs != null)
         {
            documents = DocumentsWrapper.CreateWrapper(docs);
            return true;
         }

         documents = null;
         return false;
      }

      public WindowsWrapper GetActiveWindows()
      {
         WindowsWrapper result;
         // Same pattern as GetActiveDocuments: NoActiveWindowsException is thrown only for a null
         // Windows collection, and COM errors propagate.
         if (TryGetActiveWindows(out result))
         {
            return result;
         }

         throw new NoActiveWindowsException();
      }

      public bool TryGetActiveWindows(out WindowsWrapper windows)
      {
         Word.Windows wins = WrappedObject.Windows;
         if (wins != null)
         {
            windows = WindowsWrapper.CreateWrapper(wins);
            return true;
         }

         windows = null;
         return false;
      }

      public string Name
      {
         get
         {
            return WrappedObject.Name;
         }
      }

      public COMAddIns COMAddIns
      {
         get
         {
            return FENDALIO.WordWrappers.COMAddIns.CreateWrapper(WrappedObject.COMAddIns);
         }
      }
      #endregion

      public OfficeWrapperEnums.WordWindowState WindowState
      {
         get
         {
            // Casts numerically between WordWindowState and WdWindowState in both directions, so
            // their values must match.
            return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.WordWindowState)WrappedObject.WindowState;
         }
         set
         {
            WrappedObject.WindowState = (Microsoft.Office.Interop.Word.WdWindowState)value;
         }
      }
      #endregion Public Properties
   }

   #region NoActiveDocumentsException

   /// <summary>
   /// Thrown by GetActiveDocuments when Word exposes no Documents collection.
   /// </summary>
   public class NoActiveDocumentsException : Exception
   {
      public NoActiveDocumentsException()
         : base()
      {
      }

      public NoActiveDocumentsException(string message)
         : base(message)
      {
      }
   }
   #endregion NoActiveDocumentsException

   #region NoActiveWindowsException

   /// <summary>
   /// Thrown by GetActiveWindows when Word exposes no Windows collection.
   /// </summary>
   public class NoActiveWindowsException : Exception
   {
      public NoActiveWindowsException()
         : base()
      {
      }

      public NoActiveWindowsException(string message)
         : base(message)
      {
      }
   }
   #endregion NoActiveWindowsException
}
