using System;
using System.Collections.Generic;
using System.Linq;

using WELRINIX.Services.Common.Client;

namespace WELRINIX.Clients.Office.Common
{
	/// <summary>
	/// Settings are held as untyped dictionary entries, so consumers must cast each value to the
	/// type stored here, for example int for timeouts and bool for flags.
	/// </summary>
	public abstract class SettingsBase : Dictionary<string, object>
	{
		public static readonly string LOCAL_HOST_URI = "http://localhost";
		public static readonly string DEV_HOST_URI = "https://www.dev-host.example";
		public static readonly string STAGING_HOST_URI = "https://www.staging-host.example";
		public static readonly string PROD_HOST_URI = "https://www.prod-host.example";
		public static readonly string QA_HOST_URI = "https://www.qa-host.example";

		public static readonly string CHINA_DEV_HOST_URI = "https://cn-dev-host.example";
		/// <summary>
		/// These two China hosts are not readonly, unlike the others, so they can be reassigned at
		/// run time. UpdateServiceHostForChinaRegion returns their current values.
		/// </summary>
		public static string CHINA_STAGING_HOST_URI = "https://cn-staging-host.example";
		public static string CHINA_PROD_HOST_URI= "https://cn-prod-host.example";
		public static readonly string CHINA_QA_HOST_URI = "https://cn-qa-host.example";

