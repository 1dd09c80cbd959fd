using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using FENDALIO.InputHandling;
using FENDALIO.Logging;
using FENDALIO.PlatformInvoke;
using Constants = FENDALIO.PlatformInvoke.Constants;
using FENDALIO.Settings;
using FENDALIO.UsageTracking;
using FENDALIO.Interfaces;
using MITEZA.Trace;

namespace MITEZA.CommandRouter
{
  /// <summary>
  /// AbstractQuickKeyRouter : Abstract class to do quickKey Routing.  This one handles setting up routing under the induction that derived classes will be handling the behaviors.
  /// </summary>
  public abstract class AbstractQuickKeyRouter
  {
    private bool _started;
    protected AbstractCommandRouter _commandRouter;
    protected abstract IDictionary<int, QuickKeyBinding> KeyBindings { get; }
    protected abstract string MainWindowClass { get; }
    protected abstract bool EnableFENDALIOQuickKeys { get; }

    public AbstractCommandRouter CommandRouter
    {
      get { return _commandRouter; }
    }

  /// <summary>
  /// When we turn off hijacking the Save As key bindings, we must allow the native binding to execute if it has been
  /// bound to a FENDALIO quick key.
  /// Mapping has the form "<FENDALIO Command ID>" -> "<native key mask>"
  /// </summary>
  public Dictionary<int, string> UnprotectedNativeKeyBindings
  {
    get
    {
      // Windows Save As quick key mask, note that even in a non-English locale, this stays constant because the keyname does not get localized.
      var defaultMappings = new Dictionary<int, string>();
      const int saveAsCommandId = 136;
      const string windowSaveAsMask = "C-A";
      defaultMappings[saveAsCommandId] = windowSaveAsMask;
      return defaultMappings;
    }
  }


  protected AbstractQuickKeyRouter(AbstractCommandRouter commandRouter)
    {
      _commandRouter = commandRouter;
    }

    bool EnableF1Key
    {
      get { return CoreSettings.Instance.EnableF1Key; }
    }

