using System;

using MITEZA.Localization;

namespace MITEZA.Automators
{
  /// <summary>
  ///   Manages the <see cref="AutomationContext" /> that utilizes the <see cref="IOfficeAutomator" />.
  /// </summary>
  public class AutomationContextProvider
  {
    /// <summary>
    ///   Singlton instance to access the <see cref="AutomationContextProvider" />.
    /// </summary>
    public static AutomationContextProvider Instance = new AutomationContextProvider();

    /// <summary>
    /// Private constructor keeps Instance as the only provider; the field is public and not
    /// readonly, so it can still be reassigned.
    /// </summary>
    private AutomationContextProvider()
    {
    }

    /// <summary>
    ///   Sets the <see cref="AutomationContext" /> to use.
    /// </summary>
    /// <param name="context"><see cref="AutomationContext" />to use.</param>
    public void SetActive(IAutomationContext context)
    {
      // Only one context may be active at a time; callers must UnsetActive before switching.
      if(_automationContext != null)
        throw new InvalidOperationException(CONTEXT_ALREADY_SET_ERRROR);

      _automationContext = context;
      // Subscribing means disposing the context clears it from the provider automatically.
      _automationContext.ContextDisposing += UnsetActive;
    }

    /// <summary>
    ///   Unsets the active <see cref="AutomationContext" />.
    /// </summary>
    public void UnsetActive()
    {
      if(_automationContext == null)
        return;

      // Unsubscribe so a later dispose of the old context cannot clear a different active context.
      _automationContext.ContextDisposing -= UnsetActive;
      _automationContext = null;
    }

    /// <summary>
    ///   Tries to provide the active <see cref="AutomationContext" />.
    /// </summary>
    /// <param name="activeContext">The active automation context.</param>
    /// <returns><c>true</c> if there is a active <see cref="AutomationContext"/> to use, otherwise false.</returns>
    public bool TryGetActive(out IAutomationContext activeContext)
    {
      if(_automationContext == null)
      {
        activeContext = null;
        return false;
      }

      activeContext = _automationContext;
      return true;
    }

    /// <summary>
    ///   Gets the active <see cref="AutomationContext" />.
    /// </summary>
    /// <returns> <see cref="AutomationContext" />to use.</returns>
    public IAutomationContext GetActive()
    {
      IAutomationContext context;
      if(TryGetActive(out context))
        return context;

      // Throws rather than returning null, so GetFromContext callers fail fast when nothing is
      // active.
      throw new InvalidOperationException(NO_CONTEXT_SET_ERRROR);
    }

    private IAutomationContext _automationContext;

    private string CONTEXT_ALREADY_SET_ERRROR = ResourceStrings.Automators_AutomationContextProvider_CONTEXT_ALREADY_SET_ERRROR;
    private string NO_CONTEXT_SET_ERRROR = ResourceStrings.Automators_AutomationContextProvider_NO_CONTEXT_SET_ERRROR;
  }
}
