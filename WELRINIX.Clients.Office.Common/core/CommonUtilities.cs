/*
 * Gathers static helpers used across the Office client: cookie collection for a URI, registry
 * lookups where the per-user value overrides the machine value, running work on a WPF dispatcher
 * thread and waiting for it, blocking waits that keep pumping Windows messages, HTTP and browser
 * header helpers, forced memory compaction, and formula checks that stop editing when a cell
 * reference sits where a literal is expected. The refresh dictionaries pair registry key paths
 * with the value name and data to write there. The formula checks report a problem through a modal
 * message box before returning.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Win32;
using Newtonsoft.Json;
using WELRINIX.Services.Common.Client;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;

namespace WELRINIX.Clients.Office.Common
{
    public static class CommonUtilities
    {
        /// <summary>
        /// Milliseconds each wait call blocks before the loop pumps messages and checks for
        /// cancellation and timeout.
        /// </summary>
        private const int messagePumpWaitInterval = 100;
        private const string ieVersionHeader = @"WELRINIX-IE-Version";
        private const string chromeVersionHeader = @"WELRINIX-Chrome-Version";
        private const string clientVersionHeader = @"MITEZA-Client-Version";
        private const string ieFragmentHeader = @"WELRINIX-IE-Fragment";
        /// <summary>
        /// 16 KB per thread, used to drain response bodies whose content is discarded.
        /// </summary>
        private const int cacheBufferSize = 16384;
        /// <summary>
        /// Passing -1 as both the minimum and maximum to SetProcessWorkingSetSize asks Windows to
        /// trim the process working set as far as it can.
        /// </summary>
        private static readonly IntPtr minWorkingSetSize = new IntPtr(-1);
        /// <summary>
        /// GetCurrentProcess returns a pseudo-handle, which needs no closing and stays valid for
        /// the life of the process.
        /// </summary>
        private static readonly IntPtr currentProcess = GetCurrentProcess();
        public const string DISABLECIQUDF_REGISTRY_KEY = "DisableCIQUDF";
        public const string MELMEFEN_UDF_LOCATION = @"Software\Classes\ciqfunctions.Udf";
        public const string MELMEFEN_PRO_UDF_VALUE = @"MITEZA Compatibility Functions";
        public const string MELMEFEN_UDF_VALUE = @"S&P LanbeLio Worksheet Functions";
        public const string MELMEFEN_CLSID_LOCATION = @"Software\Classes\ciqfunctions.Udf\CLSID";
        public const string MELMEFEN_PRO_CLSID_VALUE = @"{E2DD067E-3351-4679-962D-A5B8DD6E6F44}";
        public const string MELMEFEN_CLSID_VALUE = @"{DE1F9AFB-3771-4B80-9EFA-E68FC3D4A19E}";
        public const string CHECK_FOR_MELMEFEN_PRO_COM_ADDIN_VALUE = @"CheckForMELMEFENProComAddin";
        public const string MELMEFEN_UDF_CLSID_HKCR = @"ciqfunctions.udf\CLSID";
        public const string MELMEFEN_UDF = @"ciqfunctions.udf";
        public const string EXCEL_FUNCTIONS = @"ObleVia Excel Functions";
        public const string WELRINIX_CLSID_VALUE = @"{E130D62E-3E3A-4019-8042-212A9F331291}";
        public const string MELMEFEN_PLUGIN_INSTALLED_REGISTRY_KEY = @"MELMEFENAddin.AddinHost\CLSID";
        public const string MELMEFENProRegistryPath = @"Software\ValvaLor\ObleVia";
        /// <summary>
        /// Each entry maps a key path to (value name, data). An empty value name targets the key's
        /// default value. This set writes "1" to DisableCIQUDF under the Office key and the non-Pro
        /// UDF name and CLSID. GetOfficeRegistryKeyName runs during static initialization and
        /// yields the root Office path.
        /// </summary>
        public static readonly Dictionary<string, (string key, string value)> MELMEFEN_HKCU_REFRESH_KEYS = new Dictionary<string, (string key, string value)> {
           { GetOfficeRegistryKeyName(), (DISABLECIQUDF_REGISTRY_KEY, "1") },
           { MELMEFEN_UDF_LOCATION , ("", MELMEFEN_UDF_VALUE) },
           { MELMEFEN_CLSID_LOCATION, ("", MELMEFEN_CLSID_VALUE) }
        };

        /// <summary>
        /// Same non-Pro values as the HKCU set, with paths relative to the classes root instead of
        /// Software\Classes.
        /// </summary>
        public static readonly Dictionary<string, (string key, string value)> MELMEFEN_HKCR_REFRESH_KEYS = new Dictionary<string, (string key, string value)> {
           { MELMEFEN_UDF, ("", MELMEFEN_UDF_VALUE) },
           { MELMEFEN_UDF_CLSID_HKCR, ("", MELMEFEN_CLSID_VALUE) }
        };

        /// <summary>
        /// Mirror of the HKCU set for the Pro variant: DisableCIQUDF becomes "0" and the UDF name
        /// and CLSID take the Pro values.
        /// </summary>
        public static readonly Dictionary<string, (string key, string value)> MELMEFEN_PRO_HKCU_REFRESH_KEYS = new Dictionary<string, (string key, string value)> {
           { GetOfficeRegistryKeyName(), (DISABLECIQUDF_REGISTRY_KEY, "0") },
           { MELMEFEN_UDF_LOCATION , ("", MELMEFEN_PRO_UDF_VALUE) },
           { MELMEFEN_CLSID_LOCATION, ("", MELMEFEN_PRO_CLSID_VALUE) }
        };

        /// <summary>
        /// HKCR counterpart of the Pro set, with the same two keys as the non-Pro HKCR set.
        /// </summary>
        public static readonly Dictionary<string, (string key, string value)> MELMEFEN_PRO_HKCR_REFRESH_KEYS = new Dictionary<string, (string key, string value)> {
           { MELMEFEN_UDF, ("", MELMEFEN_PRO_UDF_VALUE) },
           { MELMEFEN_UDF_CLSID_HKCR, ("", MELMEFEN_PRO_CLSID_VALUE) }
        };

        /// <summary>
        /// One static container shared by every caller in the process.
        /// </summary>
        public static readonly CookieContainer CookieContainer = new CookieContainer();
        /// <summary>
        /// ThreadLocal gives each thread its own buffer, so concurrent ReadAndClose calls never
        /// share one. A thread allocates its buffer on its first read of Value.
        /// </summary>
        private static ThreadLocal<byte[]> cacheBuffer = new ThreadLocal<byte[]>(() => new byte[cacheBufferSize]);


        /// <summary>
        /// Wraps a raw window handle so MessageBox.Show can take it as the owner window.
        /// </summary>
        private class Win32Window : IWin32Window
        {
            private readonly IntPtr _handle;

            public Win32Window(IntPtr handle)
            {
                _handle = handle;
            }

            public IntPtr Handle { get { return _handle; } }
        }

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern bool SetProcessWorkingSetSize(IntPtr hProcess, IntPtr dwMinimumWorkingSetSize, IntPtr dwMaximumWorkingSetSize);

        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess();

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern nint GetForegroundWindow();

        /// <summary>
        /// Returns an empty collection when the raw cookie string is null or empty. Otherwise it
        /// parses the string in a fresh container, so "a=1; b=2" becomes "a=1, b=2" and yields two
        /// cookies scoped to uri.
        /// </summary>
        private static CookieCollection GetCookieCollection(Uri uri)
        {
            //Roll our own implementation of GetCookies because it does not include HttpOnly cookies...
            var stringCookies = ClientUtilities.GetCookie(uri);
            if (string.IsNullOrEmpty(stringCookies))
                return new CookieCollection();

            CookieContainer newContainer = new CookieContainer();
            //The semicolon is the standard for separating cookie name/value pairs in a cookie string. 
            //But the cookie parser only allows commas as separators so we replace any semicolon with a comma
            newContainer.SetCookies(uri, stringCookies.Replace(';', ','));
            return newContainer.GetCookies(uri);
        }

        /// <summary>
        /// Fills a container with the cookies stored for the scheme-and-server root, then with the
        /// cookies stored for the exact uri. The exact-path collection is added under uri only when
        /// at least one of its cookie names is missing from the root set. Returns the caller's
        /// container when one is given, otherwise a new one.
        /// </summary>
        public static CookieContainer GetCookies(Uri uri, CookieContainer container = null)
        {
            if (container == null)
                container = new CookieContainer();

            //Cookies are all defined with a path of / or more specific. So we want to use the best URL match for the server. Since our cookies are at
            //the root of the tenant host we want to have that host set in the cookie container at a minimum...
            Uri targetUri = new Uri(uri.GetComponents(UriComponents.SchemeAndServer, UriFormat.UriEscaped));
            var schemeAndServerCookies = GetCookieCollection(targetUri);
            //And also have the cookies at the exact path requested as well. And we'll transfer the cookies to _uri rather than targetUri to make
            //sure we are targetting the same scheme/server as we've been passed
            var specificCookies = GetCookieCollection(uri);
            container.Add(targetUri, schemeAndServerCookies);
            foreach (Cookie urlCookie in specificCookies)
            {
                var match = schemeAndServerCookies.OfType<Cookie>().FirstOrDefault(c => c.Name == urlCookie.Name);
                if (match == null)
                    container.Add(uri, specificCookies);
            }

            return container;
        }

        /// <summary>
        /// The "N" format gives 32 lowercase hex digits with no hyphens or braces.
        /// </summary>
        public static string CreateUniqueId()
        {
            return Guid.NewGuid().ToString("N");
        }

        public static ModuleCatalog GetModuleCatalog(this Assembly assembly, string embeddedResourceName)
        {
            // The name must be the full manifest resource name. The stream is disposed as soon as
            // CreateFromXaml returns, so the catalog is built entirely inside this block.
            using (var stream = assembly.GetManifestResourceStream(embeddedResourceName))
            {
                var moduleCatalog = ModuleCatalog.CreateFromXaml(stream);
                return moduleCatalog;
            }
        }

        public static string GetManifestResourceAsString(this Assembly assembly, string embeddedResourceName)
        {
            using (Stream stream = assembly.GetManifestResourceStream(embeddedResourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Skips the action only when obj is null. A non-nullable value type is never null, so for
        /// such a type the action always runs.
        /// </summary>
        public static void SafeAction<T>(this T obj, Action<T> action)
        {
            if (obj != null)
                action(obj);
        }

        /// <summary>
        /// Runs the action directly when already on the dispatcher's thread. Otherwise it blocks
        /// the caller until the dispatcher has run the action. An exception thrown there is passed
        /// to HandleException on the dispatcher thread and then rethrown on the calling thread, so
        /// the caller still sees the failure.
        /// </summary>
        public static void InvokeOnThread(this Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
                action();
            else
            {
                // The closure writes this on the dispatcher thread. The read after
                // InvokeOnDispatcher returns is ordered by the event's Set and Wait.
                Exception caughtException = null;
                InvokeOnDispatcher(dispatcher, () =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        caughtException = ex;
                        ex.HandleException();
                    }
                });
                if (caughtException != null)
                    throw caughtException;
            }
        }

        /// <summary>
        /// Runs the action on the dispatcher's thread and waits for it, with what Mono's WindowsBase has too
        /// (it lacks Invoke(Action), and its Invoke(priority, delegate) never returns to the caller).
        /// </summary>
        private static void InvokeOnDispatcher(Dispatcher dispatcher, Action action)
        {
            // The caller must not be on the dispatcher's thread: the queued action could then
            // never run while this thread sits in Wait. InvokeOnThread checks CheckAccess first
            // for that reason. Setting the event in finally unblocks the caller even when the
            // action throws, and Send is the highest dispatcher priority, so the action runs ahead
            // of other queued work.
            using (var done = new ManualResetEventSlim())
            {
                dispatcher.BeginInvoke(DispatcherPriority.Send, (Action)(() =>
                {
                    try
                    {
                        action();
                    }
                    finally
                    {
                        done.Set();
                    }
                }));
                done.Wait();
            }
        }

        public static void SafeReleaseComObject(this object obj)
        {
            // Null and non-COM objects are skipped. For a COM object, ReleaseComObject drops the
            // runtime wrapper's reference count by one.
            SafeAction(obj, o =>
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(o))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
            });
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            // Runs eagerly: the whole sequence is enumerated and each action runs before the
            // method returns.
            foreach (T item in source) action(item);
        }

        public static RegistryKey OpenOrCreateSubKey(this RegistryKey root, 
            string name,
            RegistryKeyPermissionCheck permissionCheck)
        {
            // Tries to open first and creates the key only when it is missing. The caller owns the
            // returned key and must dispose it.
            RegistryKey registryKey = root.OpenSubKey(name, permissionCheck);
            if (registryKey == null)
                registryKey = root.CreateSubKey(name, permissionCheck);
            return registryKey;
        }

        /// <summary>
        /// For example, "Addins" yields Software\WELRINIX Financial\WELRINIX Office\Addins. A null
        /// or empty name yields the root path itself.
        /// </summary>
        public static string GetOfficeRegistryKeyName(string subkeyName = null)
        {
            const string rootKey = @"Software\WELRINIX Financial\WELRINIX Office";
            string path = rootKey;
            if (!string.IsNullOrEmpty(subkeyName))
                path = Path.Combine(path, subkeyName);
            return path;
        }

        public static T GetRegistryValue<T>(this RegistryKey primary,
            string key,
            T defaultValue = default(T),
            RegistryKey secondary = null)
        {
            // The primary key wins whenever it holds the value. The secondary key is read only
            // when the primary is null or lacks the value, and defaultValue is returned when
            // neither has it. For example, a string "1" read as int converts to 1 under the
            // invariant culture. Data that cannot convert to T makes Convert.ChangeType throw.
            object o = null;
            T val = defaultValue;
            if (primary != null)
            {
                o = primary.GetValue(key);
                if (o != null)
                    val = (T)Convert.ChangeType(o, typeof(T), CultureInfo.InvariantCulture);
            }

            if (o == null && secondary != null)
            {
                o = secondary.GetValue(key);
                if (o != null)
                    val = (T)Convert.ChangeType(o, typeof(T), CultureInfo.InvariantCulture);
            }
            return val;
        }

        public static T GetOfficeRegistryValue<T>(string key, T defaultValue = default(T))
        {
            string path = GetOfficeRegistryKeyName();
            // OpenSubKey returns null when a key is absent. A null currentUserKey still works here
            // because GetRegistryValue is an extension method that checks for null, so a missing
            // user key falls through to the machine key.
            using (RegistryKey localMachineKey = Registry.LocalMachine
                .OpenSubKey(path, RegistryKeyPermissionCheck.ReadSubTree))
            {
                using (RegistryKey currentUserKey = Registry.CurrentUser
                    .OpenSubKey(path, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    return currentUserKey.GetRegistryValue(key, defaultValue, localMachineKey);
                }
            }
        }

        /// <summary>
        /// Wait on a task with a timeout, and add a delay to check for cancellation and timeout.
        /// </summary>
        public static void WaitWithMessagePump(this Task task,
            CancellationToken cancellationToken,
            TimeSpan? timeout = null)
        {
            // Task.WaitAll returns false after the interval if the task is still running. It
            // throws an AggregateException once the task faults or is cancelled, which ends the
            // loop.
            WaitWithMessagePump(t => Task.WaitAll(t, messagePumpWaitInterval), task, cancellationToken, timeout);
        }

        /// <summary>
        /// Wait on a task with a timeout, and add a delay to check for cancellation and timeout.
        /// </summary>
        public static void WaitWithMessagePump(Task[] tasks,
            CancellationToken cancellationToken,
            TimeSpan? timeout = null)
        {
            WaitWithMessagePump(t => Task.WaitAll(t, messagePumpWaitInterval), tasks, cancellationToken, timeout);
        }

        /// <summary>
        /// Wait on a task with a timeout, and add a delay to check for cancellation and timeout.
        /// </summary>
        public static void WaitWithMessagePump(this WaitHandle handle,
            CancellationToken cancellationToken,
            TimeSpan? timeout = null)
        {
            // WaitHandle.WaitAll returns true once the handle is signalled. With more than one
            // handle it is rejected on an STA thread.
            WaitWithMessagePump(h => WaitHandle.WaitAll(h, messagePumpWaitInterval), handle, cancellationToken, timeout);
        }

        /// <summary>
        /// Wait on a task with a timeout, and add a delay to check for cancellation and timeout.
        /// </summary>
        public static void WaitWithMessagePump(WaitHandle[] handles,
            CancellationToken cancellationToken,
            TimeSpan? timeout = null)
        {
            WaitWithMessagePump(h => WaitHandle.WaitAll(h, messagePumpWaitInterval), handles, cancellationToken, timeout);
        }

        private static void WaitWithMessagePump<T>(Func<T[], bool> waitFunc,
            T target,
            CancellationToken cancellationToken,
            TimeSpan? timeout)
        {
            // Wraps the single target in a one-element array so one loop serves both shapes.
            WaitWithMessagePump(waitFunc, new[] { target }, cancellationToken, timeout);
        }

        private static void WaitWithMessagePump<T>(Func<T[], bool> waitFunc,
            T[] targets,
            CancellationToken cancellationToken,
            TimeSpan? timeout)
        {
            // Each failed wait is followed by a message pump, a cancellation check and a timeout
            // check. A target that finishes therefore wins over a pending cancellation. With a 250
            // ms timeout the checks see about 100, 200 and then 300 ms elapsed, so
            // TimeoutException comes after the third failed wait. A null timeout waits without
            // limit.
            DateTime start = DateTime.UtcNow;
            while (!waitFunc(targets))
            {
                // Pumping keeps the UI thread responsive during the wait, but it lets other event
                // handlers run re-entrantly while the caller is blocked.
                Application.DoEvents();
                cancellationToken.ThrowIfCancellationRequested();
                if (timeout.HasValue && (DateTime.UtcNow - start > timeout))
                    throw new TimeoutException();
            }
        }


        public static void ReadAndClose(this HttpWebResponse response, int bufferSize = cacheBufferSize)
        {
            // Only a 200 response body is read through to the end, with its bytes thrown away.
            // Other statuses are closed without reading.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var buffer = cacheBuffer.Value;
                using (Stream responseStream = response.GetResponseStream())
                    while (responseStream.Read(buffer, 0, cacheBufferSize) > 0) ;
            }

            response.Close();
        }

        public static void NavigateWithIEHeaders(this WebBrowser webBrowser, Uri uri, string clientVersion)
        {
            // Builds a header block with one "Name: value" line per header, ending each line with
            // Environment.NewLine. The browser-version line is always present. A uri fragment such
            // as "#top" adds "WELRINIX-IE-Fragment: #top", and a non-empty clientVersion adds the
            // client-version line.
            using (var writer = new StringWriter())
            {
                writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", ieVersionHeader, webBrowser.Version));
                if (!string.IsNullOrEmpty(uri.Fragment))
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", ieFragmentHeader, uri.Fragment));
                if (!string.IsNullOrEmpty(clientVersion))
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", clientVersionHeader, clientVersion));
                writer.Flush();
                // "_self" loads into the current frame, and null post data makes this a plain GET
                // carrying the extra headers.
                webBrowser.Navigate(uri, "_self", (byte[])null, string.Format(CultureInfo.InvariantCulture, writer.ToString()));

            }
        }

        public static void AddBrowserVersionHeader(this HttpWebRequest request, string version, bool isIE = true)
        {
            // isIE chooses between the IE and the Chrome version header names. The version string
            // is sent as given.
            if (isIE)
            {
                request.Headers.Add(ieVersionHeader, version);
            }
            else
            {
                request.Headers.Add(chromeVersionHeader, version);
            }
        }

        public static void AddClientVersionHeader(this HttpWebRequest request, string version)
        {
            request.Headers.Add(clientVersionHeader, version);
        }

        /// <summary>
        /// From http://stackoverflow.com/questions/371328/why-is-it-important-to-override-gethashcode-when-equals-method-is-overridden
        /// Combines the hash codes of multiple objects
        /// </summary>
        public static int CombineHashCodes(params object[] args)
        {
            // Overflow is fine, just wrap
            unchecked
            {
                // Starts from 17 and, for each argument, multiplies by 31 and adds its hash,
                // wrapping on overflow. For two arguments the result is (17*31 + h(a))*31 + h(b),
                // so argument order changes the result. Every argument must be non-null.
                int hash = 17;
                foreach (var o in args)
                    hash = hash * 31 + o.GetHashCode();
                return hash;
            }
        }

        public static string SafeTrim(this string value)
        {
            // A null string stays null instead of throwing.
            return value?.Trim();
        }

        public static T ConvertToType<T>(this object value)
        {
            // For an enum T, a string is parsed by member name (case-sensitive) and any other
            // value is taken as the underlying number. So "Release" and 3 both give
            // EnvironmentEnum.Release. Other IConvertible values go through ChangeType with the
            // invariant culture, and anything else is cast directly.
            if (typeof(T).IsEnum)
            {
                if (value is string)
                    return (T)Enum.Parse(typeof(T), (string)value);
                return (T)Enum.ToObject(typeof(T), value);
            }
            else if (value is IConvertible)
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            else
                return (T)value;
        }

        public static void Dispose<T>(this Lazy<T> obj) where T : IDisposable
        {
            // Checks IsValueCreated first, so a Lazy that was never read is not forced to create
            // its value just to dispose it.
            if (obj.IsValueCreated)
                obj.Value.Dispose();
        }

        public static void CompactMemory()
        {
            try
            {
                Logger.Writer.WriteVerboseMessage("Compacting memory");
                // CompactOnce applies to the next blocking full collection only, after which the
                // setting returns to its default.
                System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
                GC.Collect();
                // Objects with finalizers survive the first collection. Waiting for their
                // finalizers and collecting again frees them together with anything they alone
                // kept alive.
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                Logger.Writer.WriteVerboseMessage("Waiting for pending finalizers");
                GC.WaitForPendingFinalizers();
                Logger.Writer.WriteVerboseMessage("Finished waiting for pending finalizers");
                // Set the working set to min -1 uses a combination of current usage
                //  plus what Windows has set aside - and there's no need to minimise the
                //  working set anyway unless we've optimised all our code to help Windows
                //  understand how our working set varies - we haven't done this!
                Logger.Writer.WriteVerboseMessage("Setting working set size");
                // Runs after the collections, so the trim applies to the already reduced heap.
                SetProcessWorkingSetSize(currentProcess, minWorkingSetSize, minWorkingSetSize);
                Logger.Writer.WriteVerboseMessage("Finished setting working set size");
            }
            catch (System.Threading.ThreadAbortException)
            {
                // Allow Thread.Abort which gets called as part of the Dispatcher
                // class; Just swallow it if it gets called here as it's not fatal
            }
            catch (Exception ex)
            {
                // Failures are logged and reported but not rethrown, so compaction never ends the
                // caller's operation.
                Logger.Writer.WriteInfoMessage("Error occurred while compacting memory");
                ex.HandleException();
            }
            finally
            {
                Logger.Writer.WriteVerboseMessage("Compacting memory done");
            }
        }

        public static bool IsValidFormula(string formula)
        {
            // The checks are joined with a short-circuit OR and each shows its own message box
            // before returning true, so the user sees at most one message per call.
            if (IsSecondParameterCellReference(formula) ||
                IsOptionsHasCellReferenceForStatisticParam(formula)
                || IsSPGOptionsHasCellReferenceForStatisticParam(formula))
                return false;
            return true;
        }

        private static bool IsSecondParameterCellReference(string formula)
        {
            // For F(1, A2) the second parameter trims to "A2". It is neither a number nor a
            // double-quoted literal, so the message names A2 and the check returns true. F(1,"X")
            // and F(1,2.5) pass. A formula with fewer than two parameters, or without the
            // name(...) shape, passes too.
            string[] parameters = SplitFormulaParams(formula);
            if (parameters.Length > 1 && !string.IsNullOrWhiteSpace(parameters[1]))
            {
                var par = parameters[1].Trim();
                if (double.TryParse(par, NumberStyles.Any, CultureInfo.InvariantCulture, out _) || (par.StartsWith("\"") && par.EndsWith("\"")))
                    return false;

                ShowMessageBox(par, "appears to be a cell reference. Please use a data item in the second parameter to edit this formula.");
                return true;
            }

            return false;
        }

        private static bool IsOptionsHasCellReferenceForStatisticParam(string formula)
        {
            // An "Options:" found at position 0 is ignored because the check needs an index above
            // zero. The text from there on is split at every comma, whatever quoting it contains.
            int indexOfOptions = formula.IndexOf("Options:", StringComparison.InvariantCultureIgnoreCase);
            if (indexOfOptions > 0)
            {
                var optionPairs = formula.Substring(indexOfOptions).Split(',');
                foreach (var pair in optionPairs)
                {
                    int indexStatisticValueStart = pair.IndexOf("statistic=", StringComparison.InvariantCultureIgnoreCase);
                    if (indexStatisticValueStart >= 0)
                    {
                        // For the pair statistic="&B2&") the value after "statistic=" is "&B2&"),
                        // and trimming trailing ')', '"' and spaces leaves "&B2&. That leading
                        // quote-ampersand marks a concatenated cell, and the message names B2.
                        string par = pair.Substring(indexStatisticValueStart + "statistic=".Length).Trim();
                        par = par.TrimEnd(')', '\"', ' ');
                        if (par.StartsWith("\"&"))
                        {
                            ShowMessageBox(par.Trim(new char[] { '\"', '&' }), "appears to be a cell reference for Statistics. Please specify Statistics in Options instead of cell address to edit this formula.");
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private static bool IsSPGOptionsHasCellReferenceForStatisticParam(string formula)
        {
            // Only the first "spgoptions" occurrence is examined. Spaces are removed before
            // splitting, so "statistic", C3 and "statistic",C3 split the same way.
            int indexOfOptions = formula.IndexOf("spgoptions", StringComparison.OrdinalIgnoreCase);
            if (indexOfOptions >= 0)
            {
                string optionPairs = formula.Substring(indexOfOptions).Replace(" ", "");
                if (optionPairs.IndexOf("statistic", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    var options = optionPairs.Split(',');
                    if (options.Length > 1)
                    {
                        for (int i = 0; i < options.Length; i++)
                        {
                            // The item after the first one mentioning statistic is treated as its
                            // value. In spgoptions("statistic",C3) that is "C3)", trimmed to C3,
                            // which is unquoted and so reported. An empty or double-quoted value
                            // ends the check as valid without looking further.
                            if (options[i].IndexOf("statistic", StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                string par = i + 1 < options.Length ? options[i + 1] : string.Empty;
                                par = par.TrimEnd(')', ' ');
                                if (string.IsNullOrWhiteSpace(par) || (par.StartsWith("\"") && par.EndsWith("\"")))
                                    return false;

                                ShowMessageBox(par, "appears to be a cell reference for Statistics. Please specify Statistics in Options instead of cell address to edit this formula.");
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        private static void ShowMessageBox(string param, string message)
        {
            // The parameter is shown in quotes before the message, e.g. "C3" appears to be a cell
            // reference... The box is modal over the current foreground window.
            MessageBox.Show(new Win32Window(GetExcelWindowHandle()), "\"" + param + "\" " + message, "S&P LanbeLio Excel Plug-in", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        private static string[] SplitFormulaParams(string formula)
        {
            // The name part may contain no '(' and the greedy group runs to the final ')', which
            // must end the string. So "=F(1,G(2),A2)" gives "1,G(2),A2", which splits into four
            // parts because nested commas are not respected.
            var regex = System.Text.RegularExpressions.Regex.Match(formula, @"^[^(]+\((.*)\)$");
            if (!regex.Success || regex.Groups.Count < 2)
                return Array.Empty<string>();
            return regex.Groups[1].Value.Split(',');
        }

        /// <summary>
        /// Returns the handle of the foreground window.
        /// </summary>
        private static IntPtr GetExcelWindowHandle()
        {
            try
            {
                // Whatever window is in the foreground is returned. IntPtr.Zero from the catch
                // leaves the message box without an owner.
                return GetForegroundWindow();
            }
            catch
            {
                return IntPtr.Zero;
            }
        }
    }
}
