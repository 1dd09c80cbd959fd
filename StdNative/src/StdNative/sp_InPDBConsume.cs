/*
 * Bridges managed code to native helpers for an Excel range, for unmanaged strings and buffers,
 * and for module teardown. RangeInfo turns an interop Range into an IDispatch pointer, wraps it in
 * a natively allocated block and keeps that block until Dispose calls bkd. The marshaling classes
 * own unmanaged memory and release it when disposed, and marshal_context disposes each IDisposable
 * entry it holds in list order. ModuleUninitializer is a process-wide stack of handlers, filled
 * through AddHandler under one lock and run newest first when the domain unloads or the process
 * exits.
 */
using Microsoft.VisualC;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace StdNative
{
	/// <summary>
	/// Field-less value type whose assignment hook takes raw pointers to both sides and leaves the
	/// destination unchanged, because its body is empty.
	/// </summary>
	[MiscellaneousBits(64)]
	[NativeCppClass]
	[DebugInfoInPDB]
	internal struct NativeRefPair
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeRefPair* destination, NativeRefPair* source)
		{
		}
	}
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	[NativeCppClass]
	internal struct NativeCopyBlock
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeCopyBlock* destination, NativeCopyBlock* source)
		{
		}
	}
	[NativeCppClass]
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	internal struct NativeMoveBlock
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeMoveBlock* destination, NativeMoveBlock* source)
		{
		}
	}
}
namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	[DebugInfoInPDB]
	internal struct BstrHandle
	{
		/// <summary>
		/// Holds the BSTR value as a raw 64-bit number; ReleaseBstr reads these same 8 bytes back
		/// through the handle pointer.
		/// </summary>
		private long _bstr;

		/// <summary>
		/// Copying is delegated entirely to Module1.ahr, with destination and source passed in that
		/// order.
		/// </summary>
		[SpecialName]
		public unsafe static void CopyBstr(BstrHandle* destination, BstrHandle* source)
		{
			Module1.ahr(destination, source);
		}

		[SpecialName]
		public unsafe static void ReleaseBstr(BstrHandle* handle)
		{
			// Reinterprets the handle as a long, which matches the layout of _bstr, and passes
			// that value to SysFreeString.
			Module1.SysFreeString(*(long*)handle);
		}
	}
}
namespace LanbeLio.Excel.Native
{
	public class DllMainManaged
	{
		public static void Load()
		{
		}
	}
}
namespace StdNative
{
	[MiscellaneousBits(64)]
	[NativeCppClass]
	[DebugInfoInPDB]
	internal struct NativeSwapBlock
	{
		/// <summary>
		/// As with the other Native*Block types, AssignFrom does no work here, so copying through
		/// it changes nothing.
		/// </summary>
		[SpecialName]
		public unsafe static void AssignFrom(NativeSwapBlock* destination, NativeSwapBlock* source)
		{
		}
	}
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct NativeAllocBlock
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeAllocBlock* destination, NativeAllocBlock* source)
		{
		}
	}
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	[NativeCppClass]
	internal struct NativeHashBlock
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeHashBlock* destination, NativeHashBlock* source)
		{
		}
	}
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	[NativeCppClass]
	internal struct NativeCompareBlock
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeCompareBlock* destination, NativeCompareBlock* source)
		{
		}
	}
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	[NativeCppClass]
	internal struct NativeIterBlock
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeIterBlock* destination, NativeIterBlock* source)
		{
		}
	}
}
namespace LanbeLio.Excel.Native
{
	public partial class RangeInfo : IDisposable
	{
		/// <summary>
		/// Points to the native wrapper built in the constructor, or is null when Module1.@new
		/// returned null; this object owns it once construction succeeds.
		/// </summary>
		private unsafe global::Excel.RangeWrapper* _range;