		/// <summary>
		/// Base Settings Constructor
		/// </summary>
		protected SettingsBase()
			: base()
		{
			// General Settings
			this["DataSendReceiveTimeoutInterval"] = 600000; // 10 mins
			this["MaxLogFileSize"] = 1024; // In KB
			this["MaxLogFileCount"] = 5;
			this["LogLevel"] = nameof(System.Diagnostics.TraceEventType.Information);
			this["UICultureOverride"] = string.Empty;

			// Dependency RTree Settings
			this["DependencyRTreeFilePageSize"] = 4096;
			// Int32.MaxValue effectively means the file threshold is never reached.
			this["DependencyRTreeFileThreshold"] = Int32.MaxValue;
			this["DependencyRTreeFillFactor"] = 0.1;
			this["DependencyRTreeIndexCapacity"] = 100;
			this["DependencyRTreeLeafCapacity"] = 100;
			this["DependencyRTreeRandomEvictionsBufferSize"] = 1000;
			this["DependencyRTreeRandomEvictionsBufferWriteThrough"] = false;
			this["DependencyRTreeVariant"] = "Linear";

			// Remote Host Settings
			this["RemoteHostCloseDelay"] = 3000; // Length (in ms) to wait after last remote window is closed before closing the remote host
			this["RemoteHostCallbackFrequency"] = 60000; // Frequency (in ms) to send requests from remote host to master to keep both alive

			// Check Minimum IE Version
			this["MinimumRequiredIEVersion"] = "9.0.0.0";

			// WCF Settings
			this["WcfMaxReceivedMessageSizeBuffered"] = 128 * 1024 * 1024; //128 MB
			// 1024 * 1024 * 1024 = 1073741824, which still fits in an int. Doubling this constant
			// would overflow Int32.
			this["WcfMaxReceivedMessageSizeStreamed"] = 1024 * 1024 * 1024; //1024 MB
			this["WcfMaxBufferPoolSize"] = 512 * 1024 * 1024; //512 MB

			// Threadpool overrides
			this["MaxThreadPoolWorkerThreads"] = 0;
			// Zero is kept as the value meaning no override of the thread pool limits.
			this["MaxThreadPoolCompletionPortThreads"] = 0;

			// Background Processor
			this["StartBackgroundProcessor"] = true;

			// Submit Error Reports
			this["SubmitErrorReports"] = true;

			// Maximum Dialog Force Close Attempts
			this["MaximumDialogForceCloseAttempts"] = 3;

			// Remote Windows are enabled by default
			this["EnableRemoteWindows"] = true;

			this["BrowserZoomFactor"] = 100;

			// Browser host maximum hibernation settings. This is the maximum time that we will let a browser host
			// wait before cleaning up without any windows open.
			this["BrowserHostMaxHibernation"] = 600000; // Defaults to 10 minutes.
			this["CompactMemoryOnInvokeAction"] = true;
			this["ThrottleInvalidateRibbonMilliseconds"] = 500;
            this["PubSubSharedClipboardThrottleMilliseconds"] = 500;

			// Switch to an alternate configuration (Local, Development, Staging, Production)
			this["ConfigurationName"] = nameof(ConfigurationName.Production);

			// Critical Prompt (500 error dialog) can only appear this many minutes apart. Any less will cause a
			// blank dialog to appear to the user until they either click okay, or cancel the help with a new request.
			this["CriticalPromptFrequencyMinutes"] = 5;
			this["BrowserHostMaxLoadInterval"] = 180000; // Defaults to 3 minutes.

			// GartaDex Related setting - To be defaulted off until its being used.
			this["enableRemoteDebugging"] = false;

			// GartaDex Related setting
			this["enableAllowBackgroundFix"] = true;
			this["AdditionalBrowserArguments"] = "--disable-features=msSmartScreenProtection";

			// Used to disable logging.
			this["EnableWebView2ProcessFailedLogging"] = false;

			// Every service URI below is built from this host, so it must be resolved before they
			// are set. An empty host fails construction outright.
			string serviceHost = GetServiceHost();
			if (string.IsNullOrWhiteSpace(serviceHost))
			{
				throw new NotImplementedException("No value specified for serviceHost in SettingsBase");
			}

			this["LaunchDarklyEnabled"] = true;
			this["MelmefenProFFlagServiceEnabled"] = true;
			this["LaunchDarklyMobileId"] = GetFeatureFlagMobileId();
			this["SettingsMELMEFENProFeatureFlagProjectId"] = "YOUR_FEATURE_FLAG_PROJECT_ID";

			this["MELMEFENProFeatureFlagBypassCacheItems"] = "fflag_mios_genix_delegated_functions";

			this["GenixDelegatedFunctions"] = string.Empty;
			// The paths are appended directly, so serviceHost must not end with a slash.
			// environmentUri adds the single trailing slash.
			this["DataUriGenix"] = serviceHost + "/apisv3/ht/office-micro-data-service/v1/ProductQuery";
            this["UseInvoke3ForRefresh"] = true;
            this["UseChildProcessTracker"] = true;
            this["UseMultiThreadingConfigForRefresh"] = new MultiThreadingConfigForRefresh();
			this["FFlagServiceDataUri"] = serviceHost + "/apisv3/fflag-service/v1/Flags/GetClientFlags";
			this["DataUri"] = serviceHost + "/welrinix.services.data.service/v1/productQuery.svc/$net";
			this["DataUri2"] = serviceHost + "/welrinix.services.data.service/v2/productQuery.svc/$net";
			this["ErrorsUri"] = serviceHost + "/welrinix.services.application.common.service/v1/health.svc/errors";
			this["StorageUri"] = serviceHost + "/WELRINIX.Services.Storage.Service/v1/";
			this["LoggingServiceUri"] = serviceHost + "/apisv3/logging-service/v1/LogUsage/LogUsage";

			this["environmentUri"] = serviceHost + "/";

			this["EnableOfficeCustomRightClickMenu"] = true;

			string idmHost = null;
			idmHost = "login-host.example";

			if (string.IsNullOrWhiteSpace(idmHost))
			{
				throw new NotImplementedException("No value specified for idmHost in SettingsBase");
			}

			this["LanbeLioLoginUri"] = "https://" + idmHost + "/Excel/206/10.0.0.0.axd";
			this["LanbeLioDataUri"] = "https://" + idmHost + "/Excel/203/10.0.0.0.axd";
			this["LanbeLioSettingUri"] = "https://" + idmHost + "/Excel/218/10.0.0.0.axd";
			this["LanbeLioSettingsServiceUri"] = "https://" + idmHost + "/Excel/10.0.0.0/SettingsWebServiceForMI.asmx";
			this["LanbeLioCIQSCREENServiceUri"] = "https://" + idmHost + "/MELMEFENDotNet/Screening/10.0.0.0/ScreeningForMIExcel.asmx";
			this["LanbeLioClickThroughServiceUri"] = "https://" + idmHost + "/MELMEFENDotNet/Excel/258/10.0.0.0.axd";
			this["LanbeLioHostName"] = idmHost;
		}

		private string GetServiceHost()
		{
			string host = null;

            host = PROD_HOST_URI;
           
			// The China mapping is skipped for localhost. Otherwise a China time zone swaps the
			// prod host for its China counterpart.
			if (host!= LOCAL_HOST_URI && ChinaRegionRequestHandler.IsChinaRegion())
			{
				host = ChinaRegionRequestHandler.UpdateServiceHostForChinaRegion(host);
			}
			return host;
		}

		private string GetFeatureFlagMobileId()
		{
			string result = "YOUR_LAUNCHDARKLY_MOBILE_KEY";
			return result;
		}
	}
}
