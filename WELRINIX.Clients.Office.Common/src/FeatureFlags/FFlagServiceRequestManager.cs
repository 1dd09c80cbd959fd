/*
 * Sends a project-id array to the feature-flag service over HTTP and returns the parsed JSON
 * reply. The constructor reads the request timeout and the service URI from private metadata and
 * resolves the SecurityProvider. Each call sends that provider's access token as a Bearer header,
 * and FFlagServiceRequestHttpConfigurer builds and writes the uncompressed body.
 */
namespace WELRINIX.Clients.Office.Common.FeatureFlags
{
    using Microsoft.Practices.Unity;
    using Newtonsoft.Json.Linq;
    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using WELRINIX.Clients.Office.Common.Net;
    using WELRINIX.Clients.Office.Common.Security;
    using System;
    using System.Globalization;
    using System.Net;
    using System.Threading.Tasks;
    using System.Threading;

    public class FFlagServiceRequestManager
    {

        public FFlagServiceRequestManager(MetadataManager metadataManager)
        {
            // This is assigned to HttpWebRequest.Timeout, so it is in milliseconds.
            this.dataTimeout = metadataManager.GetObject<int>(MetadataType.Private, "DataSendReceiveTimeoutInterval");
            string serviceUri = metadataManager.GetObject<string>(MetadataType.Private, "FFlagServiceDataUri");
            requestUri = new Uri(NetUtilities.ReplaceUri(metadataManager, serviceUri));
            // The property is set directly from the container, so the provider is present even
            // without property injection.
            this.SecurityProvider = CommonModule.Instance.Container.Resolve<SecurityProvider>();
        }

        [Dependency]
        private SecurityProvider SecurityProvider { get; set; }

        #region Private Fields
        private Uri requestUri;
        private int dataTimeout;

        #endregion

        #region Public Methods

        /// <summary>
        /// Blocks through both writing and reading. A missing or empty access token throws before
        /// any request is created, and HTTP error statuses still reach ProcessResponse through
        /// GetResponse.
        /// </summary>
        public JObject ExecuteFeatureFlags(CancellationToken cancellationToken, string[] projectId)
        {
            var securityProvider = SecurityProvider;

            string accessToken = securityProvider.AccessToken;

            if (string.IsNullOrEmpty(accessToken))
            {
                throw new Exception("MELMEFEN Pro Feature Flag Service: access token not found");
            }

            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(this.requestUri);
            FFlagServiceRequestHttpConfigurer requestSender = new FFlagServiceRequestHttpConfigurer() { Request = projectId, EnableCompression = false };
            // Timeout and the Authorization header are set before the body is written, as the
            // request stream that WritePost opens fixes them.
            httpRequest.Timeout = dataTimeout;
            httpRequest.Headers.Add("Authorization", string.Format(CultureInfo.InvariantCulture, "Bearer {0}", accessToken));
            requestSender.WritePost(httpRequest);


            var response = requestSender.GetResponse(httpRequest);

            return response;

        }

        /// <summary>
        /// Only the response read is asynchronous. The token check and WritePost run on the
        /// caller's thread, so a missing token or a write failure throws directly instead of
        /// faulting the returned task.
        /// </summary>
        public Task<JObject> ExecuteFeatureFlagsAsync(CancellationToken cancellationToken, string[] projectId)
        {

            var securityProvider = SecurityProvider;

            string accessToken = securityProvider.AccessToken;

            if (string.IsNullOrEmpty(accessToken))
            {
                throw new Exception("Feature Flag Service: access token not found");
            }

            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(this.requestUri);
            FFlagServiceRequestHttpConfigurer requestSender = new FFlagServiceRequestHttpConfigurer() { Request = projectId, EnableCompression = false };
            httpRequest.Timeout = dataTimeout;
            httpRequest.Headers.Add("Authorization", string.Format(CultureInfo.InvariantCulture, "Bearer {0}", accessToken));
            requestSender.WritePost(httpRequest);

            return requestSender.GetResponseAsync(httpRequest, cancellationToken); ;
        }

        /// <summary>
        /// Clears the reference after disposing, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.SecurityProvider != null)
            {
                this.SecurityProvider.Dispose();
                this.SecurityProvider = null;
            }
        }
        #endregion
    }
}