		public unsafe RangeInfo(Microsoft.Office.Interop.Excel.Range range)
		{
			// Obtains a COM IDispatch pointer for the Range; Marshal.GetIDispatchForObject returns
			// it with its reference count already incremented.
			IntPtr value = Marshal.GetIDispatchForObject(range);
			// Allocates 8 bytes of native memory for the wrapper before it is initialized, so a
			// failure in the next step must free this block.
			global::Excel.RangeWrapper* ptr = (global::Excel.RangeWrapper*)Module1.@new(8uL);
			// Set only after aef returns; if aef throws, the flag stays false and the finally
			// block deletes the raw allocation, so no native block is lost on failure.
			bool flagCppCatch = false;
			global::Excel.RangeWrapper* ptr2;
			try
			{
				// A null allocation skips aef and leaves the wrapper pointer null; otherwise aef
				// receives the block and the IDispatch pointer cast to the native Range type, and
				// its result becomes the wrapper.
				ptr2 = ((ptr == null) ? null : Module1.aef(ptr, (global::Excel.Range*)(void*)value));
				flagCppCatch = true;
			}
			finally
			{
				if (!flagCppCatch)
				{
					Module1.delete(ptr);
				}
			}
			// Assigned only after the try/finally completes normally, so a failed construction
			// never leaves _range set.
			this._range = ptr2;
		}

		public void SetFormula(string formula)
		{
		}

		/// <summary>
		/// Calls bkd for both true and false, so the disposing flag does not change what happens;
		/// the attribute lets corrupted-state exceptions be handled within this method.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			this.bkd();
		}

		/// <summary>
		/// Runs the true path, then tells the GC to skip finalization for this object.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
namespace msclr.interop
{
	/// <summary>
	/// Base for the marshaling nodes below; _Needs_Context is one static flag shared by all
	/// subclasses and starts as true.
	/// </summary>
	internal class context_node_base
	{
		public static bool _Needs_Context = true;
	}
	internal class marshal_context : IDisposable
	{
		/// <summary>
		/// Holds the nodes registered for cleanup; readonly, so the list object is never replaced,
		/// though its contents can change.
		/// </summary>
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		/// <summary>
		/// Visits entries from first to last and disposes each one that implements IDisposable,
		/// skipping the rest; an empty list does nothing. Entries remain in the list, so a second
		/// call visits them again.
		/// </summary>
		private void CleanUpAll()
		{
			LinkedList<object>.Enumerator enumerator = this._clean_up_list.GetEnumerator();
			if (enumerator.MoveNext())
			{
				do
				{
					IDisposable disposable = enumerator.Current as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
				while (enumerator.MoveNext());
			}
		}

		/// <summary>
		/// Cleans up only when disposing is true; the false path leaves the registered nodes
		/// untouched.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.CleanUpAll();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	internal class NativeBufferHolder : context_node_base, IDisposable
	{
		/// <summary>
		/// Native buffer that is passed to Module1.bbv on disposal.
		/// </summary>
		private unsafe sbyte* _ptr;

		private unsafe void FreeBuffer()
		{
			Module1.bbv(this._ptr);
		}

		/// <summary>
		/// Both branches pass _ptr to Module1.bbv, directly or through FreeBuffer, so the result is
		/// the same whichever value disposing has.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Module1.bbv(this._ptr);
			}
			else
			{
				this.FreeBuffer();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	internal class UnicodeStringMarshaler : context_node_base, IDisposable
	{
		private IntPtr _ip;

		/// <summary>
		/// StringToHGlobalUni copies the string into unmanaged memory as null-terminated UTF-16,
		/// and the caller's pointer is set to that block, valid only until this object is disposed.
		/// A null string yields IntPtr.Zero, which the free paths skip.
		/// </summary>
		public unsafe UnicodeStringMarshaler(char** _to_object, string _from_object)
		{
			IntPtr intPtr = Marshal.StringToHGlobalUni(_from_object);
			this._ip = intPtr;
			*_to_object = (char*)this._ip.ToPointer();
		}

		private void FreeString()
		{
			// Guards against IntPtr.Zero, which a null source string produces.
			if (this._ip != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(this._ip);
			}
		}

		/// <summary>
		/// Both branches free _ip behind the same zero check, so disposing makes no difference to
		/// the outcome.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				if (this._ip != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(this._ip);
				}
			}
			else
			{
				this.FreeString();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
namespace StdNative
{
	[NativeCppClass]
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	internal struct NativeLinkBlock
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeLinkBlock* destination, NativeLinkBlock* source)
		{
		}
	}
	[NativeCppClass]
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	internal struct NativeNodeBlock
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeNodeBlock* destination, NativeNodeBlock* source)
		{
		}
	}
	[MiscellaneousBits(64)]
	[NativeCppClass]
	[DebugInfoInPDB]
	internal struct NativeTreeBlock
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeTreeBlock* destination, NativeTreeBlock* source)
		{
		}
	}
	[MiscellaneousBits(64)]
	[NativeCppClass]
	[DebugInfoInPDB]
	internal struct NativeQueueBlock
	{
		[SpecialName]
		public unsafe static void AssignFrom(NativeQueueBlock* destination, NativeQueueBlock* source)
		{
		}
	}
}
namespace b
{
	/// <summary>
	/// Raised when a C++ module fails to load; its constructors only forward to Exception.
	/// </summary>
	[Serializable]
	internal class ModuleLoadException : Exception
	{
		/// <summary>
		/// Message text for a second failure that occurs while a load failure is being handled.
		/// </summary>
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

		protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
		{
		}

		public ModuleLoadException(string message) : base(message)
		{
		}
	}
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// Second exception raised while the primary one was being handled; it is serialized under
		/// the key NestedException.
		/// </summary>
		private Exception _nestedException;

		/// <summary>
		/// Same text that ToString uses inline; changing one copy does not change the other.
		/// </summary>
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		public Exception NestedException
		{
			get
			{
				return this._nestedException;
			}
			set
			{
				this._nestedException = value;
			}
		}

		protected ModuleLoadExceptionHandlerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			// Reads the same key that GetObjectData writes; renaming either side breaks
			// deserialization of a serialized instance.
			this.NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
		}

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
		{
			this.NestedException = nestedException;
		}

		/// <summary>
		/// Fills the four placeholders with the type, the message, the inner exception and the
		/// nested exception, using an empty string for each null. For example, message "load
		/// failed" with no inner or nested exception gives the type and message on the first line,
		/// followed by two empty marker-delimited sections.
		/// </summary>
		public override string ToString()
		{
			object[] array = new object[4];
			array[0] = base.GetType();
			array[1] = ((base.Message != null) ? base.Message : string.Empty);
			array[2] = ((base.InnerException != null) ? base.InnerException.ToString() : string.Empty);
			array[3] = ((this.NestedException != null) ? this.NestedException.ToString() : string.Empty);
			return string.Format("\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n", array);
		}

		[System.Security.SecurityCritical]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Stored with declared type Exception, so the constructor's GetValue with the same
			// type can read it back.
			info.AddValue("NestedException", this.NestedException, typeof(Exception));
		}
	}
	/// <summary>
	/// Process-wide stack of unload handlers; Stack enumerates from the most recent push, so
	/// handlers run newest first.
	/// </summary>
	internal class ModuleUninitializer : Stack
	{
		/// <summary>
		/// Guards both pushing and running handlers; it is created in the static constructor before
		/// the singleton.
		/// </summary>
		private static object @lock;

		internal static ModuleUninitializer _ModuleUninitializer;

		[System.Security.SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			// Records whether Monitor.Enter actually took the lock, so the finally block exits
			// only a lock this thread holds.
			bool flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				System.Threading.Monitor.Enter(@lock, ref flag);
				// Prepares the handler ahead of time so it can run in a constrained region during
				// unload, then pushes it on top. Example: adding A then B makes B run before A.
				RuntimeHelpers.PrepareDelegate(handler);
				this.Push(handler);
			}
			finally
			{
				if (flag)
				{
					System.Threading.Monitor.Exit(@lock);
				}
			}
		}

		[System.Security.SecurityCritical]
		static ModuleUninitializer()
		{
			// The lock is created before the instance, so it already exists when any AddHandler
			// call reaches it.
			ModuleUninitializer.@lock = new object();
			ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
		}

		[System.Security.SecuritySafeCritical]
		private ModuleUninitializer()
		{
			// One delegate is attached to both DomainUnload and ProcessExit; each raised event
			// walks the whole stack again, because handlers are never popped.
			EventHandler value = new EventHandler(this.SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += value;
			AppDomain.CurrentDomain.ProcessExit += value;
		}

		[System.Security.SecurityCritical]
		[PrePrepareMethod]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool flag = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(ModuleUninitializer.@lock, ref flag);
				// The lock is held for the whole walk, so AddHandler calls from other threads wait
				// until every handler has run. A handler that calls AddHandler on this thread
				// re-enters the lock and changes the stack mid-walk, which makes the enumerator
				// throw. Each entry is cast to EventHandler, so anything pushed through Stack.Push
				// with another type fails that cast. If a handler throws, later handlers are
				// skipped, while the finally blocks still dispose the enumerator and release the
				// lock.
				IEnumerator enumerator = this.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						((EventHandler)enumerator.Current).Invoke(source, arguments);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (flag)
				{
					System.Threading.Monitor.Exit(ModuleUninitializer.@lock);
				}
			}
		}
	}
}
