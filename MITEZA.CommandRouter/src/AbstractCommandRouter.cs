using System;
using System.Collections.Generic;
using System.Threading;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.OfficeWrappers;
using FENDALIO.Settings;
using FENDALIO.UsageTracking;
using MITEZA.Localization;
using MITEZA.Settings;

namespace MITEZA.CommandRouter
{
  /// <summary>
  /// MITEZA.CommandRouter.AbstractCommandRouter
  /// This class is the entry and checkpoint into the main macro in case of command failure to catch errors and route functions where they need to go - since there are so many
  /// quick keys that need routing and have so many instances.  The majority of the implementation is left to the derived classes based on the application running.
  /// </summary>
  public abstract partial class AbstractCommandRouter
  {
    private HashSet<string> _defaultNativeBindings;
    private System.Threading.Timer _timer;
    private int _commandIdInvokedBeforeLogin;
    /// <summary>
    /// Holds the first command pressed while logged out; 0 means none pending, so a command ID of 0
    /// can never be resumed.
    /// </summary>
    private bool _isCommandNative;
    protected Dictionary<string, int> _commandNameMap = new Dictionary<string, int>();
    protected Dictionary<int, Func<bool, bool>> _commandMap = new Dictionary<int, Func<bool, bool>>();
    protected abstract MITEZA.Settings.QuickKeySettings.QuickKeyManager KeyBindingManager { get; }
    protected abstract void InitializeInstanceFields(IOfficeApplication application);
    protected abstract void BuildCommandMap();
    public abstract void SetApplicationInteractivityStatus(bool status);
    protected virtual Dictionary<string, int> CommandNameMap
    {
      get { return _commandNameMap; }
    }

    protected virtual Dictionary<int, Func<bool, bool>> CommandMap
    {
      get { return _commandMap; }
    }

    /// <summary>
    /// Order matters: instance fields must exist before the command map is built, and conversion
    /// needs the name map to recover command names.
    /// </summary>
    public virtual void Initialize(IOfficeApplication application)
    {
      InitializeInstanceFields(application);
      BuildCommandMap();
      ConvertBindingsIfNecessary();
    }

    protected IDictionary<int, QuickKeyBinding> KeyBindings
    {
      get { return KeyBindingManager.KeyBindingsByCommandId; }
    }

    /// <summary>
    /// Have to convert the take the dictionary that represents the stuff we need to keep stored
    /// in isolated storage from the dictionaries we use for lookups.
    /// NOTE:  I should have made this a list for the dictionary in the first place since every
    /// time you save or retrieve from the isolated storage the dictionary has to go through this
    /// process.  Not performance expensive since it doesn't happen often but clumsy as hell and we
    /// don't have a bunch of quick keys that cost much to replace.
    /// </summary>
    protected void ConvertBindingsIfNecessary()
    {
      if (KeyBindingManager.KeyBindingsNeedConversion())
      {
        var convertedList = ConvertKeyBindingDictionaryToList();
        KeyBindingManager.SaveKeyBindingListToIsolatedStorage(convertedList);
      }
    }

    /// <summary>
    /// Once we have the Command Name map and the Command Code map we can set up our QuickKey bindings.
    /// Right now if you don't have these bindings set up appropriately then it will be as if the function is not handled.
    /// </summary>
    protected void AddCommandRouting(string commandName, int commandId, Func<bool, bool> function)
    {
      // Dictionary.Add throws on a duplicate name or ID, so each command can be registered only
      // once.
      CommandNameMap.Add(commandName, commandId);
      CommandMap.Add(commandId, function);
    }

