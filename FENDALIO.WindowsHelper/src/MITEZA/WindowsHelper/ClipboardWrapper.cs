using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using FENDALIO.IO;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Graphics;
using FENDALIO.Utilities.Helper;
using FENDALIO.PlatformInvoke;
using FENDALIO.PlatformInvoke.Constants;
using FENDALIO.PlatformInvoke.Types;
using static FENDALIO.WindowsHelper.ClipboardState;

using MITEZA.Localization;


namespace MITEZA.WindowsHelper
{
    /// <summary>
    /// Wrapper to the native Win32 clipboar calls,
    /// all calls must be in try/catch to prevent crashing the calling applications
    /// </summary>
    public static class ClipboardWrapper
    {
        /// <summary>
        /// Past this many failed opens, TryOpenClipBoard waits CONST_RETRYDELAY between attempts
        /// instead of spinning.
        /// </summary>
        private const int CONST_COPYPASTE_RETRY_COUNTER = 15;
        /// <summary>
        /// Attempt count at which TryOpenClipBoard gives up; with the sleep starting after attempt
        /// 15, that is about 10 waits of 0.5 s, roughly 5 seconds in all.
        /// </summary>
        private const int CONST_OPENCLIPBOARD_RETRY_COUNTER = 25;
        private const int CONST_RETRYDELAY = 500; // 0.5 seconds
        #region clipboard wrappers

