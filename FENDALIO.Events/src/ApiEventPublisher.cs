/*
 * Publishes events as JSON to named shared-memory clipboards through a single lazily created,
 * process-wide instance. Each name maps to one cached clipboard, created on first use under a
 * lock. Names that are not global are prefixed with the current process id. Dispose releases every
 * cached clipboard, while the finalizer path releases nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Utilities;

namespace FENDALIO.Events
{
	public class ApiEventPublisher : IDisposable
	{
		private const int minClipboardSizeBytes = (1024);
		private const int maxClipboardSizeBytes = (1024 * 512);
		private const int timeout = 5000;

		private int processId;

		/// <summary>
		/// Lazy's default thread-safe mode ensures only one publisher is constructed even when
		/// threads race on Instance.
		/// </summary>
		private static Lazy<ApiEventPublisher> _instance = new Lazy<ApiEventPublisher>(() => { return new ApiEventPublisher(); });

		private readonly IDictionary<string, PubSubSharedMemoryClipboard> _clipboards;

		private object _syncObject = new object();

		private ApiEventPublisher()
		{
			processId = Process.GetCurrentProcess().Id;
			_clipboards = new Dictionary<string, PubSubSharedMemoryClipboard>();
		}

		~ApiEventPublisher()
		{
			Dispose(false);
		}

		public static ApiEventPublisher Instance
		{
			get
			{
				return _instance.Value;
			}
		}

		public void PublishApiEvent(string clipboardName, string eventId, bool isGlobal = false, params ApiEventArg[] args)
		{
			PubSubSharedMemoryClipboard clipboard = GetClipboard(clipboardName, isGlobal);

			ApiEvent apiEvent = new ApiEvent(eventId, args);
			clipboard.SetClipboardData<string>(JsonUtilities.ToJson(apiEvent, true, false));
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private string GetApiClipboardName(string clipboardName, bool isGlobal)
		{
			if (isGlobal == false)
			{
				// For process id 4120 and name "orders", this yields "4120:orders".
				return $"{processId}:{clipboardName}";
			}

			return clipboardName;
		}

		private PubSubSharedMemoryClipboard GetClipboard(string clipboardName, bool isGlobal)
		{
			PubSubSharedMemoryClipboard clipboard;
			lock (_syncObject)
			{
				// The cache key is the bare caller name without isGlobal. A later call with the
				// same name but a different isGlobal therefore reuses the clipboard created first.
				if (_clipboards.TryGetValue(clipboardName, out clipboard) == false)
				{
					// add
					clipboard = new
						PubSubSharedMemoryClipboard(GetApiClipboardName(clipboardName, isGlobal), minClipboardSizeBytes, maxClipboardSizeBytes, timeout, SharedClipboardFormat.Json); ;
					_clipboards.Add(clipboardName, clipboard);
				}
			}

			return clipboard;
		}

		protected virtual void Dispose(bool disposing)
		{
			// Clipboards are managed objects, so they are disposed only through explicit Dispose
			// and not from the finalizer.
			if (disposing)
			{
				lock (_syncObject)
				{
					foreach (PubSubSharedMemoryClipboard clipboard in _clipboards.Values)
					{
						clipboard.Dispose();
					}
					_clipboards.Clear();
				}
			}
		}
	}
}
