/*
 * Exposes the shared-memory clipboard provider to a webview host through COM, with a synchronous
 * data read. It keeps the distinct names it registered plus a count of registrations per name, so
 * disposal can release every provider reference this wrapper still holds.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Dispose;

#nullable enable

namespace WELRINIX.Clients.Office.Common.IPC
{
  [ComVisible(true)]
  [Guid("B5608F16-46DA-4E45-85E6-D60D251CEAE7")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [ComDefaultInterface(typeof(ISharedMemoryClipboardProviderWebviewAdapter))]
  public class SharedMemoryClipboardProviderWebviewAdapter : Disposable, ISharedMemoryClipboardProviderWebviewAdapter
  {
    private readonly SharedMemoryClipboardProvider clipboardProvider;
    private HashSet<string> registeredClipboards = new HashSet<string>();
    /// <summary>
    /// Kept in step with registeredClipboards: a name is in the set exactly while it has a count
    /// here.
    /// </summary>
    private readonly Dictionary<string, int> registrationCounts = new Dictionary<string, int>();

    public SharedMemoryClipboardProviderWebviewAdapter(SharedMemoryClipboardProvider clipboardProvider)
    {
      this.clipboardProvider = clipboardProvider;
    }

    /// <summary>
    /// Each call adds one reference in the provider; the number of registrations per name is counted
    /// so disposal releases every reference this wrapper still holds.
    /// </summary>
    public void RegisterClipboard(string name, bool isGlobal)
    {
      this.clipboardProvider.RegisterClipboard(name, isGlobal);
      this.registeredClipboards.Add(name);
      // A missing name yields a count of 0, so the first registration stores 1.
      this.registrationCounts.TryGetValue(name, out var count);
      this.registrationCounts[name] = count + 1;
    }

    public bool UnregisterClipboard(string name)
    {
      // The provider returns true for any name it knows, including names registered only through
      // other wrappers, so the local count is only changed when that call succeeds.
      var unregistered = this.clipboardProvider.UnregisterClipboard(name);
      if (unregistered)
      {
        // The name is dropped once every registration made through this wrapper has been released.
        if (this.registrationCounts.TryGetValue(name, out var count) && count > 1)
        {
          // For example, a name registered three times drops to 2 here and stays recorded.
          this.registrationCounts[name] = count - 1;
        }
        else
        {
          this.registrationCounts.Remove(name);
          this.registeredClipboards.Remove(name);
        }
      }

      return unregistered;
    }

    public string GetData(string name)
    {
      // Returns null for an unknown name or when no data is available.
      return this.clipboardProvider.GetStringData(name);
    }

    public override void DisposeManaged()
    {
      base.DisposeManaged();

      foreach (var registeredClipboard in this.registeredClipboards)
      {
        // Ensure their clipboards get properly unregistered
        if (!this.registrationCounts.TryGetValue(registeredClipboard, out var count))
        {
          // Falls back to one release for a name that has no recorded count.
          count = 1;
        }

        // A name still counted at 2 leads to two provider unregister calls.
        for (var i = 0; i < count; i++)
        {
          this.clipboardProvider.UnregisterClipboard(registeredClipboard);
        }
      }
    }
  }
}
