using System;

namespace MITEZA.Automators
{
  /// <summary>
  ///   Representing a context that contains refrences to multiple objects that communicate/automate other objects.
  /// </summary>
  public class LinkContext : ILinkContext
  {
    private bool _disposed;
    /// <summary>
    ///   Called when the context is disposing.
    /// </summary>
    public event Action ContextDisposing;

    /// <summary>
    ///   Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public virtual void Dispose()
    {
      if(_disposed)
        return;

      // Raised only once; subscribers such as the provider use it to drop references to this
      // context.
      if(ContextDisposing != null)
        ContextDisposing();

      // Set after the event, so an exception from a handler leaves the context not disposed.
      _disposed = true;
    }
  }
}
