// Stand-in for CefSharp (the Chromium renderer): a plain renderer stand-in. It carries the request and
// resource handler bases and the browser/frame/request contracts the callers name; nothing is rendered,
// no Chromium process is started, and a handler only runs when a caller invokes it.
using System;
using System.Collections.Specialized;

namespace CefSharp
{
    public enum CefReturnValue
    {
        Cancel = 0,
        Continue = 1,
        ContinueAsync = 2
    }

    public enum CefTerminationStatus
    {
        AbnormalTermination = 0,
        ProcessWasKilled = 1,
        ProcessCrashed = 2,
        OutOfMemory = 3
    }

    public static class Cef
    {
        /// <summary>No Chromium is loaded by the stand-in, so both versions are empty.</summary>
        public static string ChromiumVersion => string.Empty;

        public static string CefSharpVersion => typeof(Cef).Assembly.GetName().Version.ToString();
    }

    public interface IWebBrowser : IDisposable
    {
    }

    public interface IBrowser : IDisposable
    {
    }

    public interface IFrame : IDisposable
    {
    }

    public interface IRequest : IDisposable
    {
        string Url { get; set; }

        NameValueCollection Headers { get; set; }
    }

    public interface IRequestCallback : IDisposable
    {
        void Continue(bool allow);

        void Cancel();
    }

    public interface IResourceRequestHandler : IDisposable
    {
        CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback);
    }

    public interface IRequestHandler
    {
        IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling);

        void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status);

        void OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath);
    }
}

namespace CefSharp.Handler
{
    /// <summary>Base resource handler: lets every load continue unless overridden.</summary>
    public class ResourceRequestHandler : IResourceRequestHandler
    {
        CefReturnValue IResourceRequestHandler.OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
        {
            return OnBeforeResourceLoad(chromiumWebBrowser, browser, frame, request, callback);
        }

        protected virtual CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
        {
            return CefReturnValue.Continue;
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>Base request handler: no resource handler and no reaction to crashes unless overridden.</summary>
    public class RequestHandler : IRequestHandler
    {
        IResourceRequestHandler IRequestHandler.GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            return GetResourceRequestHandler(chromiumWebBrowser, browser, frame, request, isNavigation, isDownload, requestInitiator, ref disableDefaultHandling);
        }

        void IRequestHandler.OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
        {
            OnRenderProcessTerminated(chromiumWebBrowser, browser, status);
        }

        void IRequestHandler.OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath)
        {
            OnPluginCrashed(chromiumWebBrowser, browser, pluginPath);
        }

        protected virtual IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            return null;
        }

        protected virtual void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
        {
        }

        protected virtual void OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath)
        {
        }
    }
}
