/*
 * Exposes the shared-memory clipboard provider to browser script through COM, and records each
 * registration so that disposal releases them. GetDataAsync runs the read through AsyncUtilities
 * and sends the result back to the browser in chunks, reporting through the named done and error
 * callbacks. Also declares exception types for shared-memory errors, one of which carries an
 * object size.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FENDALIO.IPC.SharedMemory;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Dispose;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Views;

#nullable enable

namespace WELRINIX.Clients.Office.Common.IPC
{
	public class SharedMemoryManagerException : Exception
	{
		public SharedMemoryManagerException(string message) : base(message)
		{
		}
	}

	public class SharedMemoryManagerObjectTooLarge : SharedMemoryManagerException
	{
		/// <summary>
		/// The size reported with the error, as passed to the constructor.
		/// </summary>
		public long Size;
		public SharedMemoryManagerObjectTooLarge(string message, long size) : base(message)
		{
			this.Size = size;
		}
	}

  [ComVisible(true)]
  [Guid("19B98857-1BB5-4C7C-B127-DB6CB1848AF3")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComDefaultInterface(typeof(ISharedMemoryClipboardProviderAdapter))]
  public class SharedMemoryClipboardProviderAdapter : Disposable, ISharedMemoryClipboardProviderAdapter
	{
    private readonly IBrowser browser;
    private readonly SharedMemoryClipboardProvider clipboardProvider;

    /// <summary>
    /// May hold the same name more than once, one entry per registration made through this adapter.
    /// </summary>
    private List<string> registeredClipboards = new List<string>();

    public SharedMemoryClipboardProviderAdapter(SharedMemoryClipboardProvider clipboardProvider, IBrowser browser)
    {
      this.clipboardProvider = clipboardProvider;
      this.browser = browser;
    }

    /// <summary>
    /// Repeated registrations add references in the provider and each is recorded in this list.
    /// </summary>
    public void RegisterClipboard(string name, bool isGlobal)
    {
      this.clipboardProvider.RegisterClipboard(name, isGlobal);
      this.registeredClipboards.Add(name);
    }

    public bool UnregisterClipboard(string name)
    {
      var unregistered = this.clipboardProvider.UnregisterClipboard(name);
      if (unregistered)
      {
        // List.Remove drops only the first matching entry, so each successful unregister removes
        // exactly one recorded registration.
        this.registeredClipboards.Remove(name);
      }

      return unregistered;
    }

    public void GetDataAsync(string name, int chunkSize, string callbackId, string doneMethod, string errorMethod)
    {
      AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () =>
      {
        // Data is null when the name is unknown or no data is available, and that null is what
        // gets transferred.
        var data = this.clipboardProvider.GetStringData(name);

        return ViewUtilities.TransferContent(this.browser, chunkSize, callbackId, data);
      });
    }

		public override void DisposeManaged()
    {
      base.DisposeManaged();

      // Releases one provider reference per recorded registration.
      foreach (var registeredClipboard in this.registeredClipboards)
      {
        // Ensure their clipboards get properly unregistered
        this.clipboardProvider.UnregisterClipboard(registeredClipboard);
      }
    }
	}
}
