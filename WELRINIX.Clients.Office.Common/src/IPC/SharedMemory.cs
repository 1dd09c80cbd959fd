/*
 * Manages named shared-memory clipboards that other processes publish string data to, and raises
 * DataAvailable in this process when new data arrives. Each name maps to one reference-counted
 * context holding the clipboard, its subscription and a debounce timer. RegisterClipboard creates
 * the context on the first call for a name and adds a reference on later calls.
 * UnregisterClipboard drops a reference and tears the context down at zero. GetStringData reads
 * the current contents, and DisposeManaged tears down every remaining context regardless of count.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using FENDALIO.IPC.SharedMemory;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Remote;

#nullable enable

namespace WELRINIX.Clients.Office.Common.IPC
{
  /// <summary>
  /// Name is the caller's registration key, not the process-prefixed name used for the clipboard
  /// itself.
  /// </summary>
  [Serializable]
  public class DataAvailableEventArgs : EventArgs
  {
    public DataAvailableEventArgs(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }
  }

  public class SharedMemoryClipboardProvider : RemoteObject
  {
    private const int minClipboardSizeBytes = 1024;
    private const int maxClipboardSizeBytes = 524288;
    private const int timeout = 5000;
    /// <summary>
    /// Lower bound in milliseconds for the debounce delay read from settings.
    /// </summary>
    private const int minThrottle = 50;

    /// <summary>
    /// Must be injected before the first registration of any new name, since the add path
    /// dereferences it.
    /// </summary>
    [Dependency]
    public MetadataManager? MetadataManager { get; set; }

    /// <summary>
    /// Keyed by the caller's name, so a global and a local registration under the same name share
    /// one entry.
    /// </summary>
    private readonly ConcurrentDictionary<string, ClipboardContext> registeredClipboards;
    private readonly int processId;

    public event EventHandler<DataAvailableEventArgs>? DataAvailable;

    public SharedMemoryClipboardProvider() : base(true)
    {
      this.processId = Process.GetCurrentProcess().Id;
      this.registeredClipboards = new ConcurrentDictionary<string, ClipboardContext>();
    }

    private bool TryGetClipboardContext(string name, out ClipboardContext context)
    {
      return this.registeredClipboards.TryGetValue(name, out context);
    }

    private bool TryGetClipboard(string name, out PubSubSharedMemoryClipboard? clipboard)
    {
      if (this.TryGetClipboardContext(name, out var context))
      {
        clipboard = context.Clipboard;
        return true;
      }

      clipboard = null;
      return false;
    }

    private string GetApiClipboardName(string name, bool isGlobal)
    {
      if (isGlobal)
      {
        return name;
      }

      // For example, process 4120 registering "sel" locally gets "4120:sel", so each process has
      // its own channel, while a global name is shared by all processes.
      return $"{this.processId}:{name}";
    }

    /// <summary>
    /// Bundles what must be torn down together for one name; the count changes through Interlocked
    /// so concurrent register and unregister calls do not lose updates.
    /// </summary>
    private class ClipboardContext
    {
      private int referenceCount = 0;

      public ClipboardContext(PubSubSharedMemoryClipboard clipboard, IpcPubSubEventHandler eventHandler, System.Threading.Timer timer)
      {
        this.Clipboard = clipboard;
        this.EventHandler = eventHandler;
        this.Timer = timer;
      }

      public PubSubSharedMemoryClipboard Clipboard { get; private set; }

      public IpcPubSubEventHandler EventHandler { get; private set; }

      public System.Threading.Timer Timer { get; private set; }

      public int ReferenceCount
      {
        get
        {
          return this.referenceCount;
        }
      }

      public int IncrementReference()
      {
        return System.Threading.Interlocked.Increment(ref this.referenceCount);
      }

      public int DecrementReference()
      {
        return System.Threading.Interlocked.Decrement(ref this.referenceCount);
      }
    }

    public void RegisterClipboard(string name, bool isGlobal)
    {
      // The first registration of a name runs the add factory, which starts the count at 1; later
      // registrations run the update delegate, which adds one.
      this.registeredClipboards.AddOrUpdate(name,
        (n) =>
        {
          var clipboardName = this.GetApiClipboardName(name, isGlobal);
          var clipboard = new PubSubSharedMemoryClipboard(clipboardName, minClipboardSizeBytes, maxClipboardSizeBytes, timeout, SharedClipboardFormat.String);

          // A setting of 20 gives a 50 ms delay, and a setting of 200 stays at 200.
          var dataAvailableThrottle = Math.Max(this.MetadataManager!.GetObject<int>(MetadataType.Setting, "PubSubSharedClipboardThrottleMilliseconds"), minThrottle);
          // Declared before the handler so the handler's closure can capture it, and assigned
          // before Subscribe so no notification can reach a null timer.
          System.Threading.Timer throttleTimer = null;

          // Each publish notification restarts the one-shot timer (period -1), so a burst of
          // publishes inside the delay window raises DataAvailable once, after the burst ends.
          var eventHandler = new IpcPubSubEventHandler(() =>
          {
            // Simple way to debounce messages on a shorter time interval.
            throttleTimer.Change(dataAvailableThrottle, -1);
          });

          // Created with no due time, so the timer stays idle until the handler calls Change.
          throttleTimer = new System.Threading.Timer((object o) =>
          {
            this.OnDataAvailable(name);
          });

          clipboard.Subscribe(eventHandler);
          var clipboardContext = new ClipboardContext(clipboard, eventHandler, throttleTimer);
          clipboardContext.IncrementReference();
          return clipboardContext;
        },
        (n, c) =>
        {
          c.IncrementReference();
          return c;
        });
    }

    public bool UnregisterClipboard(string name)
    {
      if (this.registeredClipboards.TryGetValue(name, out var context))
      {
        var references = context.DecrementReference();
        // Teardown order: the timer is disposed first so no debounced callback fires during
        // teardown, then the clipboard is unsubscribed and disposed, and the entry is removed
        // last.
        if (references <= 0)
        {
          // Try to remove the context and unsubscribe its event handler
          context.Timer.Dispose();
          context.Clipboard.Unsubscribe(context.EventHandler);
          context.Clipboard.Dispose();
          this.registeredClipboards.TryRemove(name, out context);
        }

        // Returns true for any known name, even when other references keep the clipboard alive,
        // and false only for a name never registered or already removed.
        return true;
      }

      return false;
    }

    /// <summary>
    /// Runs on the timer's thread-pool thread, not on the thread that registered the clipboard.
    /// </summary>
    protected virtual void OnDataAvailable(string name)
    {
      if (this.DataAvailable != null)
      {
        this.DataAvailable(this, new DataAvailableEventArgs(name));
      }
    }

    public string? GetStringData(string name)
    {
      if (this.TryGetClipboard(name, out var clipboard) &&
          clipboard!.DataAvailable)
      {
        // Returns null for an unknown name or when the clipboard reports no data.
        return clipboard.GetClipboardData<string>();
      }

      return null;
    }

    public override void DisposeManaged()
    {
      base.DisposeManaged();

      // Unregister and dispose of the clipboards
      foreach (var clipboardContext in this.registeredClipboards.Values)
      {
        // Each context is handled on its own, so one failing teardown does not stop the rest.
        try
        {
          clipboardContext.Timer.Dispose();
          clipboardContext.Clipboard.Unsubscribe(clipboardContext.EventHandler);
          clipboardContext.Clipboard.Dispose();
        }
        catch (Exception ex)
        {
          ex.HandleException(false, false);
        }
      }

      this.registeredClipboards.Clear();
    }
  }
}
