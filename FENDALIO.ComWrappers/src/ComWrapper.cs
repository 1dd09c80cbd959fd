/*
 * Wraps one COM object of type TWrappedObject, either created from a CLSID or ProgID or handed in,
 * and uses a null reference as its disposed state. The replace methods release the held object
 * before taking the new one. The overload that takes a wrapper moves ownership by nulling the
 * source wrapper's reference. Dispose releases the object, clears the reference and hands the
 * wrapper to WrapperPoolsManager, and because Initialize accepts only a null reference, a pooled
 * wrapper can be given a new object later.
 */
using System;
using System.Runtime.InteropServices;


namespace FENDALIO.ComWrappers
{
    public class ComWrapper<TWrappedObject> : ComWrapperBase
        where TWrappedObject : class
    {
        protected TWrappedObject _wrappedObject;

        protected ComWrapper(TWrappedObject wrappedObject)
        {
            Initialize(wrappedObject);
        }

        public void Initialize(TWrappedObject wrappedObject)
        {
            if (wrappedObject == null)
            {
                throw new WrappedObjectNullException("Cannot wrap a null object.");
            }

            // only a new or disposed wrapper passes this check, so a held COM object is never
            // overwritten without first being released.
            if (_wrappedObject != null)
            {
                throw new Exception("Wrapped Object is already set.");
            }

            _wrappedObject = wrappedObject;
            // runs after the field is set, so an override of the hook can already read
            // WrappedObject.
            Initialize();

        }

        protected virtual void Initialize()
        {
        }

        #region ComWrapper Base Class Overrides

        public override bool Disposed
        {
            // the null reference doubles as the disposed flag, and ComWrapperPool.ReturnWrapper
            // checks it before accepting a wrapper.
            get { return (_wrappedObject == null); }
        }

        #endregion

        protected ComWrapper(Guid clsid)
        {
            Type type;
            type = Type.GetTypeFromCLSID(clsid);
            // unlike the object-taking constructor, this path does not call Initialize(), so the
            // virtual hook does not run for wrappers built this way.
            _wrappedObject = (TWrappedObject)Activator.CreateInstance(type);
        }

        protected ComWrapper(string progId)
        {
            Type type;
            // passing true makes GetTypeFromProgID throw when the ProgID is not registered,
            // instead of returning null.
            type = Type.GetTypeFromProgID(progId, true);
            _wrappedObject = (TWrappedObject)Activator.CreateInstance(type);
        }

        protected virtual TWrappedObject WrappedObject 
        {
            get { return _wrappedObject; }
        }

        protected void ReplaceWrappedComObject(TWrappedObject newWrappedObject)
        {
            if (newWrappedObject == null)
            {
                throw new WrappedObjectNullException("Cannot wrap a null object.");
            }

            // release the wrapped com object
            ComWrapperHelperFunctions.SafeComRelease(_wrappedObject);
            _wrappedObject = newWrappedObject;
        }

        protected void ReplaceWrappedComObject(ComWrapper<TWrappedObject> newWrapper)
        {
            if (newWrapper.WrappedObject == null)
            {
                throw new WrappedObjectNullException("Cannot wrap a null object.");
            }

            // release the wrapped com object
            ComWrapperHelperFunctions.SafeComRelease(_wrappedObject);
            _wrappedObject = newWrapper.WrappedObject;
            // the source wrapper's reference is nulled without a release, so only this wrapper
            // will release the moved COM object, and the source now reports Disposed.
            newWrapper.InvalidateWrappedObject();
        }

        protected void InvalidateWrappedObject()
        {
            _wrappedObject = null;
        }

        protected void InvalidateWrapper(ComWrapper<TWrappedObject> target)
        {
            target.InvalidateWrappedObject();
        }

        #region ComWrapper Base Class Members

        public override void Dispose()
        {
            // an already disposed wrapper returns here, so calling Dispose twice never pushes the
            // same wrapper into the pool twice.
            if (_wrappedObject == null)
                return;

            try
            {
                // release the underlying com object
                Marshal.ReleaseComObject(_wrappedObject);
            }
            catch (ArgumentException)
            {
                // ignore; the reference is cleared below anyway
            }

            // cleared before pooling, because the pool throws for any wrapper whose Disposed is
            // still false.
            _wrappedObject = null;

            // attempt to put this wrapper into its pool
            WrapperPoolsManager.ReturnWrapper(this);
        }

        #endregion

    }

    public class WrappedObjectNullException : Exception
    {
        public WrappedObjectNullException()
        {
        }

        public WrappedObjectNullException(string message)
            : base(message)
        {
        }  
    }

}