    /// <summary>
    /// Method to convert a dictionary of binding objects relating the QuickKeyBinding (command name)
    /// to the key mask into a list of QuickKeyBinding objects that also includes their command names
    /// since the list has to be serialized
    /// </summary>
    /// <returns>A list of QuickKeyBindings for serialization</returns>
    protected List<QuickKeyBinding> ConvertKeyBindingDictionaryToList()
    {
      var keyBindings = KeyBindings;
      var invertedCommandNameMap = GetInvertedCommandNameMap();
      var result = new List<QuickKeyBinding>();

      // Each binding object is changed in place, so the entries in KeyBindings also pick up the
      // ID, name and MinVersion.
      foreach (int key in keyBindings.Keys)
      {
        var quickKeyBinding = keyBindings[key];
        quickKeyBinding.CommandId = key; // couldn't save command id above
        // deals with odd cases (we somehow end up with key mask bindings with command ID's not in the command name map) 
        try
        {
          // A missing ID throws KeyNotFoundException, which is logged; the binding is still added
          // without a command name.
          quickKeyBinding.CommandName = invertedCommandNameMap[key]; // save the command name as well as the quick key
        }
        catch (Exception)
        {
          Logger.Default.Error("AbstractCommandRouter: ConvertKeyBindingDictionaryToList Name Missing In Command Name Map(" + key + ")");
        }
        // past version lacked the MinVersion with the Command ID so can safely set it and not overwrite user settings
        if (quickKeyBinding.MinVersion == null)
        {
          quickKeyBinding.MinVersion = "1.00";
        }
        result.Add(quickKeyBinding);
      }
      return result;
    }

    /// <summary>
    /// Need to make a command name map that maps the command id's back to command names since we don't have them in the dictionary
    /// </summary>
    /// <returns>A lookup table that maps command id -> command name</returns>
    private Dictionary<int, string> GetInvertedCommandNameMap()
    {
      var result = new Dictionary<int, string>();
      foreach (string key in CommandNameMap.Keys)
      {
        // Two names mapped to the same command ID would make Add throw here.
        result.Add(CommandNameMap[key], key);
      }
      return result;
    }


    /// <summary>
    /// The friendly version of a top level error handler.
    /// </summary>
    /// <param name="e">The exception that was unhandled</param>
    /// <param name="showToast">Whether or not to display a Toast popup</param>
    private void HandleUnhandledException(Exception e, bool showToast = false)
    {
      Logger.Default.Error(e);
      if (showToast)
      {
        ToastNotificationManager.Instance.Show(ResourceStrings.OfficeTools_GeneralErrorMessage, ToastNotificationType.Error);
      }
    }

  /// <summary>
  /// Attempts to execute the specified command name by calling <seealso cref="RouteCommand(Int32, Boolean)"/>
  /// with the proper command ID
  /// </summary>
  /// <param name="commandName">Command name to execute</param>
  public bool RouteCommand(string commandName)
  {
    bool isCommandRouted = false;

    int commandId = 0;
    // An unknown name returns false without running anything or logging.
    if (CommandNameMap.TryGetValue(commandName, out commandId)){
      isCommandRouted = RouteCommand(commandId, false);
    }
    return isCommandRouted;
  }

  /// <summary>
  /// Attempts to execute the specified command ID by looking up the command & passing it to the appropriate execute function.
  /// In the event that the command ID is not found, this function returns false, otherwise the result of the command.
  /// </summary>
  /// <param name="commandId">Command ID to use for lookup</param>
  /// <param name="keyMaskIsNative">true if the KeyMask associated with the keystroke is native to the application, false otherwise</param>
  public bool RouteCommand(int commandId, bool keyMaskIsNative = false)
  {
    bool commandRouted = false;
    Func<bool, bool> commandObj = null;
    // An unknown ID returns false, but it is still recorded as recently used when the user is
    // logged in.
    if (CommandMap.TryGetValue(commandId, out commandObj))
    {
      try
      {
        if (CoreSettings.Instance.IsLoggedIn) // execute command if user is logged in
        {
          commandRouted = commandObj(false); // false indicates that we should really execute
          // The trigger type is reset only after a successful logged-in run; if the command
          // throws, it keeps its previous value.
          EntryPointHelper.CurrentThreadTriggerType = TriggerTypes.Unknown;
        }
        else if (!keyMaskIsNative)
        { // if user is not logged in, and command is not handled by Native app, trigger login and resume execution of command
          // Only the first command pressed while logged out is kept; later presses before login
          // report true but are dropped and do not start login again.
          if (_commandIdInvokedBeforeLogin == 0)
          {
            _commandIdInvokedBeforeLogin = commandId;
            _isCommandNative = keyMaskIsNative;
            InvokeLogin();
          }
          // Returning true makes the quick key router eat the key, so the keystroke does not reach
          // the application while login is pending.
          commandRouted = true;
        }
      }
      catch (Exception ex)
      {
        HandleUnhandledException(ex, true);
      }
    }

    // This is checked after execution, so a command that logs the user in is also recorded as
    // recently used.
    if (CoreSettings.Instance.IsLoggedIn)
    {
      KeyBindingManager.AddRecentlyUsedQuickKey(commandId);
    }
    return commandRouted;
  }

