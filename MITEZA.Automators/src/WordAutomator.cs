/*
 * Creates or binds to the Word application through COM, running each call on a delegate invoked in
 * the background while the caller waits in timed intervals until it completes. Errors caught
 * inside the delegate are returned as values and rethrown on the calling thread, with one COM
 * error code turned into WordNotOpenException. A captured local carries the wrapper out of the
 * delegate back to the public method.
 */
using System;

using Microsoft.Office.Interop.Word;

using FENDALIO.Exceptions;
using FENDALIO.Logging;
using FENDALIO.WordWrappers;

namespace MITEZA.Automators
{
  public class WordAutomator
  {
    private object _createWordAppLock = new object();

    public ApplicationWrapper CreateNewApplication()
    {
      return CreateNewApplication(false);
    }

    private const int TIMEOUT_MS = 10000;

    public ApplicationWrapper CreateNewApplication(bool closeOnDispose)
    {
      ApplicationWrapper app = null;
      // CreateAppWithTimeoutWarning returns only after EndInvoke, so app is assigned before
      // Visible is set unless an exception was rethrown.
      CreateAppWithTimeoutWarning(delegate
      {
        app = ApplicationWrapper.CreateWrapper(new ApplicationClass());
      }, TIMEOUT_MS);
      app.Visible = true;
      app.CloseOnDispose = closeOnDispose;

      return app;
    }

    public ApplicationWrapper BindToRunningApplication()
    {
      ApplicationWrapper app = null;
      CreateAppWithTimeoutWarning(delegate
      {
        app = ApplicationWrapper.CreateWrapper((Application)FENDALIO.PlatformInvoke.OleAut32.GetActiveObject("Word.Application"));
      }, TIMEOUT_MS);
      return app;
    }

    public DocumentWrapper BindToRunningDocument(string fullFileName)
    {
      // Binds through the file moniker directly, without the timed wait used for the application.
      return DocumentWrapper.CreateWrapper((Document)System.Runtime.InteropServices.Marshal.BindToMoniker(fullFileName));
    }

    private void CreateAppWithTimeoutWarning(System.Action openApp, Int32 timeoutMilliseconds)
    {
      Func<Exception> wordAppCreate = delegate
      {
        try
        {
          openApp();
          return null;
        }
        catch(System.Runtime.InteropServices.COMException ex)
        {
          // These three codes are not logged; only -2147221021 becomes WordNotOpenException, while
          // the other two are returned unchanged.
          if(ex.ErrorCode != -2147418111 && ex.ErrorCode != -2147417846 && ex.ErrorCode != -2147221021)
            Logger.Default.Error(ex);

          if(ex.ErrorCode == -2147221021)
            return new WordNotOpenException();

          return ex;
        }
        catch(Exception ex)
        {
          Logger.Default.Error(ex);

          return ex;
        }
      };

      //app continues opening on a background thread
      IAsyncResult ar = wordAppCreate.BeginInvoke(
      new AsyncCallback(AppCreatedCallback), wordAppCreate);

      bool loaded = false;
      do
      {
        // Each pass waits up to timeoutMilliseconds; with 10000, a call taking 25 seconds times
        // out twice and completes on the third pass.
        if(ar.IsCompleted || ar.AsyncWaitHandle.WaitOne(timeoutMilliseconds))
        {
          loaded = true;
          // The delegate returns its exception instead of throwing it, so failures reach the
          // caller only through this throw.
          Exception exEnd = wordAppCreate.EndInvoke(ar);
          if(exEnd != null)
            throw exEnd;
        }
        else
        {
          lock(_createWordAppLock)
          {
            if(ar.IsCompleted)
              continue;
          }
        }
      } while(!loaded);
    }

    /// <summary>
    /// Required by BeginInvoke but empty; the result is collected by EndInvoke in the wait loop.
    /// </summary>
    void AppCreatedCallback(IAsyncResult ar)
    {
    }
  }
}
