/*
 * Defines the exception hierarchy the FENDALIO code throws, rooted at FENDALIOException. Most
 * types fall into one of two branches: AutomationActionException for failures of a single action,
 * and LinkingException for linking, go-to-source and fit-to-shape errors. The remaining types
 * derive from the root directly. Each type fixes its message in its constructor, either from
 * hard-coded English text, from a FENDALIO.Localization.LocalString.Get lookup done at
 * construction, or from the caller, sometimes formatted or concatenated with caller values.
 * LinkingUpdateException is the one aggregate: it collects child failures and builds its Message
 * from them on every read, and nothing is shared between instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.Exceptions
{
  /// <summary>
  /// Root of every exception type declared here, so a catch on it receives all of them; its three
  /// constructors pass the message and optional inner exception straight to System.Exception.
  /// </summary>
  public class FENDALIOException : Exception
  {
    public FENDALIOException() { }
    public FENDALIOException(string message) : base(message) { }
    public FENDALIOException(string message, Exception innerException) : base(message, innerException) { }
  }

  /// <summary>
  /// Base for failures of a single automation action. Types that derive straight from
  /// FENDALIOException, such as DirtyFlagNotSetException, ApplicationBusyException and the
  /// LinkingException family, are not caught by a catch on this type.
  /// </summary>
  public class AutomationActionException : FENDALIOException
  {
    /// <summary>
    /// No parameterless constructor exists, so each subclass must hand a message up; subclasses
    /// that offer a no-argument form supply fixed or localized text themselves.
    /// </summary>
    public AutomationActionException(string message) : base(message) { }
    public AutomationActionException(string message, Exception innerException) : base(message, innerException) { }
  }

  public class MelmefenAuthenticationException : AutomationActionException
  {
    /// <summary>
    /// Fixed English text rather than a localization lookup, and no overload accepts another
    /// message, so every instance reads the same.
    /// </summary>
    public MelmefenAuthenticationException() : base( "LanbeLio authentication failed." ) { }
  }

  public class NonModalFormActiveException : AutomationActionException
  {
    public NonModalFormActiveException() : base( "There is already a non-modal form being shown." ) { }
  }

  public class AutomationActionTimeOutException : AutomationActionException
  {
    /// <summary>
    /// The time-out, reentrance and abandonment errors carry fixed English guidance about threading
    /// and take no arguments, so handlers can tell them apart only by type, not by message.
    /// </summary>
    public AutomationActionTimeOutException() : base( "The action timed out before being able to be execute.  Please examine your threading model to look for blocks or deadlocks." ) { }
  }

  public class AutomationActionReentranceException : AutomationActionException
  {
    public AutomationActionReentranceException() : base( "An attempt to enter new automation action detected while another one still in progress.  Please examine your threading model to make sure automation actions are not running simultaneously." ) { }
  }

  public class AutomationActionAbandoned : AutomationActionException
  {
    public AutomationActionAbandoned() : base( "An automation action was abandoned.  Please examine your threading model to make sure threads are being shutdown correctly." ) { }
  }

  public class AutomationActionCanceledException : AutomationActionException
  {
    /// <summary>
    /// The localized text is fetched when the exception is built, not when Message is read; the
    /// string overload below lets a caller replace it completely rather than add to it.
    /// </summary>
    public AutomationActionCanceledException() : base( FENDALIO.Localization.LocalString.Get("Office_Automation_ActionCanceled") ) { }
    public AutomationActionCanceledException( String message ) : base( message ) { }
  }
  public class SelectionIsNotMelmefenChartException : AutomationActionException
  {
    public SelectionIsNotMelmefenChartException() : base( FENDALIO.Localization.LocalString.Get( "Excel_ShortcutKeys_NoChartSelectedWarning" ) ) { }
    public SelectionIsNotMelmefenChartException( String message ) : base( message ) { }
  }

  public class ChartIsNotFullyEnabledException : AutomationActionException
  {
    public ChartIsNotFullyEnabledException() : base( FENDALIO.Localization.LocalString.Get( "Office_Charting_ChartingUnable" ) ) { }
    public ChartIsNotFullyEnabledException( String message ) : base( message ) { }
  }

  public class UserDoesNotHavePermissionExcpetion : AutomationActionException
  {
    public UserDoesNotHavePermissionExcpetion() : base( "User does not have permission for this action" ) { }
    public UserDoesNotHavePermissionExcpetion( String message ) : base( message ) { }
  }

  public class QuickKeysNotEnabledException : AutomationActionException
  {
    public QuickKeysNotEnabledException() : base( "QuickKeys is not enabled" ) { }
    public QuickKeysNotEnabledException( String message ) : base( message ) { }
  }

  public class QuickKeySettingsNotEnabledException : AutomationActionException
  {
    public QuickKeySettingsNotEnabledException() : base( FENDALIO.Localization.LocalString.Get( "Excel_QuickKeySettings_Not_Enabled" ) ) { }
    public QuickKeySettingsNotEnabledException( String message ) : base( message ) { }
  }

  public class NoCopiedLinksException : AutomationActionException
  {
    public NoCopiedLinksException() : base( FENDALIO.Localization.LocalString.Get( "Office_Linking_NoCopiedLinks" ) ) { }
    public NoCopiedLinksException( String message ) : base( message ) { }
  }

  /// <summary>
  /// Only a caller-supplied message is accepted here and in RemoveTableLinkException and
  /// ExcelToWordException below; none of the three has a default text.
  /// </summary>
  public class ExcelToPptException : AutomationActionException
  {
    public ExcelToPptException( string message ) : base( message ) { }
  }

  public class RemoveTableLinkException : AutomationActionException
  {
    public RemoveTableLinkException( string message ) : base( message ) { }
  }

  public class ExcelToWordException : AutomationActionException
  {
    public ExcelToWordException( string message ) : base( message ) { }
  }

  public class ActiveWorkbookDoesNotExistException : AutomationActionException
  {
    public ActiveWorkbookDoesNotExistException() : base( FENDALIO.Localization.LocalString.Get( "Excel_ShortCutKeys_NoActiveWorkbookWarning" ) ) { }
  }

  public class WorkbookNotValidForCopyException : AutomationActionException
  {
    public WorkbookNotValidForCopyException() : base( FENDALIO.Localization.LocalString.Get( "Excel_Copy_CopyFailed" ) ) { }
  }

  public class CannotCopyChartFromChartsheetException : AutomationActionException
  {
    public CannotCopyChartFromChartsheetException() : base( FENDALIO.Localization.LocalString.Get( "Excel_MELMEFENCopy_CannotCopyChartFromChartsheet" ) ) { }
  }

  public class SelectedRangeIsLockedException : AutomationActionException
  {
    public SelectedRangeIsLockedException() : base( FENDALIO.Localization.LocalString.Get( "Excel_ShortCutKeys_RunQuickKeyOnProtectedSheetWarning" ) ) { }
    public SelectedRangeIsLockedException(String message) : base( message ) { }
  }

  public class SourceFileNotFoundException : AutomationActionException
  {
    public SourceFileNotFoundException() : base( FENDALIO.Localization.LocalString.Get( "PowerPoint_Update_File_Not_Found_Default" ) ) { }
    /// <summary>
    /// The looked-up template is filled by string.Format with fileName as argument 0 and filePath
    /// as argument 1; a template that refers to any higher index makes string.Format throw
    /// FormatException here, so the throw site would raise that instead of this type.
    /// </summary>
    public SourceFileNotFoundException( string fileName, string filePath ) : base( string.Format( FENDALIO.Localization.LocalString.Get( "PowerPoint_Update_File_Not_Found" ), fileName, filePath ) ) { }
  }

  public class SourceSheetProtectedException : AutomationActionException
  {
    /// <summary>
    /// Same pattern with three values: fileName, sheetName and filePath become format arguments 0,
    /// 1 and 2 of the localized template.
    /// </summary>
    public SourceSheetProtectedException( string fileName, string sheetName, string filePath ) : base( string.Format( FENDALIO.Localization.LocalString.Get( "Linking_Update_SourceSheetProtected" ), fileName, sheetName, filePath ) ) { }
  }

  public class WorkbookPasswordProtectedException : AutomationActionException
  {
    /// <summary>
    /// string.Format runs with no arguments, so the template passes through with doubled braces
    /// reduced to single ones; a placeholder in the template would make this constructor throw
    /// FormatException.
    /// </summary>
    public WorkbookPasswordProtectedException()
      : base( string.Format( FENDALIO.Localization.LocalString.Get( "Excel_GoToSource_PasswordProtected" ) ) ) { }
  }

  public class ExcelMarkedAsFinalStateException : AutomationActionException
  {
    public ExcelMarkedAsFinalStateException() : base( FENDALIO.Localization.LocalString.Get( "Excel_Marked_As_Final_WarningText" ) ) { }
  }

  public class SingleLinkUpdateException : AutomationActionException
  {
    /// <summary>
    /// linkedItemName is format argument 0 of the localized generic-failure template, so the item
    /// name appears wherever that template places it.
    /// </summary>
    public SingleLinkUpdateException( string linkedItemName ) : base( string.Format( FENDALIO.Localization.LocalString.Get( "Linking_Update_Failed_Generic" ), linkedItemName ) ) { }
  }

  public class LinkingUpdateException : AutomationActionException
  {
    /// <summary>
    /// The setter is private but the list itself is handed out, so callers can add, remove or clear
    /// entries through this property as well as through AddException, and Message reflects whatever
    /// the list holds when it is read.
    /// </summary>
    public List<AutomationActionException> Exceptions { get; private set; }

    /// <summary>
    /// The empty message passed to the base never shows, because Message is overridden below; the
    /// list starts empty, so reading Message before any add does not throw.
    /// </summary>
    public LinkingUpdateException() : base( String.Empty )
    {
      Exceptions = new List<AutomationActionException>();
    }

    public override string Message
    {
      get
      {
        // Joins the child messages with newlines after a fixed header. With children whose
        // messages are "A" and "B", the result is "Update failed:\nA\nB"; with no children it is
        // "Update failed:\n". It is rebuilt on every read, so later additions appear without
        // creating a new exception.
        return "Update failed:\n" + string.Join( "\n", Exceptions.Select( i => i.Message ) );
      }
    }

    /// <summary>
    /// Only AutomationActionException instances are accepted. LinkingException and other
    /// FENDALIOException types must be wrapped before they can be added. A null argument is stored,
    /// and reading Message would then throw NullReferenceException.
    /// </summary>
    public void AddException(AutomationActionException e)
    {
      Exceptions.Add(e);
    }
  }

  public class BadDocumentStateException : AutomationActionException
  {
    /// <summary>
    /// Hard-coded English text, like BadPresentationStateException below, while most state errors
    /// in this branch use localized text.
    /// </summary>
    public BadDocumentStateException() : base( "The Word document is not in a valid state to support Prescenter functionality." ) { }
  }

  public class PluginNotEnabledException : AutomationActionException
  {
    public PluginNotEnabledException() : base( "Plugin is not enabled" ) { }
    public PluginNotEnabledException( String message ) : base( message ) { }
  }

  public class OpenUploadFormException : AutomationActionException
  {
    public OpenUploadFormException() : base( FENDALIO.Localization.LocalString.Get( "Excel_UploadSelection_CloseOpenForms" ) ) { }
    public OpenUploadFormException( String message ) : base( message ) { }
  }

  public class StringNullOrEmptyException : AutomationActionException
  {
    public StringNullOrEmptyException() : base( FENDALIO.Localization.LocalString.Get( "General_UserInput_NullOrEmptyString" ) ) { }
    public StringNullOrEmptyException( String message ) : base( message ) { }
  }

  public class BadPresentationStateException : AutomationActionException
  {
    public BadPresentationStateException() : base( "The PowerPoint presentation is not in a valid state to support PresCenter functionality." ) { }
  }

  public class InvalidSelectionException : AutomationActionException
  {
    public InvalidSelectionException() : base("The selection is invalid.") { }
  }

  public class InvalidSelectionForUnlinkException : AutomationActionException
  {
    public InvalidSelectionForUnlinkException() : base( FENDALIO.Localization.LocalString.Get( "UnlinkWarningMessage" ) ) { }
  }

  public class InvalidSelectionForHighlightException : AutomationActionException
  {
    public InvalidSelectionForHighlightException() : base( FENDALIO.Localization.LocalString.Get( "HighlightWarningMessage" ) ) { }
    public InvalidSelectionForHighlightException( string message ) : base( message ) { }
  }

  public class PPTInPresentationModeException : AutomationActionException
  {
    public PPTInPresentationModeException() : base( FENDALIO.Localization.LocalString.Get( "PowerPoint_InPresentationMode" ) ) { }
  }

  public class PPTWithNoSlidesException : AutomationActionException
  {
    public PPTWithNoSlidesException() : base( FENDALIO.Localization.LocalString.Get( "PowerPoint_WithNoSlides" ) ) { }
  }

  public class PPTWithInvalidViewException : AutomationActionException
  {
    public PPTWithInvalidViewException() : base( FENDALIO.Localization.LocalString.Get( "PowerPoint_With_InValidView" ) ) { }
    /// <summary>
    /// Despite the parameter name, the value is used as the message text.
    /// </summary>
    public PPTWithInvalidViewException( string exception ) : base( exception ) { }
  }

  /// <summary>
  /// Each view-specific subclass passes its own localized text through the string overload of
  /// PPTWithInvalidViewException, so a catch on that base receives all five, and since they descend
  /// from AutomationActionException, a catch on that type receives them too.
  /// </summary>
  public class PPTWithNotesPageViewException : PPTWithInvalidViewException
  {
    public PPTWithNotesPageViewException() : base( FENDALIO.Localization.LocalString.Get( "PPTWith_NotesPageView" ) ) { }
  }

  public class PPTWithSlideMastePageViewException : PPTWithInvalidViewException
  {
    public PPTWithSlideMastePageViewException() : base( FENDALIO.Localization.LocalString.Get( "PPTWith_SlideMasterView" ) ) { }
  }

  public class PPTWithHandoutMasterPageViewException : PPTWithInvalidViewException
  {
    public PPTWithHandoutMasterPageViewException() : base( FENDALIO.Localization.LocalString.Get( "PPTWith_HandOutMasterView" ) ) { }
  }

  public class PPTWithNotesMasterPageViewException : PPTWithInvalidViewException
  {
    public PPTWithNotesMasterPageViewException() : base( FENDALIO.Localization.LocalString.Get( "PPTWith_NotesMasterView" ) ) { }
  }

  public class PPTWithSlideMasterThumbnailViewException : PPTWithInvalidViewException
  {
    public PPTWithSlideMasterThumbnailViewException() : base( FENDALIO.Localization.LocalString.Get( "PPTWith_MasterThumbnailView" ) ) { }
  }

  public class PPTMarkedAsFinalStateException : AutomationActionException
  {
    public PPTMarkedAsFinalStateException() : base( FENDALIO.Localization.LocalString.Get( "PPT_Marked_As_Final_WarningText" ) ) { }
  }

  public class ReadOnlyDocumentStateException : AutomationActionException
  {
    public ReadOnlyDocumentStateException() : base( FENDALIO.Localization.LocalString.Get( "Word_General_IsInReadOnly" ) ) { }
  }
  public class WordMarkedAsFinalStateException : AutomationActionException
  {
    public WordMarkedAsFinalStateException() : base( FENDALIO.Localization.LocalString.Get( "Word_Marked_As_Final_WarningText" ) ) { }
  }
  public class DocumentWithInvalidViewException : AutomationActionException
  {
    public DocumentWithInvalidViewException() : base( FENDALIO.Localization.LocalString.Get( "Word_With_InValidView" ) ) { }
  }

  public class InvalidShapeForPasteException : AutomationActionException
  {
    /// <summary>
    /// Uses the same localization key as EmptySelectionException, so both show identical text; only
    /// the type tells them apart.
    /// </summary>
    public InvalidShapeForPasteException() : base( FENDALIO.Localization.LocalString.Get( "General_PasteAsText_EmptySelection" ) ) { }
  }

  public class EmptySelectionException : AutomationActionException
  {
    public EmptySelectionException() : base( FENDALIO.Localization.LocalString.Get( "General_PasteAsText_EmptySelection" ) ) { }
  }

  public class InvalidLinkAnchorsException : AutomationActionException
  {
    public InvalidLinkAnchorsException() : base( FENDALIO.Localization.LocalString.Get( "General_Validation_InvalidLinkAnchors" ) ) { }
  }

  public class ReadOnlyPresentationStateException : AutomationActionException
  {
    public ReadOnlyPresentationStateException() : base( FENDALIO.Localization.LocalString.Get( "PowerPoint_General_IsInReadOnly" ) ) { }
  }
  public class LinkObjectNotSelectedException : AutomationActionException
  {
    public LinkObjectNotSelectedException() : base( FENDALIO.Localization.LocalString.Get( "General_GoToSource_SelectSingleLink" ) ) { }
  }
  public class MultipleLinksInSingleTextboxSelectedException : AutomationActionException
  {
    public MultipleLinksInSingleTextboxSelectedException() : base( FENDALIO.Localization.LocalString.Get( "General_GoToSource_MultipleLinksInSingleTextbox" ) ) { }

  }

  public class GeneralGoToSourceFailed : AutomationActionException
  {
    public GeneralGoToSourceFailed() : base( FENDALIO.Localization.LocalString.Get( "General_GoToSource_Failed" ) ) { }
  }

  public class SourceFileInSharedMode : AutomationActionException
  {
    public SourceFileInSharedMode() : base( FENDALIO.Localization.LocalString.Get( "Linking_SharedWorkbook_Not_Supported" ) ) { }
  }

  public class ImportActionFailedException : AutomationActionException
  {
    public ImportActionFailedException() : base( "Import Action Failed." ) { }
  }

  public class ImportFileNotFoundException : AutomationActionException
  {
    /// <summary>
    /// The caller's text is prepended to the localized message with no separator added, so for
    /// "report.csv" the message is "report.csv" immediately followed by the looked-up text; any
    /// spacing has to come from one of the two parts.
    /// </summary>
    public ImportFileNotFoundException( string message ) : base( message + FENDALIO.Localization.LocalString.Get( "ImportFileNotFound" ) ) { }
  }

  public class ImportFileInvalidException : AutomationActionException
  {
    public ImportFileInvalidException() : base( FENDALIO.Localization.LocalString.Get( "Import_InvalidFile" ) ) { }
  }

  public class ExportActionFailedException : AutomationActionException
  {
    public ExportActionFailedException() : base( "Export Action Failed." ) { }
  }

  public class AutoBackUpActionFailedException : AutomationActionException
  {
    public AutoBackUpActionFailedException() : base(FENDALIO.Localization.LocalString.Get("Autobackup_Action_Failed")) { }
  }

  public class ItemNotFoundInStorageException : AutomationActionException
  {
    /// <summary>
    /// The argument is the item's name: "Settings" yields "Settings not found in isolated
    /// storage.".
    /// </summary>
    public ItemNotFoundInStorageException( string message ) : base( message + " not found in isolated storage." ) { }
  }

  public class ItemDeserializeException : AutomationActionException
  {
    /// <summary>
    /// Appends fixed text to the caller's string: "Layout" yields "Layout cannot be serialized.".
    /// </summary>
    public ItemDeserializeException( string message ) : base( message + " cannot be serialized." ) { }
  }

  public class ItemNotRecognizedException : AutomationActionException
  {
    /// <summary>
    /// Appends fixed text to the caller's string: "Theme" yields "Theme name cannot be recognized
    /// in current version.".
    /// </summary>
    public ItemNotRecognizedException( string message ) : base( message + " name cannot be recognized in current version." ) { }
  }

  /// <summary>
  /// Used by functions to indicate that a function COULD have told the state of the workbook to become dirty in Excel
  /// </summary>
  public class DirtyFlagNotSetException : FENDALIOException
  {
    /// <summary>
    /// Derives from FENDALIOException, not AutomationActionException, so handlers for automation
    /// failures let it pass through.
    /// </summary>
    public DirtyFlagNotSetException() : base( "The IsDirty flag has not been set during execution of the command." ) { }
    /// <summary>
    /// Lets the caller replace the default text; like the other constructor, it sets no inner
    /// exception.
    /// </summary>
    public DirtyFlagNotSetException( string message ) : base( message ) { }
  }

  public class ApplicationInEditModeException : FENDALIOException
  {
    /// <summary>
    /// Holds the caller's text; the base was built with the parameterless constructor, so the
    /// override below is the only source of Message.
    /// </summary>
    string _message;
    /// <summary>
    /// Returns the stored string exactly, including null if null was passed, instead of falling
    /// back to the runtime's default exception text.
    /// </summary>
    public override string Message
    {
      get
      {
        return _message;
      }
    }
    /// <summary>
    /// No overload accepts an inner exception, so InnerException is always null for this type.
    /// </summary>
    public ApplicationInEditModeException( string message )
    {
      _message = message;
    }
  }

  public class ApplicationBusyException : FENDALIOException
  {
    /// <summary>
    /// Same storage pattern as ApplicationInEditModeException: the constructor keeps the caller's
    /// string and Message returns it unchanged, null included.
    /// </summary>
    string _message;
    public override string Message
    {
      get
      {
        return _message;
      }
    }
    /// <summary>
    /// No inner exception can be attached, and the base receives no message, so only the override
    /// above supplies text.
    /// </summary>
    public ApplicationBusyException( string message )
    {
      _message = message;
    }
  }

  public class NotNamedRangeException : FENDALIOException
  {
    /// <summary>
    /// The parameterless constructors in this group chain down to System.Exception with no message,
    /// so Message then shows the runtime's default text that names the exception type.
    /// </summary>
    public NotNamedRangeException() { }
    public NotNamedRangeException( string message ) : base( message ) { }
  }

  public class CannotDeleteNamedRangeException : FENDALIOException
  {
    public CannotDeleteNamedRangeException() { }
    public CannotDeleteNamedRangeException( string message ) : base( message ) { }
  }

  public class NoNamedRangeExistsOnRangeException : FENDALIOException
  {
    public NoNamedRangeExistsOnRangeException() { }
    public NoNamedRangeExistsOnRangeException( string message ) : base( message ) { }
  }

  public class NoActiveChartException : FENDALIOException
  {
    public NoActiveChartException() { }
    public NoActiveChartException( string message ) : base( message ) { }
  }

  public class NoActiveWindowView : FENDALIOException
  {
    public NoActiveWindowView() { }
    public NoActiveWindowView( string message ) : base( message ) { }
  }

  public class ExcelPluginDisabledException : FENDALIOException
  {
    public ExcelPluginDisabledException() { }
    public ExcelPluginDisabledException( string message ) : base( message ) { }
  }

  /// <summary>
  /// Root of the linking branch; a catch on it receives every type below that derives from it,
  /// including each closed KeyBindingCodeConflictException&lt;T&gt;.
  /// </summary>
  public class LinkingException : FENDALIOException
  {
    public LinkingException() { }
    public LinkingException( string message ) : base( message ) { }
    public LinkingException( string message, Exception innerException ) : base( message, innerException ) { }
  }

  /// <summary>
  /// A catch clause has to name a closed type such as KeyBindingCodeConflictException&lt;int&gt;,
  /// which matches only that T; catching LinkingException receives every T.
  /// </summary>
  public class KeyBindingCodeConflictException<T> : LinkingException
  {
    /// <summary>
    /// Holds the conflicting value supplied at construction; the private setter means it cannot be
    /// replaced from outside the class.
    /// </summary>
    public T Conflict { get; private set; }
    /// <summary>
    /// The message is optional and defaults to an empty string, which is passed to the base
    /// unchanged.
    /// </summary>
    public KeyBindingCodeConflictException( T newConfl, string message = "" )
      : base( message )
    {
      Conflict = newConfl;
    }
  }

  public class InvalidLinkSourceSelectedException : LinkingException
  {
    public InvalidLinkSourceSelectedException() : base( "Selection is invalid for linking." ) { }
  }

  public class WorksheetHiddenException : LinkingException
  {
    /// <summary>
    /// Fixed English text, while the neighbouring WorksheetNotSelectableException uses a localized
    /// lookup.
    /// </summary>
    public WorksheetHiddenException() : base( "Cannot perform Go to Source when the source worksheet is hidden. Please unhide the worksheet and then try again." ) { }
  }

  public class WorksheetHiddenForScenarios : LinkingException
  {
    public WorksheetHiddenForScenarios() : base( "Cannot apply scenario to a hidden worksheet. Please unhide the worksheet and then try again." ) { }
  }

  public class SlideHiddenException : LinkingException
  {
    public SlideHiddenException() : base( "Cannot perform Go to Source when the source slide is hidden. Please Unhide the slide and then try again." ) { }
  }

  public class WorksheetNotSelectableException : LinkingException
  {
    public WorksheetNotSelectableException() : base( FENDALIO.Localization.LocalString.Get( "WorkBookProtected_SelectionDisabled" ) ) { }
  }

  public class ExcelFileNotSavedException : LinkingException
  {
    public ExcelFileNotSavedException() : base( "The Excel workbook has not been saved. Please save the workbook and then try again." ) { }
  }

  public class ExcelDialogOpenException : LinkingException
  {
    public ExcelDialogOpenException() : base( "An Excel popup window is open." ) { }
  }

  public class NoPrinterInstalledException : LinkingException
  {
    /// <summary>
    /// Only a parameterless constructor exists, so the message is always the runtime default text.
    /// </summary>
    public NoPrinterInstalledException() { }
  }

  public class ShapeDeletedException : LinkingException
  {
    /// <summary>
    /// The id is concatenated into fixed text: "7" yields "Shape 7 not found.".
    /// </summary>
    public ShapeDeletedException( string shapeId ) : base( "Shape " + shapeId + " not found." ) { }
  }

  public class PowerPointPresentationOpenException : LinkingException
  {
    public PowerPointPresentationOpenException() { }
    public PowerPointPresentationOpenException( string message ) : base( message ) { }
  }

  public class PowerPointPresentationInProtectedModeException : LinkingException
  {
    public PowerPointPresentationInProtectedModeException() { }
    public PowerPointPresentationInProtectedModeException( string message ) : base( message ) { }
    /// <summary>
    /// The only LinkingException subclass here with an inner-exception overload, which keeps the
    /// underlying cause in InnerException.
    /// </summary>
    public PowerPointPresentationInProtectedModeException( string message, Exception innerException ) : base( message, innerException ) { }
  }

  public class DocumentPasswordProtectedException : LinkingException
  {
    public DocumentPasswordProtectedException() { }
    public DocumentPasswordProtectedException( string message ) : base( message ) { }
  }

  public class WorkbookHiddenException : LinkingException
  {
    public WorkbookHiddenException() { }
    public WorkbookHiddenException( string message ) : base( message ) { }
  }

  public class LinkedObjectNotFoundException : LinkingException
  {
    public LinkedObjectNotFoundException() { }
    public LinkedObjectNotFoundException( string message ) : base( message ) { }
  }

  public class PowerPointUnresponsiveException : LinkingException
  {
    public PowerPointUnresponsiveException() { }
    public PowerPointUnresponsiveException( string message ) : base( message ) { }
  }

  public class PowerPointNotOpenException : LinkingException
  {
    public PowerPointNotOpenException() { }
    public PowerPointNotOpenException( string message ) : base( message ) { }
  }

  public class WordNotOpenException : LinkingException
  {
    public WordNotOpenException() { }
    public WordNotOpenException( string message ) : base( message ) { }
  }

  public class ExcelFitToShapeTooManyExcelChartsSelectedException : LinkingException
  {
    public ExcelFitToShapeTooManyExcelChartsSelectedException() : base( FENDALIO.Localization.LocalString.Get( "Excel_FitToShape_TooManyExcelChartsSelectedErrorMsg" ) ) { }
  }

  public class ExcelFitToShapeExcelRangeLimitException : LinkingException
  {
    /// <summary>
    /// Parameterless only and no localized text is attached, unlike its fit-to-shape siblings, so
    /// Message is the runtime default.
    /// </summary>
    public ExcelFitToShapeExcelRangeLimitException() { }
  }

  public class ExcelFitToPptShapeNoExcelChartSelectedException : LinkingException
  {
    public ExcelFitToPptShapeNoExcelChartSelectedException() : base( FENDALIO.Localization.LocalString.Get( "Excel_PowerPointFitToShape_NoChartSelectedErrorMsg" ) ) { }
  }

  public class ExcelFitToWordShapeNoExcelChartSelectedException : LinkingException
 {
     public ExcelFitToWordShapeNoExcelChartSelectedException() : base( FENDALIO.Localization.LocalString.Get( "Excel_WordFitToShape_NoChartSelectedErrorMsg" ) ) { }
 }

  public class ExcelFitToPptShapeTooManyPptShapesSelectedException : LinkingException
  {
    public ExcelFitToPptShapeTooManyPptShapesSelectedException() : base( FENDALIO.Localization.LocalString.Get( "Excel_FitToPPTShape_TooManyPptShapesSelectedErrorMsg" ) ) { }
  }

  public class ExcelFitToPPTShapeChartSheetErrorException : LinkingException
  {
    public ExcelFitToPPTShapeChartSheetErrorException() : base( FENDALIO.Localization.LocalString.Get( "Excel_FitToPPTShape_ChartSheetErrorMsg" ) ) { }
  }

  public class ExcelFitToPPTShapePresentationNotOpenException : LinkingException
  {
    public ExcelFitToPPTShapePresentationNotOpenException() : base( FENDALIO.Localization.LocalString.Get( "Excel_FitToPPTShape_PresentationNotOpenErrorMsg" ) ) { }
  }

  public class ExcelFitToPptShapeNoPptShapeSelectedException : LinkingException
  {
    public ExcelFitToPptShapeNoPptShapeSelectedException() : base( FENDALIO.Localization.LocalString.Get( "Excel_FitToPPTShape_NoShapeSelectedErrorMsg" ) ) { }
  }

  public class PowerPointApplicationUnresponsiveException : LinkingException
  {
    /// <summary>
    /// A separate type from PowerPointUnresponsiveException above, so code that must handle both
    /// has to catch each one or catch LinkingException.
    /// </summary>
    public PowerPointApplicationUnresponsiveException() : base( FENDALIO.Localization.LocalString.Get( "PowerPoint_Validation_UnresponsiveApp" ) ) { }
  }

  public class ExcelFitToWordShapeChartSheetErrorException : LinkingException
 {
     public ExcelFitToWordShapeChartSheetErrorException() : base( FENDALIO.Localization.LocalString.Get( "Excel_FitToWordShape_ChartSheetErrorMsg" ) ) { }
 }

  public class ExcelFitToWordShapeTooManyWordShapesSelectedException : LinkingException
 {
     public ExcelFitToWordShapeTooManyWordShapesSelectedException() : base( FENDALIO.Localization.LocalString.Get( "Excel_FitToWordShape_TooManyWordShapesSelectedErrorMsg" ) ) { }
 }

  public class ExcelFitToWordShapeNoWordShapeSelectedException : LinkingException
 {
     public ExcelFitToWordShapeNoWordShapeSelectedException() : base( FENDALIO.Localization.LocalString.Get( "Excel_FitToWordShape_NoWordShapeSelectedErrorMsg" ) ) { }
 }

  public class ExcelFitToWordShapeWordNotOpenException : LinkingException
 {
     public ExcelFitToWordShapeWordNotOpenException() : base( FENDALIO.Localization.LocalString.Get( "Excel_FitToWordShape_WordNotOpenErrorMsg" ) ) { }
 }

  public class ExcelFitToWordShapeDocumentNotOpenException : LinkingException
 {
     public ExcelFitToWordShapeDocumentNotOpenException() : base( FENDALIO.Localization.LocalString.Get( "Excel_FitToWordShape_DocumentNotOpenErrorMsg" ) ) { }
 }

  public class ProtectedWorkbookException : LinkingException
  {
    /// <summary>
    /// The default text comes from localization; the string overload replaces it for callers with a
    /// more specific message.
    /// </summary>
    public ProtectedWorkbookException() : base( FENDALIO.Localization.LocalString.Get( "WorkbookProtectStructure" ) ) { }
    public ProtectedWorkbookException( string message ) : base( message ) { }
  }

  public class ProtectedWorksheetException : LinkingException
  {
    public ProtectedWorksheetException() : base( FENDALIO.Localization.LocalString.Get( "WorksheetProtectedStructure" ) ) { }
    public ProtectedWorksheetException( string message ) : base( message ) { }
  }

  /// <summary>
  /// Unlike the other slide and linking errors, this derives from FENDALIOException directly, so a
  /// catch on LinkingException does not get it. Message is exactly the constructor argument.
  /// </summary>
  public class SlideDeletedException : FENDALIOException
  {
    string _message;
    public override string Message
    {
      get
      {
        return _message;
      }
    }
    /// <summary>
    /// The base is built without a message, and no overload accepts an inner exception, so
    /// InnerException is always null.
    /// </summary>
    public SlideDeletedException( string message )
    {
      _message = message;
    }
  }

  public class PowerPointPluginDisabledException : FENDALIOException
  {
    public PowerPointPluginDisabledException() { }
    public PowerPointPluginDisabledException( string message ) : base( message ) { }
  }

  /// <summary>
  /// Base for shared-memory failures; only a message can be supplied, and a catch on it also
  /// receives SharedMemoryManagerObjectTooLarge.
  /// </summary>
  public class SharedMemoryManagerException : FENDALIOException
  {
    public SharedMemoryManagerException( string message ) : base( message ) { }
  }

  public class SharedMemoryManagerObjectTooLarge : SharedMemoryManagerException
  {
    /// <summary>
    /// Public mutable field holding the size as passed by the caller; it is not included in
    /// Message, so handlers must read it directly.
    /// </summary>
    public long Size;
    public SharedMemoryManagerObjectTooLarge( string message, long size ) : base( message )
    {
      this.Size = size;
    }
  }

  public class UndoException : FENDALIOException
  {
    /// <summary>
    /// Internal, so only code in this assembly, or in assemblies it grants access to, can read or
    /// change it after construction.
    /// </summary>
    internal bool IsSafeToContinueUndo { get; set; }

    /// <summary>
    /// Chains to the full constructor with no inner exception and safeToContinue set to false.
    /// </summary>
    public UndoException( string message ) : this( message, null, false ) { }

    public UndoException( string message, Exception innerException, bool safeToContinue )
      : base( message, innerException )
    {
      IsSafeToContinueUndo = safeToContinue;
    }
  }

  public class UndoOnProtectedSheetException : UndoException
  {
    /// <summary>
    /// Always constructed with no inner exception and IsSafeToContinueUndo false; the caller cannot
    /// choose otherwise, though code inside the assembly can still change the flag afterwards.
    /// </summary>
    public UndoOnProtectedSheetException( string message ) : base( message, null, false ) { }
  }

  /// <summary>
  /// Plain FENDALIOException subclass whose message is either the caller's text or, from the
  /// parameterless form, the runtime default.
  /// </summary>
  public class WindowNotFoundException : FENDALIOException
  {
    public WindowNotFoundException() { }
    public WindowNotFoundException( string message ) : base( message ) { }
  }
}