    /// <summary>
    /// Checks whether or not a call can be made to execute the specified command name by calling <seealso cref="CanExecute(Int32)"/>
    /// with the proper command ID
    /// </summary>
    /// <param name="commandName">Command name to check execution availability</param>
    public bool CanExecute(string commandName)
    {
      var canExecute = false;

      int commandId = 0;
      if (CommandNameMap.TryGetValue(commandName, out commandId))
      {
        canExecute = CanExecute(commandId);
      }
      return canExecute;
    }

  /// <summary>
  /// Checks the whether a call can be made to execute the specified command ID by looking up the command & calling
  /// check the appropriate function for a happy reply.
  /// </summary>
  /// <param name="commandId">Command ID to use for lookup</param>
  public bool CanExecute(int commandId)
  {
    bool result = false;
    Func<bool, bool> commandObj = null;
    if (CommandMap.TryGetValue(commandId, out commandObj))
    {
      try
      {
          // Passing true must only query availability; handlers depend on this flag to avoid side
          // effects.
          result = commandObj(true); // true indicates that we should not execute but just check to see if it's available
      }
      catch (Exception ex)
      {
        HandleUnhandledException(ex, false);
      }
    }
    return result;
  }

  /// <summary>
  /// Will be true if the key mask is bound to a command which should execute natively in the office application by default.
  /// </summary>
  /// <param name="keyMask">Key mask for the command, i.e. "CA-A1"</param>
  public bool IsNativeBinding(string keyMask)
  {
    bool isNativeBinding = false;

    if (_defaultNativeBindings == null)
    {
      // The native key masks are loaded once on first use and then cached for the life of the
      // router.
      _defaultNativeBindings = KeyBindingManager.GetDefaultNativeKeyMasks();
    }

    if (_defaultNativeBindings.Contains(keyMask))
    {
      isNativeBinding = true;
    }

    return isNativeBinding;
  }

  /// <summary>
  /// When a user's command has returned after the initial login, this method resumes command execution
  /// </summary>
  public void ResumeCommandExecution()
  {
    if (_commandIdInvokedBeforeLogin > 0) // resume execution if the first time a command was invoked the user was not logged in
    {
      // Resuming calls RouteCommand again while the pending ID is still set; the reset comes
      // afterwards, so a failed login is not queued a second time.
      RouteCommand(_commandIdInvokedBeforeLogin, _isCommandNative);
      ResetResumeCommand();
    }
  }

  /// <summary>
  /// Clear cached key mask of the last command invoked and user's execution result before login
  /// </summary>
  public void ResetResumeCommand()
  {
    _commandIdInvokedBeforeLogin = 0;
    _isCommandNative = false;
  }

  /// <summary>
  /// This runs on a thread-pool thread after the timer fires, not on the UI thread.
  /// </summary>
  private void ResetApplicationInteractiveStatus(object status)
  {
    if (_timer != null)
    {
      _timer.Dispose();
    }
    SetApplicationInteractivityStatus(true);
  }

  /// <summary>
  /// Invoke Login procedure when user invokes commands that require user to be logged in
  /// </summary>
  public void InvokeLogin()
  {
    Func<bool, bool> loginFunc = null;
    int loginCommandId = 0;
    // An earlier pending timer is disposed so that only the latest login's 3-second window
    // re-enables input.
    if (_timer != null)
    {
      _timer.Dispose();
    }
    // make application not interactive from the time when user invoke Login until Login procedure is starting
    SetApplicationInteractivityStatus(false);
    // set a time of 3 seconds for Login procedure to start and resume user input 
    _timer = new System.Threading.Timer(ResetApplicationInteractiveStatus, true, 3000, Timeout.Infinite);
    // Only invoke Login, later when user has logged in successfully, user's command will be recovered
    if (CommandNameMap.TryGetValue("Login", out loginCommandId) && CommandMap.TryGetValue(loginCommandId, out loginFunc))
    {
      loginFunc(false); // false indicates that we should really execute login command
    }
  }
  }
}
