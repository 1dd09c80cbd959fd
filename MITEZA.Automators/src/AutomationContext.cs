using System;

namespace MITEZA.Automators
{
  /// <summary>
  ///   Represents context that contains a reference to an <see cref="IOfficeAutomator" />.
  /// </summary>
  public class AutomationContext : LinkContext, IAutomationContext
  {
    /// <summary>
    /// Guards against a second Dispose disposing the automator twice.
    /// </summary>
    private bool _disposed;
    private IOfficeAutomator _automator;

    /// <summary>
    ///   Initializes a new instance of the <see cref="AutomationContext" /> class.
    /// </summary>
    /// <param name="automator">The automator.</param>
    /// <exception cref="ArgumentNullException"><c>automator</c> is <c>null.</c></exception>
    public AutomationContext(IOfficeAutomator automator)
    {
      if(automator == null)
        throw new ArgumentNullException("automator");
      // Registration happens in the constructor, so constructing a second context while one is
      // active throws from SetActive.
      _automator = automator;

      // register this as the current automation context
      AutomationContextProvider.Instance.SetActive(this);
    }
    /// <summary>
    ///   Gets the automator.
    /// </summary>
    /// <value>The automator.</value>
    public IOfficeAutomator Automator
    {
      get { return _automator; }
    }

    /// <summary>
    ///   Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public override void Dispose()
    {
      if(_disposed)
        return;

      // The base raises ContextDisposing first, which unsets this context as active before the
      // automator it exposes is disposed.
      base.Dispose();
      _automator.Dispose();

      _disposed = true;
    }
  }
}
