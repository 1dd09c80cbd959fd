/*
 * Sends a FunctionsRequest to the Genix data endpoint as a bearer-authenticated JSON POST and
 * returns the parsed response as a task. The endpoint URI and the timeout are read once from
 * metadata settings in the constructor. SecurityProvider is filled in by Unity through the
 * Dependency attribute and must be set before ExecuteFunctionsAsync runs. The body is written
 * synchronously, and only the response is awaited asynchronously.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Practices.Unity;
using WELRINIX.Services.Common.Client.DataContract;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Security;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Threading;
using System.Net;
using WELRINIX.Clients.Office.Common.Net;

using System.IO;
using Newtonsoft.Json;
using System.IO.Compression;
using WELRINIX.Clients.Office.Common.Legacy;



namespace WELRINIX.Clients.Office.Common.Genix
{
  /// <summary>
  /// Sends function requests to the Genix data service.
  /// </summary>
  public class OfficeGenixRequestManager
  {
    #region Private Fields...

    private Uri functionRequestUri;
    /// <summary>
    /// Timeout in milliseconds, applied as HttpWebRequest.Timeout to each request.
    /// </summary>
    private int dataTimeout;

    #endregion

    #region Constructors...

    /// <summary>
    /// Constructs a OfficeGenixRequestManager.
    /// </summary>
    public OfficeGenixRequestManager(MetadataManager metadataManager)
    {
      dataTimeout = metadataManager.GetObject<int>(MetadataType.Setting, "DataSendReceiveTimeoutInterval");

      string dataUriString = metadataManager.GetObject<string>(MetadataType.Setting, "DataUriGenix");
      // The setting goes through NetUtilities.ReplaceUri before parsing, and the Uri constructor
      // throws if the result is not a valid absolute URI, so a bad setting fails construction.
      functionRequestUri = new Uri(NetUtilities.ReplaceUri(metadataManager, dataUriString));

      Logger.Writer.WriteInfoMessage("Genix Data Url: " + functionRequestUri?.ToString());
    }

    #endregion

    #region Public Events...

    /// <summary>
    /// The authentication has been acquired.
    /// </summary>
    public Lazy<Task<bool>> AuthenticationAcquired { get; private set; }
    #endregion

    #region Dependency Injected Properties...

    /// <summary>
    /// The security provider.
    /// </summary>
    [Dependency]
    public SecurityProvider SecurityProvider { get; set; }

    #endregion

    #region Public Methods...

    public Task<FunctionsResponse> ExecuteFunctionsAsync(CancellationToken cancellationToken, FunctionsRequest requests)
    {
      var accessToken = SecurityProvider.AccessToken;

      // A missing or empty token throws before any connection is opened.
      if (string.IsNullOrEmpty(accessToken))
      {
        Logger.Writer.WriteErrorMessage("Genix client: access token not found");
        throw new Exception("Genix client: access token not found");
      }

      var httpRequest = (HttpWebRequest)WebRequest.Create(functionRequestUri);

      var formatter = new FuntionsRequestHttpConfigurer();
      formatter.Request = requests;

      // The timeout and the header are set before the body is written, as the request stream
      // that WritePost opens fixes them.
      httpRequest.Timeout = dataTimeout;
      httpRequest.Headers.Add("Authorization", string.Format(System.Globalization.CultureInfo.InvariantCulture, "Bearer {0}", accessToken));
      // WritePost blocks until the body is sent, and with compression left off the body is plain
      // JSON sent as application/json.
      formatter.WritePost(httpRequest);

      // The task's result is parsed by ProcessResponse: a non-OK status is only logged, while an
      // HTML or unrecognized content type faults the task with an ApplicationException.
      return formatter.GetResponseAsync(httpRequest, cancellationToken);
    }
    #endregion
  }
}
