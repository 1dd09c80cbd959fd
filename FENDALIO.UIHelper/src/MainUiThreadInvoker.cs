using System;
using System.Linq;
using System.Windows.Forms;
using MITEZA.Localization;

namespace FENDALIO.UIHelper {
    /// <summary>
    /// This class allows any thread to call methods that must be called from the main UI thread.
    /// 
    /// How to use:
    /// In the first line of your code, on the main UI thread, call MainUiThreadInvoker.Initialize();
    /// </summary> 
    public class MainUiThreadInvoker {

        public delegate T GenericInvoker<T>();

        private static object _lock = new object();
        private static MainUiThreadInvoker _default;
        Form _mainUiForm;

        public static void Initialize() { EnsureDefault(); }

        /// <summary>
        /// Clearing the field makes Default throw again until Initialize runs; the form is not
        /// disposed here.
        /// </summary>
        public static void Cleanup() { _default = null;  }

        /// <summary>
        /// This is the only way to get a reference to the singleton MainUiThreadInvoker.
        /// </summary>
        public static MainUiThreadInvoker Default {
            get {
                if (_default == null)
                {
                    throw new Exception(ResourceStrings.UIHelper_MainUIThreadCallInitialize);
                }
                return _default;
            }
        }

        private static void EnsureDefault() {
            if (_default == null) {
                lock (_lock) {
                    if (_default == null) {
                        var newInstance = new MainUiThreadInvoker();
                        System.Threading.Thread.MemoryBarrier();
                        _default = newInstance;
                    }
                }
            }
        }

        /// <summary>
        /// Make sure that MainUiThreadInvoker is instantiated from the main UI thread first.
        /// </summary>
        private MainUiThreadInvoker() {
            // The hidden form's handle binds it to the creating thread, so InvokeRequired and
            // Invoke target whichever thread called Initialize first.
            _mainUiForm = new Form();
            var x = _mainUiForm.Handle;  // Need to force handle creation in the main UI thread.
        }

        public bool InvokeRequired {
            get {
                return _mainUiForm.InvokeRequired;
            }
        }

        public object Invoke(Delegate methodToCall) {
            if (_mainUiForm.InvokeRequired) {
                return _mainUiForm.Invoke(methodToCall);
            }
            else {
                // Already on the UI thread, so the delegate runs directly; DynamicInvoke with null
                // suits only parameterless delegates.
                return methodToCall.DynamicInvoke(null);
            }
        }

        public void Invoke(MethodInvoker methodToCall) {
            Invoke((Delegate)methodToCall);
        }

        public T Invoke<T>(GenericInvoker<T> methodToCall) {
            if (_mainUiForm.InvokeRequired) {
                return (T)_mainUiForm.Invoke(methodToCall);
            }
            else {
                return methodToCall();
            }
        }

        /// <summary>
        /// Always queues, even from the UI thread, so the work runs after the current message
        /// finishes.
        /// </summary>
        public IAsyncResult BeginInvoke(Delegate methodToCall) {
            return _mainUiForm.BeginInvoke(methodToCall);
        }

        public IAsyncResult BeginInvoke(Action methodToCall) {
            return BeginInvoke((Delegate)methodToCall);
        }

        public object Invoke(Delegate methodToCall, params object[] parameters) {
            if (_mainUiForm.InvokeRequired) {
                return _mainUiForm.Invoke(methodToCall, parameters);
            }
            else {
                return methodToCall.DynamicInvoke(parameters);
            }
        }

        /// <summary>
        /// Runs the work on the current thread when called off the UI thread; on the UI thread it
        /// is queued to a pool thread instead.
        /// </summary>
        public void InvokeElsewhere(MethodInvoker methodToCall) {
            if (_mainUiForm.InvokeRequired) {
                methodToCall();
            }
            else {
                // EndInvoke is called in the callback so the asynchronous delegate call is
                // completed and its resources are released.
                methodToCall.BeginInvoke(ar => methodToCall.EndInvoke(ar), null);
            }
        }
    }
}
