/*
 * Signs a client in to a remote service over HTTP and downloads its settings, using XML envelopes
 * built by PostRequest. Both flows resolve a PostRequest from the Unity container, fill in
 * credentials and a body carrying the product version, and post it to a URI read from metadata
 * when the object is built. The HttpWebResponse then goes to a processing method that parses the
 * XML reply. Sign-in results are kept in the session storage folder as a release id and two expiry
 * flags, and IsAuthenticated, EnsureLogin and DownloadSettings check that stored release id before
 * deciding whether to sign in again. Sign-in has a blocking path and a task-based path; the
 * task-based one starts at most once per Lazy held in AuthenticationAcquired.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Legacy;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Utilities;

namespace WELRINIX.Clients.Office.Common.Legacy
{
    /// <summary>
    /// Derived types pass the container, metadata manager and settings manager to the protected
    /// constructor, and Unity fills the Dependency-marked properties after construction.
    /// </summary>
    public abstract class OfficeLegacyRequestManager
    {
        #region Constants

        private const int ErrorCodeNoCredentials = -1;
        private const int ErrorCodeConnection = 129;
        private const int LoginRequestType = 106;
        private const int SettingsRequestType = 118;

        #endregion

        #region Private Members

        private readonly MetadataManager metadataManager;

        /// <summary>
        /// Used after a successful sign-in to download preferred settings, so every successful
        /// Authenticate call also triggers that download.
        /// </summary>
        private readonly LanbeLioSettingsManager settingsManager;
        /// <summary>
        /// Endpoint for settings requests, read from metadata once in the constructor and never
        /// changed afterwards.
        /// </summary>
        private Uri settingsUri;
        private Uri loginUri;

        /// <summary>
        /// Used to resolve a fresh PostRequest for each request and the provider that holds the
        /// current OfficeModel.
        /// </summary>
        public IUnityContainer Container { get; private set; }

        /// <summary>
        /// Holds the sign-in task, which starts the first time Value is read;
        /// ResetAuthenticationAcquired swaps in a new Lazy so that a later read signs in again.
        /// </summary>
        public Lazy<Task<bool>> AuthenticationAcquired { get; private set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Holds the stored username and password read by UserName, Password and CanAuthenticate.
        /// Unity fills it by property injection under the named registration, so it is still unset
        /// while the constructor runs.
        /// </summary>
        [Dependency("settings\\office")]
        public StorageFolder OfficeSettingsFolder { get; set; }

        /// <summary>
        /// Holds the session results written by ProcessAuthenticationResponse: the release id and
        /// the two formula expiry flags.
        /// </summary>
        [Dependency("security\\session")]
        public StorageFolder SecuritySessionFolder { get; set; }

        [Dependency]
        public SecurityProvider SecurityProvider { get; set; }

        #endregion

        #region Constructors

        protected OfficeLegacyRequestManager(IUnityContainer container, MetadataManager metadataManager, LanbeLioSettingsManager settingsManager)
        {
            Container = container;

            this.metadataManager = metadataManager;
            this.settingsManager = settingsManager;

            // new Uri throws on a null or malformed metadata value, so construction fails if
            // either URL is missing.
            loginUri = new Uri(metadataManager.GetObject<string>(MetadataType.Url, "LanbeLioLoginUri"));
            settingsUri = new Uri(metadataManager.GetObject<string>(MetadataType.Url, "LanbeLioSettingUri"));

            // Only creates the Lazy; its factory runs later, after property injection has set the
            // folders and the security provider that the factory reaches.
            ResetAuthenticationAcquired();
        }

        #endregion

        #region Authn

        public void ResetAuthenticationAcquired()
        {
            // The true argument makes the Lazy thread-safe, so concurrent first reads share one
            // task. That task stays cached until this method runs again, including when it
            // produced false or faulted.
            AuthenticationAcquired = new Lazy<Task<bool>>(() =>
            {
                // The model is resolved when Value is first read, not when the Lazy is created,
                // and its cancellation token can cancel the sign-in.
                var model = OfficeModel;
                var cancellationToken = model.CancellationToken;

                return AuthenticateAsync(cancellationToken);
            }, true);
        }

       
        /// <summary>
        /// True when an access token exists, or when both a stored username and a stored password
        /// are non-empty; a username alone is not enough.
        /// </summary>
        public bool CanAuthenticate
        {
            get
            {               
                return !string.IsNullOrEmpty(SecurityProvider.MelmefenAccessToken)
                    || (!string.IsNullOrEmpty(OfficeSettingsFolder.GetStoreItemValue<string>("melmefenUsername", null))
                        && !string.IsNullOrEmpty(OfficeSettingsFolder.GetStoreItemValue<string>("melmefenPassword", null)));
            }
        }

        public bool IsAuthenticated
        {
            get
            {
                // The session counts as signed in for any non-empty release id other than the
                // "-1" that a failed sign-in stores.
                var releaseId = SecuritySessionFolder.GetStoreItemValue<string>("melmefenExcelReleaseId", null);
                return !string.IsNullOrEmpty(releaseId) && releaseId != "-1";
            }
        }

        /// <summary>
        /// Returns the stored username from the office settings folder, or null when none is
        /// stored.
        /// </summary>
        protected string UserName
        {
            get
            {
                return OfficeSettingsFolder.GetStoreItemValue<string>("melmefenUsername", null);

            }
        }

        protected string Password
        {
            get
            {
                return OfficeSettingsFolder.GetStoreItemValue<string>("melmefenPassword", null);
            }
        }

        /// <summary>
        /// Resolves the reference-counting provider on every read and returns the model it
        /// currently holds through Peek.
        /// </summary>
        protected OfficeModel OfficeModel { get { return Container.Resolve<ReferenceCountingProvider<OfficeModel>>().Peek(); } }

     
        /// <summary>
        /// The body carries the product version as Major, Minor, Build and Revision, and the
        /// Revision element is filled from MinorRevision.
        /// </summary>
        private PostRequest GetAuthRequest(string username, string password)
        {
            var request = Container.Resolve<PostRequest>();
            var version = LanbeLioSettingsManager.ProductVersion;
            request.Username = username;
            request.Password = password;
            request.BodyElement = new XElement("Param",
                                                new XAttribute("id", "1"),
                                                new XElement("Request",
                                                             new XElement("Major", version.Major),
                                                             new XElement("Minor", version.Minor),
                                                             new XElement("Build", version.Build),
                                                             new XElement("Revision", version.MinorRevision)));

           
            return request;
        }

       
        /// <summary>
        /// Used by the AuthenticationAcquired factory. Missing arguments fall back to the stored
        /// credentials. If a credential is still empty and no access token exists, it returns a
        /// task already completed with false and makes no network call. Otherwise it writes the
        /// post, then reads the response and parses it with the same ProcessAuthenticationResponse
        /// that Authenticate uses.
        /// </summary>
        private Task<bool> AuthenticateAsync(CancellationToken cancellationToken, string username = null, string password = null)
        {
            if (string.IsNullOrEmpty(username)) { username = UserName; }

            if (string.IsNullOrEmpty(password)) { password = Password; }

            PostRequest request;

            // When an access token is present, execution falls through and the request is posted
            // even if the credentials are empty.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                if (string.IsNullOrEmpty(SecurityProvider.MelmefenAccessToken))
                {
                    var tcs = new TaskCompletionSource<bool>(TaskCreationOptions.None);

                    tcs.SetResult(false);

                    return tcs.Task;
                }
            }

            request = GetAuthRequest(username, password);

            var httpRequest = (HttpWebRequest)WebRequest.Create(loginUri);

            var writeTask = request.WritePostAsync(cancellationToken, httpRequest);

            // The outer continuation returns a Task<bool>, so ContinueWith yields
            // Task<Task<bool>>. Unwrap flattens it so the caller gets one task that completes once
            // the response has been processed.
            return writeTask.ContinueWith( task =>
            {
                // The request's own Timeout is reused as the limit for obtaining the response.
                var responseTask =  httpRequest.GetResponseAsync(cancellationToken, httpRequest.Timeout);

                // Reading t2.Result rethrows a failed response fetch, so the returned task faults
                // instead of yielding false.
                return responseTask.ContinueWith(t2 => ProcessAuthenticationResponse((HttpWebResponse)t2.Result), 
                    cancellationToken,
                    TaskContinuationOptions.AttachedToParent,
                    TaskScheduler.Default);

            }, cancellationToken, TaskContinuationOptions.None, TaskScheduler.Default).Unwrap();
        }

        /// <summary>
        /// Authenticate with server
        /// </summary>
        /// <param name="username">Username, if no username specified, will attempt to authenticate using the stored settings or access token.</param>
        /// <param name="password">Password</param>
        /// <returns>True if successful; else false.</returns>
        public bool Authenticate(string username = null, string password = null)
        {
            // Uses the same credential fallback and token check as AuthenticateAsync, but blocks
            // the calling thread.
            if (string.IsNullOrEmpty(username)) { username = UserName; }

            if (string.IsNullOrEmpty(password)) { password = Password; }

            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                if (string.IsNullOrEmpty(SecurityProvider.MelmefenAccessToken))
                {
                    return false;
                }
            }

            var request = GetAuthRequest(username, password);
            var httpRequest = (HttpWebRequest)WebRequest.Create(loginUri);
            // The envelope is written synchronously and the request stream closed before the
            // response is requested.
            request.WritePost(httpRequest);

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)httpRequest.GetResponse();
            }
            catch (WebException ex)
            {
                // An HTTP error status arrives as a WebException that carries a response. Keeping
                // that response lets ProcessAuthenticationResponse log the status and return
                // false. The exception is logged and rethrown only when there is no response at
                // all, such as after a connection failure.
                response = ex.Response as HttpWebResponse;

                if (response == null)
                {
                    Logger.Writer.WriteErrorMessage("LegacyRequestManager::Authenticate Response is null for url {0}", loginUri.ToString());
                    throw;
                }
            }

            return ProcessAuthenticationResponse(response);
        }

        /// <summary>
        /// A non-OK status, an Error element in the reply, or a reply without Envelope/Response
        /// yields false. On success it stores the release id and flags, downloads preferred
        /// settings and returns true. The finally block closes the response on every path,
        /// including exceptions.
        /// </summary>
        private bool ProcessAuthenticationResponse(HttpWebResponse response)
        {
            Logger.Writer.WriteInfoMessage("LegacyRequestManager::Authenticate [StatusCode: {0}]", response.StatusCode);

            try
            {
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                            var responseText = reader.ReadToEnd();
                        if (string.IsNullOrEmpty(responseText))
                        {
                            Logger.Writer.WriteErrorMessage("ProcessAuthenticationResponse :: Server response is empty");
                        }
                        var document = XDocument.Parse(responseText);
                        int errorCode;
                        var errorMessage = PostRequest.GetErrorMessage(document, out errorCode);
                        // An Error element with empty text counts as no error, because only a
                        // non-empty message reaches this branch.
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            Logger.Writer.WriteErrorMessage("ProcessAuthenticationResponse :: Server response is error: {0} ", errorMessage);                            
                            // A server error stores "-1", which IsAuthenticated treats as not
                            // signed in.
                            SecuritySessionFolder.SetStoreItemValue("melmefenExcelReleaseId", "-1");
                            return false;
                        }

                        var element = PostRequest.GetResponseElement(document);
                        if (element != null)
                        {
                            // A reply without ExcelReleaseId stores "-1", so IsAuthenticated
                            // reports false even though this method goes on to return true.
                            var releaseIdElement = element.Element("ExcelReleaseId");
                            if (releaseIdElement != null)
                            {
                                SecuritySessionFolder.SetStoreItemValue("melmefenExcelReleaseId", releaseIdElement.Value);
                            }
                            else
                            {
                                SecuritySessionFolder.SetStoreItemValue("melmefenExcelReleaseId", "-1");
                            }

                            var getFormulasElement = element.Element("GetFormulas");
                            if (getFormulasElement != null)
                            {
                                // Only the exact text "1" stores true; any other text stores
                                // false, and an absent element leaves the previously stored value
                                // unchanged.
                                SecuritySessionFolder.SetStoreItemValue("melmefenFormulasExpired", getFormulasElement.Value == "1");
                            }

                            var getPropFormulasElement = element.Element("GetPropFormulas");
                            if (getPropFormulasElement != null)
                            {
                                SecuritySessionFolder.SetStoreItemValue("melmefenPropFormulasExpired", getPropFormulasElement.Value == "1");
                            }

                            // Runs only after the new release id is stored; an exception from it
                            // propagates out of the sign-in after the response is closed.
                            settingsManager.DownloadPreferredSettings();
                            return true;
                        }
                        Logger.Writer.WriteErrorMessage("ProcessAuthenticationResponse :: Server response is ok but empty");
                        return false;
                    }
                    // This branch handles a non-OK status whose response came through the
                    // WebException path; it only logs and returns false.
                    Logger.Writer.WriteErrorMessage("ProcessAuthenticationResponse :: Server response is error: {0}", response.StatusCode);
                    Logger.Writer.WriteErrorMessage("ProcessAuthenticationResponse :: Server full response is: {0}", response.ToString());
                    return false;
                }
            }
            finally
            {
                response.Close();
            }
        }

        #endregion

        #region Settings

       
        /// <summary>
        /// Works in one of two modes. With both username and password given, it always signs in
        /// with them first. Otherwise it signs in with the stored credentials or token only when
        /// the session is not already authenticated. A failed sign-in throws. The settings request
        /// is then posted, and its reply is parsed by ProcessSettingsResponse.
        /// </summary>
        public LanbeLioSettingsResponse DownloadSettings(string username = null, string password = null)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                if (!IsAuthenticated)
                {
                    // CanAuthenticate is checked first, so Authenticate is not called when there
                    // is neither a token nor stored credentials.
                    if (CanAuthenticate == false || Authenticate() == false)
                    {
                        Logger.Writer.WriteErrorMessage("Download LanbeLio settings aborted: unable to authenticate / no username or password");

                        throw new Exception("Unable to authenticate with LanbeLio.");
                    }
                }
              
            }
            else if (Authenticate(username, password) == false)
            {
                Logger.Writer.WriteErrorMessage("Download LanbeLio settings failed: unable to authenticate");

                throw new Exception("Unable to authenticate with LanbeLio.");
            }

            // if there was no password we have to still pass in the username and password because we could be using the passed in username/password instead of the (empty) session
            var request = GetSettingsRequest(username, password);
            // Settings go to the separate settings URI but use the same envelope format as
            // sign-in.
            var httpRequest = (HttpWebRequest)WebRequest.Create(settingsUri);
            request.WritePost(httpRequest);

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)httpRequest.GetResponse();
            }
            catch (WebException ex)
            {
                // As in Authenticate, an error status keeps its response, and
                // ProcessSettingsResponse then logs it and throws ApplicationException.
                response = ex.Response as HttpWebResponse;

                if (response == null)
                {
                    Logger.Writer.WriteErrorMessage("Download LanbeLio settings failed for URL {0}: {1}", settingsUri, ex.Message);
                    throw;
                }
            }

            var result = ProcessSettingsResponse(response);
            return result;
        }

        /// <summary>
        /// Unlike GetAuthRequest, this sets RequestType to SettingsRequestType. Null arguments fall
        /// back to the stored credentials through ??, while empty strings pass through unchanged.
        /// </summary>
        private PostRequest GetSettingsRequest(string username = null, string password = null)
        {
            var request = Container.Resolve<PostRequest>();
            var version = LanbeLioSettingsManager.ProductVersion;

            request.Username = username ?? UserName;
            request.Password = password ?? Password;
            request.RequestType = SettingsRequestType;

            request.BodyElement = new XElement("Param",
                                               new XAttribute("id", "1"),
                                               new XElement("Request",
                                                            new XElement("Major", version.Major),
                                                            new XElement("Minor", version.Minor),
                                                            new XElement("Build", version.Build),
                                                            new XElement("Revision", version.MinorRevision)));
            return request;
        }

        /// <summary>
        /// Returns parsed settings only for an OK reply with no Error element. Every other path
        /// logs and throws ApplicationException, and the finally block then closes the response.
        /// </summary>
        private LanbeLioSettingsResponse ProcessSettingsResponse(HttpWebResponse response)
        {
            Logger.Writer.WriteInfoMessage("LegacyRequestManager::DownloadSettings [StatusCode: {0}]", response.StatusCode);

            try
            {
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var responseText = reader.ReadToEnd();
                        var document = XDocument.Parse(responseText);

                        int errorCode;
                        var errorMessage = PostRequest.GetErrorMessage(document, out errorCode);
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            Logger.Writer.WriteErrorMessage("LegacyRequestManager::DownloadSettings error occurred: {0}", errorMessage);

                            throw new ApplicationException("Error retrieving LanbeLio settings.");
                        }

                        var result = new LanbeLioSettingsResponse();

                        // The settings are parsed from the re-serialized document text, not from
                        // the raw response text.
                        result.ParsetheInput(document.ToString());

                        if (result != null)
                        {
                            return result;
                        }
                        else
                            Logger.Writer.WriteErrorMessage("LegacyRequestManager::DownloadSettings error occurred / no results");

                        throw new ApplicationException("Error retrieving LanbeLio settings.");
                    }
                    else
                        Logger.Writer.WriteErrorMessage("LegacyRequestManager::DownloadSettings error occurred: status {0}", response.StatusCode);

                    throw new ApplicationException("Error retrieving LanbeLio settings.");
                }

            }
            finally
            {
                // clean up the connection
                response.Close();
            }
        }

        #endregion      

        #region Methods

        /// <summary>
        /// Returns true right away when a release id is stored, other than "-1" from a failed sign-in.
        /// </summary>
        public bool EnsureLogin()
        {
            // If not authenticated, attempt to authenticate with session credentials
            if (!IsAuthenticated)
            {
                // CanAuthenticate is checked first, so no sign-in request is sent when there is
                // neither a token nor stored credentials.
                if (CanAuthenticate == false || Authenticate() == false)
                {
                    Logger.Writer.WriteErrorMessage("Unable to authenticate with LanbeLio.");
                    return false;
                }
            }
            return true;
        }

        #endregion  
    }
}