    /// <summary>
    /// Starts the quickSleuthKey router -- that is, sets up the event handlers to intercept
    /// all key strokes.
    /// </summary>
    public void Start()
    {
      if (_started)
        throw new Exception(
          "Attempting to restart the Quick Key Router while it is already running.");

      if (TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
        TraceLogger.Instance.Get(TraceCategory.KeyMaskingAndMacroEvents).TraceInformation(
          "***************Starting Quick Key Router");
      KeyboardListener.Instance.StartListening();
      KeyboardListener.Instance.KeyDown += CheckIfQuickKey;
      _started = true;
    }

    /// <summary>
    /// Stops the quickSleuthKey router -- that is, tears down the event handlers that intercept
    /// all key strokes.
    /// </summary>
    public void Stop()
    {
      if (!_started)
        throw new Exception(
          "Attempting to stop the Quick Key Router while it is already stopped.");

      if (TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
        TraceLogger.Instance.Get(TraceCategory.KeyMaskingAndMacroEvents).TraceInformation(
          "***************Stopping Quick Key Router");

      KeyboardListener.Instance.KeyDown -= CheckIfQuickKey;
      KeyboardListener.Instance.StopListening();
      _started = false;
    }

    /// <summary>
    /// Checks each keyboard action to see if its a Quick Key, and if so passes it to
    /// the CommandRouter for execution.
    /// </summary>
  protected void CheckIfQuickKey(object sender, KeyEventArgsFENDALIO e)
  {
    // F1 is suppressed before any other check, including whether quick keys are enabled or which
    // window has focus.
    if (e.KeyCode == Keys.F1 && !EnableF1Key)
    {
      e.EatKey = true;
      return;
    }
 // Trace Event Manager 
    if (TraceEventManager.ShouldFixPrecedentsFocus)
    {
      IntPtr handle = TraceEventManager.TracePrecedentsHandle;
      if (TraceEventManager.TracePrecedentsHandle != IntPtr.Zero)
      {
        User32.SetFocus(TraceEventManager.TracePrecedentsHandle);
        TraceEventManager.ShouldFixPrecedentsFocus = false;
      }
    }

    if (TraceEventManager.ShouldFixDependentsFocus)
    {
      IntPtr handle = TraceEventManager.TraceDependentsHandle;
      if (TraceEventManager.TraceDependentsHandle != IntPtr.Zero)
      {
        User32.SetFocus(TraceEventManager.TraceDependentsHandle);
        TraceEventManager.ShouldFixDependentsFocus = false;
      }
    }

  if (!EnableFENDALIOQuickKeys)
      return;
    // Plain keys without Ctrl, Alt or Shift are never quick keys.
    if (e.Modifiers == 0)
      return;

    // A lone modifier press is ignored so that the mask is built only when the final key arrives.
    if (e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Alt || e.KeyCode == Keys.ShiftKey)
        return;

    if (!MainWindowOrChildHasFocus())
      return;

    //during recording we swallow all key releases from fendalio and not the application
    if (e.PreviousKeyState == KeyEventKeyState.WasDown)
    {
      var recordingKeyMask = BuildKeyMask(e);
      if (_commandRouter.IsNativeBinding(recordingKeyMask))
      {
        e.EatKey = true;
      }
      return;
    }

    //build a key mask
    string keyMask = BuildKeyMask(e);

    if (TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
      TraceLogger.Instance.Get(TraceCategory.KeyMaskingAndMacroEvents).TraceInformation(
        "Key Mask: " + keyMask);

    //looks up the quick key binder, and sees if it has a command associated with that binding.
    int commandID = CoreSettings.Instance.GetQuickKeyCommandID(KeyBindings, keyMask);
    bool keyMaskIsNative = _commandRouter.IsNativeBinding(keyMask);

    //we're doing something the masks match
    if (commandID > 0)
    {
      if (TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
        TraceLogger.Instance.Get(TraceCategory.KeyMaskingAndMacroEvents).TraceInformation(
          "Quick Key Triggered: " + keyMask + ":" + commandID);
      EntryPointHelper.CurrentThreadTriggerType = TriggerTypes.QuickKey;

      // deal with the modified native windows bindings that replaced the fendalio functionality
      int conflictingCommandId = 0;
      string oldNativeKeyMask;
      // For a command such as Save As (ID 136 → "C-A") bound to another mask, its binding is
      // swapped for the duration of the call. Example: Save As on "CS-X" while command 50 holds
      // "C-A" gives 50 → "CS-X" and 136 → "C-A" during routing.
      if (UnprotectedNativeKeyBindings.TryGetValue(commandID, out oldNativeKeyMask))
      {
        if (keyMask == oldNativeKeyMask)
        {
          // binding hasnt changed for this window command, equal bindings will mess things up
          return;
        }
        // get the fendalio command that currently is bound to the stash that used by the unprotected win command, save off commandid
        conflictingCommandId = CoreSettings.Instance.GetQuickKeyCommandID(KeyBindings, oldNativeKeyMask);
        if (conflictingCommandId > 0)
        {
          // move the conflicting command onto the pressed key mask
          KeyBindings[conflictingCommandId].KeyMask = keyMask;
        }
        // conflicting fendalio key binding has been stashed, so save off the native key binding
        KeyBindings[commandID].KeyMask = oldNativeKeyMask;
      }

      // The swapped bindings are restored once routing has finished, whatever its outcome.
      bool routed;
      try
      {
        routed = _commandRouter.RouteCommand(commandID, keyMaskIsNative);
      }
      finally
      {
        // reset key stash if it was used
        if (oldNativeKeyMask != null)
        {
          if (conflictingCommandId > 0) // restore command that was stashed
          {
            KeyBindings[conflictingCommandId].KeyMask = oldNativeKeyMask;
          }
          // restore the command's own key binding
          KeyBindings[commandID].KeyMask = keyMask;
        }
      }

      if (routed)
      {
        e.EatKey = true;
      }
    }
    else if (keyMaskIsNative && CoreSettings.Instance.IsLoggedIn)
    {
      //user has a command bound to the key mask & the command router is showing it handles the binding natively
      e.EatKey = true;
    }
  }


    /// <summary>
    /// Validates that our main window is the current focus window
    /// </summary>
    /// <returns>true if main window is focus, false if some other window is focus</returns>
    protected bool MainWindowOrChildHasFocus()
    {
      IntPtr handleFocusedWindow = User32.GetFocus();
      IntPtr handleRootWindow = User32.GetAncestor(handleFocusedWindow,
                                                   Constants.GetAncestorFlags.ROOT_WINDOW);
      string rootClassName = User32.GetClassName(handleRootWindow);
      bool mainWindowHasFocus = rootClassName == MainWindowClass;

      bool focusedWindowFound = IsFocusedWindowFound(handleFocusedWindow, handleRootWindow);

      if (!mainWindowHasFocus && focusedWindowFound &&
          TraceLogger.Instance.ShouldTrace(TraceEventType.Information))
        TraceLogger.Instance.Get(TraceCategory.KeyMaskingAndMacroEvents).TraceInformation(
          "**************** Quick Key Processing Skipped: Root window does not match. Current window: " +
          rootClassName);

      // With no focus or no root window, keys are still processed; only a known foreign root
      // window blocks them.
      return (mainWindowHasFocus || !focusedWindowFound);
    }

  protected bool IsFocusedWindowFound(IntPtr hwd, IntPtr hwndRoot)
  {
    return (!hwd.Equals(IntPtr.Zero) && !hwndRoot.Equals(IntPtr.Zero));
  }

  /// <summary>
  /// Given KeyEventArgs e, builds a keyMask string of the form "CA-Q" (if CTRL and ALT pressed with
  /// "Q" key), using 'C' for CTRL, 'A' for ALT and 'S' for SHIFT.
  /// </summary>
  protected string BuildKeyMask(KeyEventArgsFENDALIO e)
    {
      var result = new System.Text.StringBuilder(16);
      if (e.Control)
        result.Append('C');
      if (e.Alt)
        result.Append('A');
      if (e.Shift)
        result.Append('S');

      result.Append('-');
      // Keys.ToString gives the enum name, for example "D1" or "F5", and not the typed character,
      // so masks do not depend on the locale.
      result.Append(e.KeyCode.ToString());

      return result.ToString();
    }
  }
}
