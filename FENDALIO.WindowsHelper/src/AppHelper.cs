/*
 * Brings the process that owns hwnd to the foreground by finding its main window and calling
 * SetForegroundWindow, retrying up to 50 times, 100 ms apart (about 5 seconds). Exceptions are
 * logged, never thrown, and any failure ends in one summary log line.
 */
using System;
using System.Diagnostics;
using FENDALIO.PlatformInvoke;
using FENDALIO.Logging;
using System.Threading;

namespace FENDALIO.WindowsHelper
{
    public class AppHelper
    {
        public static void ActivateApp(IntPtr hwnd)
        {
            bool succeed = false;
            int pid = -1;

            try
            {
                pid = User32.GetWindowProcessId(hwnd);
                // If pid is not positive, the loop is skipped and the failure is logged below.
                if (pid > 0)
                {
                    int retryCount = 0;
                    int retryNumber = 50;
                    int retryWait = 100;

                    Process p = Process.GetProcessById(pid);
                    do
                    {
                        IntPtr mainForm = p.MainWindowHandle;
                        // A zero handle means no main window yet, so this pass counts as a failed
                        // try.
                        if (mainForm != IntPtr.Zero)
                        {
                            succeed = User32.SetForegroundWindow(mainForm);
                        }

                        retryCount++;

                        if (!succeed)
                        {
                            Thread.Sleep(retryWait);
                        }
                    }
                    while (!succeed && retryCount < retryNumber);        
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }

            if (!succeed)
            {
                // The log shows pid as -1 when the process id lookup threw before it was set.
                Logger.Default.Error("Failed to activate the application with HWND = " + hwnd.ToString() + " and pid = " + pid);
            }            
        }
    }
}
