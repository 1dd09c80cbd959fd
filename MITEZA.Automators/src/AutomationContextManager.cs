using System;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.Automators
{
  /// <summary>
  ///   An <see cref="AutomationContext" /> manager for <see cref="IOfficeAutomator" /> 
  /// </summary>
  public class AutomationContextManager : LinkContext
  {
    /// <summary>
    /// Static and never read or written in this class.
    /// </summary>
    private static Dictionary<Type, Type> s_invokerTypeToAutomatorType = new Dictionary<Type, Type>();

    private Dictionary<Type, IAutomationContext> _automatorTypeToCachedAutomationContext = new Dictionary<Type, IAutomationContext>();

    /// <summary>
    ///   Sets <see cref="IAutomationContext" /> that will utilize the <see  cref="IOfficeAutomator" /> 's instance that corresponds with the <see cref="typeOfAutomatorToUse" />.
    /// </summary>
    /// <param name="typeOfAutomatorToUse">The type of automator to use.</param>
    public void SetActiveFor(Type typeOfAutomatorToUse)
    {
      // If the active context already uses the requested automator type, nothing changes;
      // otherwise the active one is unset but not disposed, since it may still be cached here.
      var provider = AutomationContextProvider.Instance;
      IAutomationContext activeContext;
      if(provider.TryGetActive(out activeContext))
      {
        if(activeContext.Automator.GetType() == typeOfAutomatorToUse)
          return;

        provider.UnsetActive();
      }

      IAutomationContext cachedContext;
      if(!_automatorTypeToCachedAutomationContext.TryGetValue(typeOfAutomatorToUse, out cachedContext))
      {
        // The type needs a public parameterless constructor and must implement IOfficeAutomator,
        // or the cast below throws.
        var automator = Activator.CreateInstance(typeOfAutomatorToUse);
        // The AutomationContext constructor itself registers the new context as active, so no
        // SetActive call is needed on this path.
        _automatorTypeToCachedAutomationContext[typeOfAutomatorToUse] = new AutomationContext((IOfficeAutomator)automator);
      }
      else
      {
        // A cached context re-registers here; it was unset above, so SetActive does not throw for
        // an existing context.
        provider.SetActive(cachedContext);
      }
    }

    /// <summary>
    ///   Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public override void Dispose()
    {
      try
      {
        // Base disposal runs first and the cached contexts are still disposed even if it throws.
        base.Dispose();
      }
      finally
      {
        // call the Dispose of each AutomationContext to clean up any messes
        foreach(var context in _automatorTypeToCachedAutomationContext.Values.Reverse())
        {
          // Reverse gives a reverse of enumeration order; each disposal raises ContextDisposing,
          // which unsets it if it is active.
          context.Dispose();
        }
        _automatorTypeToCachedAutomationContext.Clear();
      }
    }
  }
}
