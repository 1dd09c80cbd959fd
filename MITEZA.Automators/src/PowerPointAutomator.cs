using System;
using System.Runtime.InteropServices;
using FENDALIO.Exceptions;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Logging;
using System.Diagnostics;
using System.Threading;
using MITEZA.Localization;

namespace MITEZA.Automators
{
    public class PowerPointAutomator
    {
        // Lock used while waiting for the COM call that creates the PowerPoint application.
        private object _createPptAppLock = new object();
        /// <summary>
        /// Used as the wait interval for each check, not as a total limit;
        /// CreateAppWithTimeoutWarning keeps waiting until the call finishes.
        /// </summary>
        private const int TIMEOUT_MS = 10000;

        /// <summary>
        /// Creates an instance of PowerPoint.Application and returns an ApplicationWrapper 
        /// instance wrapping it. On completion, the app will not be closed.
        /// </summary>
        /// <returns>The created instance.</returns>
        public ApplicationWrapper CreateNewApplication()
        {
            // Passes false, so PowerPoint stays running after the wrapper is disposed.
            return CreateNewApplication(false);
        }

		  /// <summary>
        /// Creates an instance of PowerPoint.Application and returns an ApplicationWrapper 
        /// instance wrapping it. On completion, and depending upon the closeOnDispose value, the application might be closed.
        /// </summary>
        /// <param name="closeOnDispose">Determines whether or not the app will be closed when the external app is no longer tied to it.</param>
        /// <returns>The created instance.</returns>
        public ApplicationWrapper CreateNewApplication(bool closeOnDispose)
        {
            ApplicationWrapper app = null;

          // Rather than calling new Microsoft.Office.Interop.PowerPoint.ApplicationClass() directly and directly assigning
          // its value to app, we do this call on another thread so we can
          // catch COM hosting issues around this call.
          CreateAppWithTimeoutWarning(() => { app = ApplicationWrapper.CreateWrapper(new Microsoft.Office.Interop.PowerPoint.Application()); }, TIMEOUT_MS);
			app.CloseOnDispose = closeOnDispose;

            return app;
        }

        public ApplicationWrapper CreateNewApplicationViaWrapper(bool closeOnDispose)
        {
            // The closeOnDispose parameter is passed on to the wrapper.
            ApplicationWrapper appW = ApplicationWrapper.CreateNewApplication(closeOnDispose);
            appW.Visible = FENDALIO.PowerPointWrappers.EnumsWrapper.MsoTriState.msoTrue;
            return appW;
        }

        public ApplicationWrapper CreateNewAppAndOpenFilePath(bool closeOnDispose, string FilePath)
        {
            ApplicationWrapper app = null;
            ProcessStartInfo psi = new ProcessStartInfo
            {
                FileName = "POWERPNT.exe",
                Arguments = "\"" + (FilePath ?? string.Empty).Replace("\"", string.Empty) + "\""
            };
            Process katanaLauncher = new Process() { StartInfo = psi };
            katanaLauncher.Start();
            System.Threading.Thread.Sleep(1000); //wait for Powerpoint to start

            try
            {
                int iterations;
                // Up to 33 tries about 2 seconds apart, so roughly 66 seconds, plus the first 1
                // second sleep, before attaching is given up.
                for (iterations = 0; iterations <= 32; iterations++)
                {
                    // Each try builds the cache and releases it again, so the next check sees a
                    // fresh window scan.
                    OpenPptApplicationCache.Instance.BuildCache();
                    if (OpenPptApplicationCache.Instance.IsAnyOpenApplications())
                    {
                        break;
                    }
                    else
                    {
                        OpenPptApplicationCache.Instance.ReleaseCache();
                        System.Threading.Thread.Sleep(2000); //wait until the Powerpoint instance has been created
                    }
                }
                // Still 32 or less only when the loop ended by break, since a full run leaves
                // iterations at 33.
                if (iterations <= 32)
                {
                    Microsoft.Office.Interop.PowerPoint.Presentation presentation = null;
                    // After the break the cache holds exactly one reference, which the finally
                    // block releases.
                    if (OpenPptApplicationCache.Instance.Initialized)
                    {
                        presentation = OpenPptApplicationCache.Instance.GetPresentationRCW(FilePath);
                        //check if the ppt file is open somewhere
                        if (presentation == null)
                        {
                            System.Threading.Thread.Sleep(2000);
                            // Only one retry is made; if it still returns null, an attach
                            // failure is thrown.
                            presentation = OpenPptApplicationCache.Instance.GetPresentationRCW(FilePath);
                            if (presentation == null)
                            {
                                throw new Exception(ResourceStrings.PptAutomator_AttachFailed);
                            }
                        }
                        app = ApplicationWrapper.CreateWrapper(presentation.Application);
                        app.CloseOnDispose = closeOnDispose;
                    }
                }
                else
                {
                    throw new Exception(ResourceStrings.PptAutomator_AttachFailed); //Error Handling
                }
              
            }
            finally
            {
                // Balances the BuildCache from the try that succeeded; the try that failed already
                // released its own reference.
                OpenPptApplicationCache.Instance.ReleaseCache();
            }
            
            return app;
        }


