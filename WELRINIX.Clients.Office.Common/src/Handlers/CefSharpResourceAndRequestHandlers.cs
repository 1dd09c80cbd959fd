using CefSharp;
using CefSharp.Handler;
using Microsoft.Practices.EnterpriseLibrary.Logging;

using System.Collections.Specialized;


namespace WELRINIX.Clients.Office.Common.Handlers
{
    public class CustomResourceRequestHandler : ResourceRequestHandler
    {
        private const string clientVersionHeader = "MITEZA-Client-Version";
        private const string chromeVersionHeader = "MITEZA-Chrome-Version";
        private const string cefVersionHeader = "MITEZA-Cef-Version";

        private string clientVersion;

        public CustomResourceRequestHandler(string clientVersion)
        {
            this.clientVersion = clientVersion;
        }

        /// <summary>
        /// Stamps the client, Chromium and CefSharp versions on every request this handler sees,
        /// then lets the load continue.
        /// </summary>
        protected override CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
        {
            NameValueCollection headerCollection = request?.Headers;
            // Indexer assignment replaces any existing value, so a header already present is
            // overwritten rather than duplicated.
            headerCollection[clientVersionHeader] = clientVersion;
            headerCollection[chromeVersionHeader] = Cef.ChromiumVersion;
            headerCollection[cefVersionHeader] = Cef.CefSharpVersion;
            // The modified collection is assigned back to the request so the new headers take
            // effect.
            request.Headers = headerCollection;

            return CefReturnValue.Continue;
        }
    }

    /// <summary>
    /// Gives every request a version-stamping resource handler and logs renderer and plugin crashes
    /// before raising matching events.
    /// </summary>
    public class CachingChromiumRequestHandler : RequestHandler
    {

        private string clientVersion;

        public CachingChromiumRequestHandler(string clientVersion)
        {
            this.clientVersion = clientVersion;
        }

        /// <summary>
        /// Handles when a resource is about to be requested
        /// </summary>
        /// <param name="chromiumWebBrowser"> Web Browser host</param>
        /// <param name="browser">browser instance</param>
        /// <param name="frame">Frame this request was made by, it might be null.</param>
        /// <param name="request">request object, cannot be modified in this callback</param>
        /// <param name="isNavigation">True if the resource request is a navigation.</param>
        /// <param name="isDownload">
        /// True if the resource is the target of a navigation or a download was triggered
        /// </param> 
        /// <param name="requestInitiator"> Initiator of the request</param>
        /// <param name="disableDefaultHandling"> disableDefaultHandling not documented</param>
        /// <returns>
        /// A new <see cref="IResourceRequestHandler"/> instance that adds version headers to the request.
        /// </returns>
        protected override IResourceRequestHandler GetResourceRequestHandler(
            IWebBrowser chromiumWebBrowser,
            IBrowser browser,
            IFrame frame,
            IRequest request,
            bool isNavigation,
            bool isDownload,
            string requestInitiator,
            ref bool disableDefaultHandling)
        {

            // A new handler is returned for every request, including downloads and
            // non-navigations, so all of them carry the headers.
            return new CustomResourceRequestHandler(clientVersion);
        }

        protected override void OnRenderProcessTerminated(
            IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
        {
            switch (status)
            {
                case CefTerminationStatus.AbnormalTermination:
                    // Render process terminated abnormally.
                    Logger.Writer.WriteErrorMessage("Browser terminated abnormally.");
                    break;
                case CefTerminationStatus.ProcessWasKilled:
                    // Render process was forcefully terminated - i.e.: Task Manager kill.
                    Logger.Writer.WriteErrorMessage("Browser was killed.");
                    break;
                case CefTerminationStatus.ProcessCrashed:
                    // Render process crashed due to internal error - i.e.: Javascript error.
                    Logger.Writer.WriteErrorMessage("Browser crashed while.");
                    break;
                // Any other termination status is still logged, with its value, as an error.
                default:
                    Logger.Writer.WriteErrorMessage(string.Format("Browser terminated with unhandled status '{0}' while at address.", status));
                    break;
            }

            // Raised after logging, so subscribers run once the error entry is written.
            RenderProcessTerminated?.Invoke(chromiumWebBrowser, status);
        }

        protected override void OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath)
        {
            Logger.Writer.WriteErrorMessage("Plugin crashed at path " + pluginPath);

            // Raised after logging; the path is passed through unchanged.
            PluginCrashed?.Invoke(chromiumWebBrowser, pluginPath);

        }

        public event System.EventHandler<CefTerminationStatus> RenderProcessTerminated;

        public event System.EventHandler<string> PluginCrashed;
    }

}