        /// <summary>
        /// Each wrapper below forwards to one native call; on any exception it logs the foreground
        /// window and the clipboard lock holder, then rethrows the original exception unchanged.
        /// </summary>
        public static bool IsClipboardFormatAvailable(uint uFormat)
        {
            try
            {
                return User32.IsClipboardFormatAvailable(uFormat);
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static bool OpenClipboard(IntPtr hWndNewOwner)
        {
            try
            {
                return User32.OpenClipboard(hWndNewOwner);
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }
        
        /// <summary>
        /// Opens the clipboard with no owner window, optionally empties it, then closes it. It
        /// gives up silently after CONST_OPENCLIPBOARD_RETRY_COUNTER failed opens and swallows
        /// every exception, so callers cannot tell whether it succeeded.
        /// </summary>
        public static void TryOpenClipBoard( bool empty)
        {
            try
            {
                // Closes first so a clipboard left open by this thread does not make the open
                // below fail.
                CloseClipboard();
            
                var OpenClopboardRetryCounter = 0;
                while (!OpenClipboard(IntPtr.Zero))
                {
                    IntPtr handle = GetOpenClipboardWindow();
                
                    //process the Windows events and avoid the window to be in "Not Responding" state
                    OpenClopboardRetryCounter++;
                    // Message pumping only starts after 20 failures; DoEvents can re-enter the
                    // caller's UI handlers, so keep it late in the loop.
                    if (OpenClopboardRetryCounter > 20)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }

                    //there are cases when we are unable to open the clipboard while someone is opening the Copy/Paste special dialog
                    //to enhance the chance to be succesful, so, we'll execute this check first and exit if is not allowed after a number of attepmpts
                    if (OpenClopboardRetryCounter > CONST_COPYPASTE_RETRY_COUNTER)
                    {
                        Thread.Sleep(CONST_RETRYDELAY);
                    }
                
                    // Returning here skips EmptyClipboard and CloseClipboard; nothing was opened,
                    // so there is nothing to close.
                    if (OpenClopboardRetryCounter >= CONST_OPENCLIPBOARD_RETRY_COUNTER)
                    {                        
                        return;
                    }
                }

                if (empty)
                {
                    EmptyClipboard();
                }
                CloseClipboard();
            }
            catch (Exception)
            {
                //Do nothing. Just return.
            }
        }

        /// <summary>
        /// Short bounded retry: at most 5 attempts, 10 ms apart; the predicate keeps
        /// retrying while the open returns false.
        /// </summary>
        private static bool TryOpenClipboard(IntPtr handle)
        {
            return Algorithm.Retry(() => OpenClipboard(handle), minDelay: 10, maxDelay: 10, maxRetries: 5, failCondition: opened=> !opened);
        }

        public static IntPtr GetClipboardData(uint uFormat)
        {
            try
            {
                return User32.GetClipboardData(uFormat);
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static bool CloseClipboard()
        {
            try
            {
                return User32.CloseClipboard();    
            }
            catch
            {   
                LogClipboardInfo();
                throw;
            }
        }

        public static IntPtr GetClipboardViewer()
        {
            try
            {
                return User32.GetClipboardViewer();
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static bool EmptyClipboard()
        {
            try
            {
                return User32.EmptyClipboard();
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static IntPtr GetClipboardOwner()
        {
            try
            {
                return User32.GetClipboardOwner();
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static IntPtr GetOpenClipboardWindow()
        {
            try
            {
                return User32.GetOpenClipboardWindow();
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static uint EnumClipboardFormats(uint format)
        {
            try
            {
                return User32.EnumClipboardFormats(format);
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static int SetClipboardViewer(int hWndNewViewer)
        {
            try
            {
                return User32.SetClipboardViewer(hWndNewViewer);
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static IntPtr SetClipboardViewer(IntPtr hWndNewViewer)
        {
            try
            {
                return User32.SetClipboardViewer(hWndNewViewer);
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext)
        {
            try
            {
                return User32.ChangeClipboardChain(hWndRemove, hWndNewNext);
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static bool AddClipboardFormatListener(IntPtr hwnd)
        {
            try
            {
                return User32.AddClipboardFormatListener(hwnd);
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static bool RemoveClipboardFormatListener(IntPtr hwnd)
        {
            try
            {
                return User32.RemoveClipboardFormatListener(hwnd);
            }
            catch
            {
                LogClipboardInfo();
                throw;
            }
        }

        #endregion

        #region .net specific clipboard wrappers

        public static bool ContainsData(String format)
        {
            try
            {
                return System.Windows.Forms.Clipboard.ContainsData(format);
            }
            catch (Exception)
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static System.Windows.Forms.IDataObject GetDataObject()
        {
            try
            {
                return System.Windows.Forms.Clipboard.GetDataObject();
            }
            catch (Exception)
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static void SetText(String text)
        {
            try
            {
                System.Windows.Forms.Clipboard.SetText(text);
            }
            catch (Exception)
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static void SetImage(Image image)
        {
            try
            {
                System.Windows.Forms.Clipboard.SetImage(image);
            }
            catch (Exception)
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static void SetDataObject(Object data, Boolean copy, Int32 retryTimes, Int32 retryDelay)
        {
            try
            {
                System.Windows.Forms.Clipboard.SetDataObject(data, copy, retryTimes, retryDelay);
            }
            catch (Exception)
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static Object GetData(String format)
        {
            try
            {
                return System.Windows.Forms.Clipboard.GetData(format);
            }
            catch (Exception)
            {
                LogClipboardInfo();
                throw;
            }
        }

        public static void Clear()
        {
            try
            {
                System.Windows.Forms.Clipboard.Clear();
            }
            catch (Exception)
            {
                LogClipboardInfo();
                TraceLog(TraceEventType.Verbose, TraceEventId.ClipboardInfoLogging, "Clear");
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Reads the enhanced metafile on the clipboard, saves it to a temporary file and returns
        /// its size in points (1/72 inch). The clipboard is always closed in the finally block,
        /// even on failure; the EMF handle stays owned by the clipboard.
        /// </summary>
        public static ImageInfo SaveMetafile(IntPtr handle, string imageName)
        {
            //validate the param

            if (handle == IntPtr.Zero)
            {
                throw new ArgumentException(ResourceStrings.WindowsHelper_WindowHandleInvalid);
            }

            IntPtr EmfHandle = IntPtr.Zero;

            ImageInfo imageInfo;

            try
            {
                //Switched to try, since the clipboard might be locked when Chart Builder is trying to save the image

                if (TryOpenClipboard(handle))
                {
                    // When this format is missing, the else branch logs and throws rather than
                    // returning an empty ImageInfo.
                    if (IsClipboardFormatAvailable((uint)ClipboardFormat.CF_ENHMETAFILE))
                    {
                        //OpenClipboard always succeeds. IsClipboardFormatAvailable with EmfConstants.CF_ENHMETAFILE sometimes returns false while with CF_METAFILEPICT returns true.
                        //Fix: added a retry logic.
                        bool clipboardHasData = Algorithm.Retry(
                            () => TryGetEmfHandleFromClipboard(out EmfHandle),
                            minDelay: 10,
                            maxDelay: 10,
                            maxRetries: 5,
                            failCondition: result => !result);

                        // The Win32 error reported here is whatever GetLastWin32Error holds after
                        // the final retry.
                        if (!clipboardHasData)
                        {
                            throw new Win32Exception(Marshal.GetLastWin32Error(), ResourceStrings.WindowsHelper_ClipBoardOperationFailed);
                        }
                        
                        // convert the handle to a GDI+ Metafile object:
                        Metafile outputMetafile = new Metafile(EmfHandle, false);
                        imageInfo = new ImageInfo();

                        float horizontalLogPixels, verticalLogPixels;
                        // Effective DPI = pixels across the desktop * 25.4 / physical width in mm.
                        // Example: 1920 px over 508 mm gives 96 DPI.
                        using (DCSafeHandle hdc = User32.GetDC(IntPtr.Zero))
                        {
                            horizontalLogPixels = (float)(Gdi32.GetDeviceCaps(hdc, DeviceCap.DESKTOPHORZRES) * 25.4 / Gdi32.GetDeviceCaps(hdc, DeviceCap.HORZSIZE));
                            verticalLogPixels = (float)(Gdi32.GetDeviceCaps(hdc, DeviceCap.DESKTOPVERTRES) * 25.4 / Gdi32.GetDeviceCaps(hdc, DeviceCap.VERTSIZE));
                        }

                        // ProductConfigurator calculates the dimensions in different way, making inconsistency in the Install Base
                        // Until we refactor it, I'll preserve the old behavior for evaluation purpose, to preserve the status qoup
                        if (Math.Abs(outputMetafile.HorizontalResolution - horizontalLogPixels) < 0.1 && Math.Abs(outputMetafile.VerticalResolution - verticalLogPixels) < 0.1)
                        {
                            // Core MELMEFEN OldBehavior (used by core MELMEFEN, CB not being able to get the correct values)
                            imageInfo.Height = Convert.ToSingle(Math.Truncate(outputMetafile.Height / OldBehaviorDpi * 100)) / 100 * 72;
                            // When the metafile resolution matches the screen to within 0.1 DPI,
                            // size uses a fixed 96 DPI truncated to two decimals of an inch.
                            // Example: 500 px / 96 = 5.208 -> 5.20 in -> 374.4 pt.
                            imageInfo.Width = Convert.ToSingle(Math.Truncate(outputMetafile.Width / OldBehaviorDpi * 100)) / 100 * 72;
                        }
                        else
                        {
                            // Otherwise inches = pixels / metafile resolution. Example: 600 px at
                            // 120 DPI = 5 in = 360 pt.
                            imageInfo.Height = (outputMetafile.Height / outputMetafile.VerticalResolution) * 72.0f;
                            imageInfo.Width = (outputMetafile.Width / outputMetafile.HorizontalResolution) * 72.0f;
                        }

                        imageInfo.FileName = TempFileManager.Instance.SaveMetafile(outputMetafile, imageName); // save the image in the temporary folder
                    }
                    else
                    {
                        string errorString = ResourceStrings.WindowsHelper_EnhanceMetaData;
                        string contextInfo = handle.ToString() + ", " + imageName;
                        string logMessage = String.Format("{0}({1}) - {2}", "SaveMetafile", contextInfo, errorString);

                        TraceLog(TraceEventType.Error, TraceEventId.SaveMetafileError, logMessage);
                        throw new Exception(errorString);
                    }
                }
                else
                {
                    int lastError = Marshal.GetLastWin32Error();
                    string errorString = String.Format(ResourceStrings.WindowsHelper_UnableToOpenClipboard, new Win32Exception(lastError).Message);
                    string contextInfo = handle.ToString() + ", " + imageName;
                    string logMessage = String.Format("{0}({1}) - {2}", "SaveMetafile", contextInfo, errorString);

                    TraceLog(TraceEventType.Error, TraceEventId.SaveMetafileOpenClipboardError, logMessage);
                    throw new Exception(errorString);
                }
            }
            finally
            {
                // Runs even when the open failed. The EMF handle belongs to the clipboard and is
                // not deleted here.
                CloseClipboard();
            }

            return imageInfo;
        }

        /// <summary>
        /// This method is used to prevent crashes when there are clipboard chain repair issues on office startup
        /// </summary>
        public static void ProtectClipBoard()
        {
            // Detaches any existing clipboard viewer first, then opens and empties the clipboard
            // once.
            if (GetClipboardViewer() != IntPtr.Zero)
            {   
                DetachExistingClipboardViewers();
            }
            TryOpenClipBoard(true);
        }

        public static void LogClipboardInfo()
        {
            try
            {
                string clipboardInfo = ClipboardWindowAndStateToString();
                Logger.Default.Error(String.Format("Clipboard Info: {0}", clipboardInfo));
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Could not log clipboard info");
            }
        }

        public static void TraceLog(TraceEventType eventType, TraceEventId eventId, String message)
        {
            var traceLogger = TraceLogger.Instance;
            // Window and clipboard state is only gathered when tracing is enabled at this level,
            // which keeps the extra native calls off the normal path.
            if (traceLogger.ShouldTrace(eventType))
            {                
                string activeWindowInfo = ClipboardWindowAndStateToString();                
                string logMessage = String.Format("{0}{1}{2}", message, System.Environment.NewLine, activeWindowInfo);
                traceLogger.Get(TraceCategory.ClipboardInfo).TraceEvent(eventType, (int) eventId, logMessage);
            }
        }

        private static String ClipboardWindowAndStateToString()
        {
            var info = new StringBuilder();
            info.AppendLine(ActiveWindowToString());
            info.AppendLine(ClipboardOpenToString());
            return info.ToString();
        }

        private static string ActiveWindowToString()
        {
            string info = String.Empty;

            var activeWindowInfo = new WindowInfo(User32.GetForegroundWindow());
                        
            if (activeWindowInfo.WindowHandle != IntPtr.Zero)
            {
                info = String.Format("  The active window is: {0}", activeWindowInfo);
            }
            else
            {
                info = "  There is no active window while trying to access the clipboard.";
            }

            return info;
        }

        private static string ClipboardOpenToString()
        {
            string info = String.Empty;

            var clipboardWindowInfo = new WindowInfo(User32.GetOpenClipboardWindow());

            if (clipboardWindowInfo.WindowHandle != IntPtr.Zero)
            {
                info = String.Format("  The clipboard is locked by: {0}", clipboardWindowInfo);
            }
            else
            {
                info = "  The clipboard is not locked.";
            }
            
            return info;
        }        

        /// <summary>
        /// Reports the process of the window that currently has the clipboard open, not the data
        /// owner that GetClipboardOwner() returns. Returns false with an empty string when the
        /// clipboard is not open.
        /// </summary>
        public static bool GetClipboardOwner(out string owner)
        {
            owner = String.Empty;
            var clipboardWindowInfo = new WindowInfo(User32.GetOpenClipboardWindow());
            if (clipboardWindowInfo != null && clipboardWindowInfo.WindowHandle != IntPtr.Zero)
            {
                owner = clipboardWindowInfo.ProcessName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// TryGetEmfHandleFromClipboard gets handle in safe way
        /// </summary>
        private static bool TryGetEmfHandleFromClipboard(out IntPtr handle)
        {
            handle = GetClipboardData((uint)ClipboardFormat.CF_ENHMETAFILE); // enhanced metafile handle
            return handle != IntPtr.Zero;
        }

        /// <summary>
        /// This method is used to "forcefully" remove all viewer/listener Excel doesn't like
        /// </summary>
        private static void DetachExistingClipboardViewers()
        {
            try
            {
                //General rule: apps that change the clipboard chain must put it back in good order
                //when they exit gracefully. However, there may be cases where they fail to do so,
                //resulting in a broken chain, and a problem with Excel core, which crashes when it
                //receives a WM_CLIPBOARDCHANGE message from an app that is not in the clipboard chain
                IntPtr hViewerCurrent = SetClipboardViewer(IntPtr.Zero);
                // Without this "forceful" remove we can't update the clipboard again with the new metafiles we want to paste
                if (hViewerCurrent != IntPtr.Zero && Environment.OSVersion.Version > new Version(5, 3))
                {
                    //Windows Vista and Windows Server 2008 introduce the concept of a clipboard format listener
                    RemoveClipboardFormatListener(hViewerCurrent);
                }
            }
            catch (Exception)
            {
                // nothing to do here
            }
        }

# region enhanced metafile specific
        enum ClipboardFormat : uint
        {
            CF_ENHMETAFILE = 14,
        }

        /// <summary>
        /// Fixed DPI used by the legacy size calculation in SaveMetafile.
        /// </summary>
        const double OldBehaviorDpi = 96;        

# endregion
    }
}