        /// <summary>
        /// Attaches to an existing instance of PowerPoint.Application and returns a wrapped instance.
        /// </summary>
        /// <returns>The bound instance.</returns>
        public ApplicationWrapper BindToRunningApplication()
        {
            ApplicationWrapper app = null;

            // Throws PowerPointNotOpenException, through the MK_E_UNAVAILABLE handling, when no
            // instance is registered.
            CreateAppWithTimeoutWarning(() => { app = ApplicationWrapper.CreateWrapper((Microsoft.Office.Interop.PowerPoint.Application)FENDALIO.PlatformInvoke.OleAut32.GetActiveObject("PowerPoint.Application")); }, TIMEOUT_MS);

            return app;
        }

        /// <summary>
        /// Attaches to an existing instance of PowerPoint.Presentation and returns a wrapped instance.
        /// </summary>
        /// <param name="fullFileName">The PowerPoint file to bind to. Must be currently opened.</param>
        /// <returns>The bound instance.</returns>
        public PresentationWrapper BindToRunningPresentation(string fullFileName)
        {
            // BindToMoniker can start PowerPoint and open the file when it is not already open, so
            // the caller may get a new instance.
            return PresentationWrapper.CreateWrapper((Microsoft.Office.Interop.PowerPoint.Presentation)System.Runtime.InteropServices.Marshal.BindToMoniker(fullFileName));
        }

        /// <summary>
        /// Runs the PowerPoint Application creation on another thread and waits for it to complete, checking back
        ///  every timeoutMilliseconds.  The app creation is launched on another thread to avoid cross-apartment marshalling
        ///  COM hosting problems.
        /// </summary>
        /// <param name="openApp">The action that creates or attaches to the application.</param>
        /// <param name="timeoutMilliseconds">The interval to wait before checking again.</param>
        private void CreateAppWithTimeoutWarning(Action openApp, int timeoutMilliseconds)
        {
            // Exceptions are returned instead of thrown so that the waiting thread rethrows them
            // and they are not lost on the worker thread.
            Func<Exception> action = new Func<Exception>(() =>
            {
                try
                {
                    openApp();
                    return null;
                }
                catch (COMException ex)
                {
                    if (ex.ErrorCode != -2147418111  // RPC_E_CALL_REJECTED: Call was rejected by callee.
                        && ex.ErrorCode != -2147417846  // RPC_E_SERVERCALL_RETRYLATER
                        && ex.ErrorCode != -2147221021) // MK_E_UNAVAILABLE
                    {
                        // Only unexpected errors are logged here.
                        Logger.Default.Error(ex);
                    }

                    // MK_E_UNAVAILABLE means nothing is registered under the name, which callers
                    // can tell apart through PowerPointNotOpenException.
                    if (ex.ErrorCode == -2147221021)
                    {
                        return new PowerPointNotOpenException();
                    }
                    else
                    {
                        return ex;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Default.Error(ex);
                    return ex;
                }
            });
            
            // IMPORTANT: The BeginInvoke() call moves the invoke to a separate thread, which allows the main thread
            // to continue blocking below, while the PowerPoint wrapper interactions continue.
            IAsyncResult asyncResult = action.BeginInvoke(AppCreatedCallback, action);
            bool callCompleted = false;
            do 
	        {
                // There is no overall limit; the loop waits timeoutMilliseconds at a time until
                // the call finishes.
                if (asyncResult.IsCompleted || asyncResult.AsyncWaitHandle.WaitOne(timeoutMilliseconds))
                {
                    callCompleted = true;

                    // May throw exception.
                    Exception exThrownIfAny = action.EndInvoke(asyncResult);
                    if (exThrownIfAny != null)
                    {
                        // Rethrowing here loses the stack trace from the worker thread.
                        throw exThrownIfAny;
                    }

                    return;
                }
                else
                {
                    lock (_createPptAppLock)
                    {
                        // Still waiting; the state is checked again on the next pass.
                    }
                }
	        }
	        while (!callCompleted);
        }

        /// <summary>
        /// The callback does nothing; completion is handled by EndInvoke in the loop above.
        /// </summary>
        private void AppCreatedCallback(IAsyncResult ar)
        {
        }
    }
}
