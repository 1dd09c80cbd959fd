/*
 * A COM-visible WinForms control that hosts a WebView2 browser behind the IBrowser interfaces.
 * Construction only builds the control. Initialize awaits the supplied environment and creates the
 * CoreWebView2. CoreWebView2ReadyEventHandler then applies settings, settles the
 * BrowserInitialized task, registers queued host objects and replays any queued navigation. Until
 * the core exists, the latest navigation is remembered, services wait in a dictionary and cookies
 * wait as continuations on BrowserInitialized. Work on the WebView2 goes through BrowserSafeInvoke
 * to run on its UI thread. Disposal detaches handlers and sets a flag that turns later navigation
 * into a no-op.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Models.Metadata;

namespace WELRINIX.Clients.Office.Common.Views
{
  using WebView2 = Microsoft.Web.WebView2.WinForms.WebView2;
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IBrowser))]
  [Guid("854C893D-D0EB-440A-BCF9-49F3DA249CB4")]
  public class CachingChromiumWebBrowserControl : UserControl, IBrowser, IBrowserInit, IBrowserControl
  {
    public event EventHandler<WebBrowserNavigateErrorEventArgs> NavigateError;
    public event EventHandler<WebBrowserNavigatedEventArgs> Navigated;

    //
    // Public Members
    //

    public Uri CurrentUri { get; private set; }

    /// <summary>
    /// Always true for this WebView2-based implementation.
    /// </summary>
    public bool IsChrome { get { return true; } }
    public Task BrowserInitialized { get; private set; }

    /// <summary>
    /// Handle of the inner WebView2, not of this UserControl.
    /// </summary>
    public IntPtr ControlHandle { get { return webBrowser.Handle; } }

    private bool useRemoteDebugger = false;
    /// <summary>
    /// Set true only by the ready handler after a successful initialization, and false again on
    /// dispose. It decides whether navigation and service registration act now or are queued.
    /// </summary>
    private bool CoreWebView2Exists = false;

    /// <summary>
    /// Settled once: resolved by the ready handler, or rejected on an initialization failure.
    /// BrowserInitialized exposes its promise.
    /// </summary>
    private WELRINIX.Clients.Office.Common.Async.Deferred<Object> browserInitializedDeferred { get; set; }
    /// <summary>
    /// Services added before the core exists, keyed by name. Adding the same name twice while
    /// queued throws from Dictionary.Add.
    /// </summary>
    private Dictionary<string, object> ServicesToRegister = new Dictionary<string, object>();
    private Task<CoreWebView2Environment> webview2Env;
    private string BrowserVersionString = string.Empty;
    /// <summary>
    /// Latest navigation requested before the core existed. Each later request replaces it, and the
    /// ready handler consumes it.
    /// </summary>
    Uri uriToNavigateTo;

    private System.ComponentModel.IContainer components;
    private WebView2 webBrowser;

    //
    // Construction and Destruction
    //

    public CachingChromiumWebBrowserControl(Task<CoreWebView2Environment> env, bool useRemoteDebugger = false)
    {
      this.useRemoteDebugger = useRemoteDebugger;
      this.webview2Env = env;

      InitializeComponent();

      // Created before any initialization so callers can wait on BrowserInitialized right after
      // construction.
      this.browserInitializedDeferred = new Deferred<object>(System.Threading.CancellationToken.None);
      BrowserInitialized = this.browserInitializedDeferred.Promise;

      // Navigation completion is wired now, but the core-ready handler is attached only in
      // InitializeWebView2.
      webBrowser.NavigationCompleted += OnNavigated;
      this.KeyDown += Browser_KeyEventHandler;
      this.CurrentUri = BLANK_URI;
    }

    #region IDisposable Members
    /// <summary>
    /// Sets disposed first so later navigate calls return early. It removes the handlers this class
    /// attaches, hides the WebView2 and disposes it on its own thread, then disposes components and
    /// the base. Any exception is logged with its stack trace and not rethrown.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      try
      {
        LogWriterExtensions.WriteInfoMessage(Logger.Writer, "CachingChromiumWebBrowserControl ({0}): disposing", CurrentUri);

        disposed = true;

        webBrowser.NavigationCompleted -= OnNavigated;
        this.KeyDown -= Browser_KeyEventHandler;
        webBrowser.CoreWebView2InitializationCompleted -= CoreWebView2ReadyEventHandler;
        // CoreWebView2 stays null if initialization never completed, so its handlers are detached
        // only when it exists.
        if (webBrowser.CoreWebView2 != null)
        {
          webBrowser.CoreWebView2.ProcessFailed -= CoreWebView2_ProcessFailedEventHandler;
          webBrowser.CoreWebView2.Environment.ProcessInfosChanged -= CoreWebView2_ProcessInfosChanged;
        }

        webBrowser.Visible = false;

        CoreWebView2Exists = false;

        BrowserSafeInvoke(() => webBrowser.Dispose());

        if (disposing && (components != null))
        {
          components.Dispose();
        }
        base.Dispose(disposing);
      }
      catch (Exception ex)
      {
        LogWriterExtensions.WriteErrorMessage(Logger.Writer, "CachingChromiumWebBrowserControl Error Disposing ({0}): {1}", CurrentUri, ex.StackTrace);
      }
    }
    #endregion

    #region Initialize Component - Web Browser
    ///
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    ///
    /// <remarks>[OK] Shadow String Issues</remarks>
    private void InitializeComponent()
    {
      this.webBrowser = new WebView2();
      this.SuspendLayout();


      this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;

      this.webBrowser.Location = new System.Drawing.Point(0, 0);
      this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
      this.webBrowser.Name = "chromiumWebBrowser";
      this.webBrowser.Size = new System.Drawing.Size(150, 150);
      this.webBrowser.TabIndex = 0;
      this.webBrowser.TabStop = false;

      this.Controls.Add(this.webBrowser);

      this.Name = "CachingWebBrowserControl";

      this.ResumeLayout(false);

    }
    #endregion

    #region Initialization of Resources
    /// <summary>
    /// Attaches the ready handler before EnsureCoreWebView2Async so the completion event is not
    /// missed. On failure it logs, shows a message box and rejects BrowserInitialized. The
    /// IsCompleted guard skips the rejection when the ready handler has already settled it. The
    /// elapsed time is logged either way.
    /// </summary>
    public async Task InitializeWebView2(Task<CoreWebView2Environment> envTask)
    {
      Stopwatch watch = Stopwatch.StartNew();

      webBrowser.CoreWebView2InitializationCompleted += CoreWebView2ReadyEventHandler;

      try
      {
        CoreWebView2Environment env = await envTask;
        await webBrowser.EnsureCoreWebView2Async(env);

        // The version string is stored on the control's thread; BrowserVersion reads it later.
        BrowserSafeInvoke(() =>
        {
          BrowserVersionString = env.BrowserVersionString;
        });
      }
      catch (Exception ex)
      {
        LogWriterExtensions.WriteErrorMessage(Logger.Writer, "Could not open page with Webview2 : {0}", ex.Message);
        ExceptionExtensions.HandleException(ex, false, false);
        MessageBox.Show(string.Format("Could not open page with Webview2 : {0}", ex.Message));
        if (!BrowserInitialized.IsCompleted)
        {
          this.browserInitializedDeferred.Reject(ex);
        }
      }

      watch.Stop();

      LogWriterExtensions.WriteInfoMessage(Logger.Writer, "CachingChromiumWebBrowserControl ({0}): Initializing Webview took {1} ms", CurrentUri, watch.ElapsedMilliseconds);
    }

    /// <summary>
    /// Disables default context menus, the status bar and the zoom control. It allows host objects,
    /// which AddHostObjectToScript needs when services are registered, and keeps the built-in error
    /// page. Process diagnostics are hooked only when the configuration flag is on.
    /// </summary>
    private void ConfigureCoreWebView2()
    {
      if (webBrowser.CoreWebView2 == null)
      {
        return;
      }

      webBrowser.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
      webBrowser.CoreWebView2.Settings.IsStatusBarEnabled = false;
      webBrowser.CoreWebView2.Settings.IsZoomControlEnabled = false;
      webBrowser.CoreWebView2.Settings.AreHostObjectsAllowed = true;
      webBrowser.CoreWebView2.Settings.IsBuiltInErrorPageEnabled = true;

      if (TryGetEnableWebView2ProcessFailedLogging())
      {
        webBrowser.CoreWebView2.ProcessFailed += CoreWebView2_ProcessFailedEventHandler;
        webBrowser.CoreWebView2.Environment.ProcessInfosChanged += CoreWebView2_ProcessInfosChanged;
      }
    }

    /// <summary>
    /// Order matters here. The core is marked present and configured before BrowserInitialized
    /// resolves, so anything waiting on it sees a usable core. Queued services are registered
    /// before the queued navigation, so the loaded page can reach them.
    /// </summary>
    protected void CoreWebView2ReadyEventHandler(object sender, CoreWebView2InitializationCompletedEventArgs args)
    {
      if (args.InitializationException != null)
      {
        Exception exception = args.InitializationException;
        LogWriterExtensions.WriteInfoMessage(Logger.Writer, "Could not initialize Webview2 browser: " + exception.Message);
        ExceptionExtensions.HandleException(exception, false, false);
        MessageBox.Show("Could not initialize Webview2 browser: " + exception.Message);
        this.browserInitializedDeferred.Reject(exception);
        return;
      }

      if (!args.IsSuccess)
      {
        LogWriterExtensions.WriteInfoMessage(Logger.Writer, "Could not initialize Webview2 browser / no exception");
        MessageBox.Show("Could not initialize Webview2 browser / no exception");
        // Rejected with null when initialization reports failure but gives no exception.
        this.browserInitializedDeferred.Reject(null);
        return;
      }

      LogWriterExtensions.WriteInfoMessage(Logger.Writer, "CoreWebView2 created and available");

      CoreWebView2Exists = true;
      ConfigureCoreWebView2();

      this.browserInitializedDeferred.Resolve();

      RegisterServices();
      if (uriToNavigateTo != null)
      {
        Navigate(uriToNavigateTo, true);
      }
    }

    /// <summary>
    /// Builds one error log entry that describes the failed process. Reads of the core and the
    /// event args sit inside the try, so a failing read still leaves a partial message to log.
    /// </summary>
    protected void CoreWebView2_ProcessFailedEventHandler(object sender, CoreWebView2ProcessFailedEventArgs args)
    {
      StringBuilder message = new StringBuilder();
      message.AppendLine("Webview2 CoreWebView2_ProcessFailedEventHandler:");

      try
      {
        CoreWebView2 coreWebView2 = sender as CoreWebView2;
        if (coreWebView2 != null)
        {
          message.Append(string.Format("CoreWebView2.BrowserProcessId: {0}", coreWebView2.BrowserProcessId));
          message.Append(",Source: " + coreWebView2.Source);
          message.Append(string.Format(",IsSuspended: {0}", coreWebView2.IsSuspended));
          message.Append(",Environment.BrowserVersionString: " + coreWebView2.Environment.BrowserVersionString);
          message.Append(",Environment.UserDataFolder: " + coreWebView2.Environment.UserDataFolder);
          message.Append(",Environment.FailureReportFolderPath: " + coreWebView2.Environment.FailureReportFolderPath);
          message.AppendLine(",Settings.UserAgent: " + coreWebView2.Settings.UserAgent);
        }

        message.Append(string.Format("CoreWebView2ProcessFailedEventArgs.CoreWebView2ProcessFailedReason: {0}", args.Reason));
        message.Append(string.Format(",ProcessFailedKind: {0}", args.ProcessFailedKind));
        message.Append(string.Format(",ExitCode: {0}", args.ExitCode));
        message.AppendLine(",ProcessDescription: " + args.ProcessDescription);

        // The null-conditional makes a null frame list compare false, so the loop is skipped.
        if (args.FrameInfosForFailedProcess?.Count > 0)
        {
          message.AppendLine(string.Format("CoreWebView2ProcessFailedEventArgs.FrameInfosForFailedProcess.Count: {0}", args.FrameInfosForFailedProcess.Count));
          foreach (CoreWebView2FrameInfo frameInfo in args.FrameInfosForFailedProcess)
          {
            message.AppendLine(",FrameInfo: " + frameInfo.Name + ", source: " + frameInfo.Source);
          }
        }
      }
      catch (Exception ex)
      {
        LogWriterExtensions.WriteInfoMessage(Logger.Writer, "CoreWebView2_ProcessFailedEventHandler exception caught processing CoreWebView2ProcessFailedEventArgs: " + ex.Message);
      }

      LogWriterExtensions.WriteErrorMessage(Logger.Writer, message.ToString());
    }

    /// <summary>
    /// Logs every current browser process with its kind, name and total CPU time. Errors while
    /// reading processes are logged, and whatever was gathered is still written.
    /// </summary>
    protected void CoreWebView2_ProcessInfosChanged(object sender, object e)
    {
      StringBuilder message = new StringBuilder();
      message.AppendLine("Webview2 CoreWebView2_ProcessInfosChanged:");

      try
      {
        IReadOnlyList<CoreWebView2ProcessInfo> processInfos = null;
        CoreWebView2Environment environment = sender as CoreWebView2Environment;
        if (environment != null)
        {
          processInfos = environment.GetProcessInfos();
        }

        message.AppendLine(string.Format("CoreWebView2_ProcessInfosChanged.TotalProcesses: {0}", processInfos?.Count));

        foreach (CoreWebView2ProcessInfo processInfo in processInfos)
        {
          Process process = Process.GetProcessById(processInfo.ProcessId);
          message.AppendLine(string.Format("CoreWebView2_ProcessInfosChanged.Process Id: {0} Kind: {1} Name: {2} TotalProcessorTime: {3}",
            processInfo.ProcessId, processInfo.Kind, process.ProcessName, process.TotalProcessorTime));
        }
      }
      catch (Exception ex)
      {
        LogWriterExtensions.WriteInfoMessage(Logger.Writer, "CoreWebView2_ProcessFailedEventHandler exception caught processing CoreWebView2_ProcessInfosChanged: " + ex.Message);
      }

      LogWriterExtensions.WriteInfoMessage(Logger.Writer, message.ToString());
    }
    #endregion


    #region Browser Behavior
    /// <summary>
    /// Tells page script through the host that focus was lost. When the sender is a
    /// CustomWebBrowser, nothing is sent while it still has focus.
    /// </summary>
    private void WebBrowser_LostFocus(object sender, EventArgs e)
    {
      CustomWebBrowser owner = sender as CustomWebBrowser;
      if (owner == null)
      {
        InvokeMethod("fendalioHostOnLostFocus", new object[] { });
        return;
      }

      if (!owner.Focused) // this check works!!
      {
        InvokeMethod("fendalioHostOnLostFocus", new object[] { });
      }
    }

    /// <summary>
    /// Mirror of the lost-focus handler. Page script is told only when a CustomWebBrowser sender
    /// actually has focus, or when the sender is of another type.
    /// </summary>
    private void WebBrowser_GotFocus(object sender, EventArgs e)
    {
      // From MSDN : https://learn.microsoft.com/en-us/dotnet/api/system.windows.forms.control.gotfocus?view=net-5.0&viewFallbackFrom=net-8.0
      // The GotFocus event should never be raised for a control that is invisible, disabled, 
      // or that otherwise cannot receive focus. Use the MSDN guidelines to customize 
      // the behavior of the GotFocus event in your applications.

      CustomWebBrowser owner = sender as CustomWebBrowser;
      if (owner == null)
      {
        InvokeMethod("fendalioHostOnGotFocus", new object[] { });
        return;
      }

      if (owner.Focused) // this check works!!
      {
        InvokeMethod("fendalioHostOnGotFocus", new object[] { });
      }
    }

    /// <summary>
    /// Cancels any navigation whose URL is a file URI.
    /// </summary>
    private void OnNavigating(object sender, WebBrowserNavigatingEventArgs e)
    {
      e.Cancel = e.Url.IsFile; // RequestNavigationBehavior 
    }

    /// <summary>
    /// Success raises Navigated with the WebView2's current Source. Failure raises NavigateError
    /// with CurrentUri and WebErrorStatus cast to an int, and passes the event's own sender
    /// through.
    /// </summary>
    private void OnNavigated(object sender, CoreWebView2NavigationCompletedEventArgs e)
    {
      if (e.IsSuccess)
      {
        if (Navigated != null)
        {
          Navigated(this, new WebBrowserNavigatedEventArgs(this.Url));
          return;
        }
      }
      else
      {
        Uri uri = this.CurrentUri;
        if (NavigateError != null)
        {
          NavigateError(sender, new WebBrowserNavigateErrorEventArgs(uri, "", (int)e.WebErrorStatus));
        }
      }
    }

    private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
    {
    }
    #endregion

    /// <summary>
    /// Must be a BrowserHost by the time InvokeMethod runs, because it is cast to that type.
    /// </summary>
    public IBrowserHost Host { get; set; }

    #region IBrowser Members
    /// <summary>
    /// Handles exceptions from InnerNavigate instead of letting them reach the caller.
    /// </summary>
    public void Navigate(Uri uri, bool setUri)
    {
      try
      {
        this.InnerNavigate(uri, setUri);
      }
      catch (Exception ex)
      {
        ExceptionExtensions.HandleException(ex, false, false);
      }
    }
    Uri BLANK_URI = new Uri("about:blank");
    /// <summary>
    /// A null uri becomes about:blank. Before the core exists the uri is only stored, and the ready
    /// handler replays it with setUri true whatever was passed now. Once ready, setUri decides
    /// whether CurrentUri is updated, and Source is set on the WebView2's thread.
    /// </summary>
    private void InnerNavigate(Uri uri, bool setUri)
    {
      if (disposed)
      {
        // This will stop the stack trace issue where control may have already been disposed.
        return;
      }

      // The lambda captures the uri parameter itself, so it assigns the value after the
      // null-to-blank replacement below, not the original null.
      var action = new System.Action(() =>
      {
        this.Url = uri;
      });

      if (uri == null)
      {
        uri = BLANK_URI;
      }

      if (!CoreWebView2Exists)
      {
        this.uriToNavigateTo = uri;
        return;
      }

      this.uriToNavigateTo = null;

      if (setUri)
      {
        this.CurrentUri = uri;
      }

      LogWriterExtensions.WriteVerboseMessage(Logger.Writer, "CachingChromiumWebBrowserControl ({0}): Initial navigation", uri);

      BrowserSafeInvoke(action);
    }

    /// <summary>
    /// Reads and writes WebView2.Source directly. The setter is private, so callers navigate
    /// through Navigate.
    /// </summary>
    public Uri Url
    {
      get
      {
        return webBrowser.Source;
      }
      private set
      {
        webBrowser.Source = value;
      }
    }

    /// <summary>
    /// Off the UI thread it marshals synchronously with Invoke and blocks until the action
    /// finishes; on the UI thread it runs inline.
    /// </summary>
    public void BrowserSafeInvoke(Action action)
    {
      if (webBrowser.InvokeRequired)
      {
        webBrowser.Invoke(action);
        return;
      }
      // else...
      action.Invoke();
    }

    /// <summary>
    /// The getter always returns an empty string, while the setter loads the given HTML into the
    /// view.
    /// </summary>
    public string DocumentText
    {
      get { return ""; }
      set
      {
        webBrowser.NavigateToString(value);
      }
    }

    /// <summary>
    /// Calls a page script function through the host. The returned task goes to HandleExceptions
    /// instead of being awaited here.
    /// </summary>
    public void InvokeMethod(string methodName, object[] arguments)
    {
      BrowserHost host = (BrowserHost)this.Host;
      host.InvokeScript(methodName, arguments).HandleExceptions(false);
    }

    #region Registeration of Services (that can be accessed from JS Runtime
    private void registerServiceWithBrowserSafe(string serviceName, object serviceInstance)
    {
      Action action = () => registerServiceWithBrowser(serviceName, serviceInstance);
      BrowserSafeInvoke(action);
    }

    /// <summary>
    /// Exposes the object to page script under serviceName. Failures are reported through
    /// HandleException instead of thrown, with a note added when the instance is null.
    /// </summary>
    private void registerServiceWithBrowser(string serviceName, object serviceInstance)
    {
      try
      {
        webBrowser.CoreWebView2.AddHostObjectToScript(serviceName, serviceInstance);
      }
      catch (Exception ex)
      {
        string message = $"could not register service {serviceName} with browser";

        if (serviceInstance == null)
          message += "; service instance is null";

        var exception = new Exception(message, ex);
        ExceptionExtensions.HandleException(exception, false, false);
      }
    }

    #region IDisposable Members
    /// <summary>
    /// Set in Dispose and checked by InnerNavigate.
    /// </summary>
    bool disposed = false;
    #endregion




    /// <summary>
    /// Registers at once when the core exists; otherwise queues the service for RegisterServices.
    /// </summary>
    public void RegisterServiceWithBrowser(string serviceName, object serviceInstance)
    {
      if (CoreWebView2Exists)
      {
        registerServiceWithBrowserSafe(serviceName, serviceInstance);
        return;
      }

      ServicesToRegister.Add(serviceName, serviceInstance);
    }

    /// <summary>
    /// Iterates a snapshot copy and then clears the queue. It runs from the ready handler.
    /// </summary>
    private void RegisterServices()
    {
      foreach (var servicekvp in ServicesToRegister.ToList())
      {
        registerServiceWithBrowserSafe(servicekvp.Key, servicekvp.Value);
      }

      ServicesToRegister.Clear();
    }
    #endregion

    /// <summary>
    /// Gives the browser focus when ViewUtilities.IsChildWindow places the given handle under this
    /// control. It does nothing while the control is disposed or disposing.
    /// </summary>
    public void CheckFocus(IntPtr handle)
    {
      if (this.IsDisposed)
        return;

      if (this.Disposing)
        return;

      if (ViewUtilities.IsChildWindow(this.Handle, handle))
        this.SetFocus();
    }

    public void SetFocus()
    {
      if (!webBrowser.Focused)
      {
        webBrowser.Focus();
      }
    }

    public string BrowserVersion { get { return BrowserVersionString; } }
    /// <summary>
    /// Always an empty string; no document object is exposed.
    /// </summary>
    public object Document { get { return string.Empty; } }

    /// <summary>
    /// Ignores officeModel and starts initialization with the environment task given to the
    /// constructor. It does not wait for the result, so callers should wait on BrowserInitialized.
    /// </summary>
    public void Initialize(OfficeModel officeModel)
    {
      InitializeWebView2(webview2Env);
    }

    /// <summary>
    /// Returns the inner WebView2, not this UserControl.
    /// </summary>
    public Control Control { get { return this.webBrowser; } }
    public void Zoom(int zoomFactor)
    {
    }
    #endregion

    /// <summary>
    /// Reloads the page and then throws to report the crash.
    /// </summary>
    private void OnPluginCrashed(object sender, string pluginPath)
    {
      webBrowser.Reload();
      throw new Exception("CefSharp plugin has crashed and was restarted");
    }

    /// <summary>
    /// Acts only when the remote debugger flag is set. F12 opens DevTools, or, before the core
    /// exists, subscribes to open them once initialization completes. The key is marked handled in
    /// both cases.
    /// </summary>
    private void Browser_KeyEventHandler(object sender, KeyEventArgs keyEventArgs)
    {
      if (this.useRemoteDebugger)
      {
        if (keyEventArgs.KeyCode == Keys.F12)
        {
          if (this.webBrowser.CoreWebView2 != null)
          {
            webBrowser.CoreWebView2.OpenDevToolsWindow();
          }
          else
          {
            webBrowser.CoreWebView2InitializationCompleted += Browser_OpenDebuggingTools;
          }
          keyEventArgs.Handled = true;
        }
      }
    }

    private void Browser_OpenDebuggingTools(object sender, EventArgs eventArgs)
    {
      if (this.webBrowser.CoreWebView2 != null)
      {
        webBrowser.CoreWebView2.OpenDevToolsWindow();
      }
    }


    //
    // Cookie Access
    //

    #region Cookie Handling
    /// <summary>
    /// Used to create simple domain associated cookies for implicit authentication purposes
    /// </summary>
    /// <param name="url">in the form of domain.com</param>
    /// <param name="name">if not null, is the name if the internal cookie in the cookie data, else; a custom dictionary containing all possible parameters</param>
    /// <param name="data">When name is not null, this is the value field of the internal cookie</param>
    public void SetCookie(string url, string name, string data)
    {
      Dictionary<string, string> kvp;
      // With no name, url is read as a JSON object of string fields such as Domain, Name, Value,
      // Secure and HttpOnly, instead of as a domain.
      if (string.IsNullOrEmpty(name))
      {
        kvp = JsonConvert.DeserializeObject<Dictionary<string, string>>(url);
      }
      else
      {
        kvp = new Dictionary<string, string>();
        kvp["Domain"] = url;
        kvp["Name"] = name;
        kvp["Value"] = data;
      }
      SetCookie(kvp);
    }

    /// <summary>
    /// Used to create a cookie available via System.Windows.Application
    /// </summary>
    /// <param name="url">in the form of http/https</param>
    /// <param name="name">name field of the cookie</param>
    /// <param name="data">data field of the cookie - aka value</param>
    public void SetApplicationCookie(string url, string name, string data)
    {
      // Only absolute http or https urls are used, and other input is silently ignored. The cookie
      // text is name=data; for example, name "a" and data "b" give "a=b".
      Uri uri;
      if (Uri.TryCreate(url, UriKind.Absolute, out uri))
      {
        if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
        {
          System.Windows.Application.SetCookie(uri, string.Format("{0}={1}", name, data));
        }
      }

    }

    /// <summary>
    /// Hook for browser cookie access
    /// </summary>
    /// <param name="keyValuePairs"></param>
    private void SetCookie(IDictionary<string, string> keyValuePairs)
    {
      // Before initialization, the call is retried as a continuation that runs only if
      // BrowserInitialized succeeds. A rejected initialization therefore drops the cookie.
      if (!CoreWebView2Exists && !BrowserInitialized.IsCompleted)
      {
        BrowserInitialized.ContinueWith(t => SetCookie(keyValuePairs), TaskContinuationOptions.OnlyOnRanToCompletion);
        return;
      }

      this.BrowserSafeInvoke(() =>
      {
        string value = string.Empty;
        string domain = string.Empty;
        string name = string.Empty;

        bool secure = false;
        bool httpOnly = false;
        // The path is always the root. Missing keys keep empty defaults, and a Secure or HttpOnly
        // value that does not parse stays false.
        string path = "/";

        if (keyValuePairs.ContainsKey("Value")) { value = keyValuePairs["Value"]; }
        if (keyValuePairs.ContainsKey("Domain")) { domain = keyValuePairs["Domain"]; }
        if (keyValuePairs.ContainsKey("Name")) { name = keyValuePairs["Name"]; }
        if (keyValuePairs.ContainsKey("Secure")) { bool.TryParse(keyValuePairs["Secure"], out secure); }
        if (keyValuePairs.ContainsKey("HttpOnly")) { bool.TryParse(keyValuePairs["HttpOnly"], out httpOnly); }

        // A cookie needs both a name and a value; otherwise nothing is set.
        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
        {
          return;
        }

        CoreWebView2CookieManager cookieManager = webBrowser.CoreWebView2.CookieManager;
        CoreWebView2Cookie cookie = cookieManager.CreateCookie(name, value, domain, path);
        // SameSite None lets a secure cookie go with cross-site requests.
        cookie.SameSite = secure ? CoreWebView2CookieSameSiteKind.None : CoreWebView2CookieSameSiteKind.Lax;
        cookie.IsSecure = secure;
        cookie.IsHttpOnly = httpOnly;

        cookieManager.AddOrUpdateCookie(cookie);
      });
    }
    #endregion

    /// <summary>
    /// Reads the EnableWebView2ProcessFailedLogging configuration value. A missing manager, a
    /// setting that does not parse, or any exception gives false.
    /// </summary>
    private bool TryGetEnableWebView2ProcessFailedLogging()
    {
      bool enabled = false;
      try
      {
        MetadataManager metadataManager = CommonModule.Instance.Container.Resolve<MetadataManager>();
        if (metadataManager != null)
        {
          string setting = metadataManager.GetObject<string>(MetadataType.Configuration, "EnableWebView2ProcessFailedLogging");
          bool.TryParse(setting, out enabled);
        }
      }
      catch
      {
      }
      return enabled;
    }
  }
}
