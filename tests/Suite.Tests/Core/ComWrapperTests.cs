/*
 * Exercises the COM wrapper helpers with managed objects and with a hand-built native IUnknown.
 * The cases cover pooling and reuse of disposed wrappers, the pool's refusal of a wrapper that
 * still holds its object, and release helpers on managed objects and null. They also cover the
 * retry helper rethrowing an exception its predicate rejects, a single release of a shared runtime
 * callable wrapper, and disposing a list while sparing one item.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.Utilities;
using Xunit;

namespace Suite.Tests.Core
{
    public class ComWrapperTests
    {
        // a wrapper built the way FENDALIO.ExcelWrappers/FENDALIO.PowerPointWrappers/FENDALIO.WordWrappers build theirs, over a managed object as the Office stand-in gives
        private class ShapeLikeWrapper : ComWrapper<List<int>>
        {
            private ShapeLikeWrapper(List<int> wrapped) : base(wrapped) { }

            /// <summary>
            /// Takes a pooled wrapper and points it at the new object when the pool has one;
            /// otherwise it builds a new wrapper.
            /// </summary>
            public static ShapeLikeWrapper CreateWrapper(List<int> wrapped)
            {
                ShapeLikeWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(ShapeLikeWrapper)) as ShapeLikeWrapper;
                if (wrapper != null)
                {
                    wrapper.Initialize(wrapped);
                }
                else
                {
                    wrapper = new ShapeLikeWrapper(wrapped);
                }
                return wrapper;
            }

            public List<int> Inner { get { return WrappedObject; } }
        }

        private class Item : IDisposable
        {
            public bool IsDisposed;
            public void Dispose() { IsDisposed = true; }
        }

        [Fact]
        public void DisposedWrapperOfAManagedObjectIsPooledAndReused()
        {
            var first = new List<int> { 1 };
            ShapeLikeWrapper wrapper = ShapeLikeWrapper.CreateWrapper(first);
            wrapper.Dispose();
            Assert.True(wrapper.Disposed);
            // Disposing an already disposed wrapper must not put it into the pool a second time.
            wrapper.Dispose();

            var second = new List<int> { 2 };
            ShapeLikeWrapper again = ShapeLikeWrapper.CreateWrapper(second);
            Assert.Same(wrapper, again);
            Assert.Same(second, again.Inner);
            // the second Dispose did not pool the wrapper twice
            Assert.NotSame(again, ShapeLikeWrapper.CreateWrapper(new List<int>()));
        }

        [Fact]
        public void PoolRefusesAWrapperThatStillHoldsItsObject()
        {
            ShapeLikeWrapper wrapper = ShapeLikeWrapper.CreateWrapper(new List<int>());
            // The wrapper was never disposed and still holds its list, so returning it to the pool
            // throws.
            Assert.Throws<Exception>(() => WrapperPoolsManager.ReturnWrapper(wrapper));
        }

        [Fact]
        public void ReleaseHelpersAcceptManagedObjects()
        {
            // FENDALIO.PowerPointWrappers ApplicationWrapper/ShapesWrapper release their objects through a lifetime manager
            var shape = new object();
            using (var lifetime = new ComObjectLifetimeManager())
            {
                lifetime.Add(shape);
                lifetime.Add(new List<int>());
                lifetime.ReleaseAll();
            }
            // On a managed object the release returns -1, on null it returns 0, and the increment
            // helper hands back the same object.
            Assert.Equal(-1, shape.SafeComRelease());
            Assert.Equal(0, ComWrapperHelperFunctions.SafeComRelease(null));
            Assert.Same(shape, shape.IncrementRuntimeCallableWrapperReferenceCount());
        }

        [Fact]
        public void AnExceptionTheRetryPredicateRejectsIsThrownWhenAskedTo()
        {
            // as FENDALIO.ExcelLinking RangeLinkSource retries only the copy failures of a picture copy
            var rejected = new InvalidOperationException();
            // The predicate accepts only TimeoutException, so the InvalidOperationException is
            // rejected, and the final true makes Retry throw that same instance.
            Assert.Same(rejected, Assert.Throws<InvalidOperationException>(() => Algorithm.Retry(() => { throw rejected; }, e => e is TimeoutException, 1, 2, 3, null, true)));
        }

        // a native object's three IUnknown slots: QueryInterface answers the object itself, AddRef and Release leave
        // the count to its runtime callable wrapper
        private delegate int UnknownSlot(IntPtr self, IntPtr iid, IntPtr result);
        /// <summary>
        /// The delegates are kept in static fields so they stay alive while native code holds their
        /// function pointers; QueryInterface returns 0, meaning success.
        /// </summary>
        private static readonly UnknownSlot QueryInterface = (self, iid, result) => { Marshal.WriteIntPtr(result, self); return 0; };
        private static readonly UnknownSlot AddRefOrRelease = (self, iid, result) => 1;

        [Fact]
        public void ReleasingAllAndThenDisposingReleasesEachObjectOnce()
        {
            // The first pointer of a COM object points to its method table: here three
            // pointer-sized slots, with QueryInterface in slot 0 and the shared AddRef/Release
            // delegate in slots 1 and 2.
            IntPtr table = Marshal.AllocHGlobal(3 * IntPtr.Size);
            for (int slot = 0; slot < 3; slot++)
            {
                Marshal.WriteIntPtr(table, slot * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(slot == 0 ? QueryInterface : AddRefOrRelease));
            }
            IntPtr unknown = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(unknown, table);
            // one runtime wrapper handed out twice, as Office's objects are to two callers
            object shared = Marshal.GetObjectForIUnknown(unknown);
            // Marshaling the same pointer again returns the same runtime callable wrapper and
            // raises its count to 2.
            Marshal.GetObjectForIUnknown(unknown);
            using (var lifetime = new ComObjectLifetimeManager())
            {
                lifetime.Add(shared);
                lifetime.ReleaseAll();
            }
            // the other caller's reference is still held
            Assert.Equal(0, Marshal.ReleaseComObject(shared));
        }

        [Fact]
        public void DisposeAndClearExceptSingleObjectKeepsThatOneUndisposed()
        {
            var keep = new Item();
            var other = new Item();
            // The null entry must not make the call throw, and the kept item is still removed from
            // the list.
            var list = new List<Item> { other, null, keep };
            DisposableListManager.DisposeAndClearExceptSingleObject(list, keep);
            Assert.True(other.IsDisposed);
            Assert.False(keep.IsDisposed);
            Assert.Empty(list);
        }
    }
}
