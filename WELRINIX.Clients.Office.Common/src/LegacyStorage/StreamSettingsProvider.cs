using System;
using System.Globalization;
using Microsoft.Practices.Unity.Utility;
using System.Xml.Linq;
using System.Xml.XPath;
using WELRINIX.Clients.Office.Common.Utilities;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
	/// <summary>
	/// Implements the <see cref="ISettingsProvider"/> interface using an XML-based storage mechanism
	/// provided by an <see cref="IStreamProvider"/>.
	/// </summary>
	public class StreamSettingsProvider : ISettingsProvider
	{
		private bool isLoaded;
		private IStreamProvider streamProvider;
		private XDocument settingsDocument;

		/// <summary>
		/// Initializes a new instance of the <see cref="StreamSettingsProvider"/> class.
		/// </summary>
		/// <param name="streamProvider">The <see cref="IStreamProvider"/> that can stream the XML settings.</param>
		public StreamSettingsProvider(IStreamProvider streamProvider)
		{
			Guard.ArgumentNotNull(streamProvider, "streamProvider");
			this.streamProvider = streamProvider;
		}

		/// <summary>
		/// Gets a value indicating whether settings exist.
		/// </summary>
		/// <value>
		/// <see langword="true" /> if <seealso cref="ISettingsProvider"/> settings exist; otherwise, <see langword="false" />.
		/// </value>
		public bool Exists
		{
			get
			{
				this.EnsureLoaded();
                
				return this.settingsDocument != null;
			}
		}

		/// <summary>
		/// Gets the saved query directory path.
		/// </summary>
		/// <value>The path of the saved query directory.</value>
		public string SavedQueryDirectoryPath
		{
			get
			{
				return this.Get<string>("Settings/SavedQueryLocation");
			}
		}

		/// <summary>
		/// Gets the currency.
		/// </summary>
		/// <value>The currency symbol.</value>
		public string Currency
		{
			get
			{
				return this.Get<string>("Settings/Currency");
			}
		}

		/// <summary>
		/// Gets the magnitude.
		/// </summary>
		/// <value>The magnitude.</value>
		public int? GetMagnitude(out bool settingExists)
		{
			this.EnsureLoaded();
            settingExists = false;
            // settingExists is true whenever the element is present, even if empty, in which case
            // the result is null.
            var element = this.settingsDocument?.XPathSelectElement("Settings/Magnitude");
            if (element == null)
            {
                return null;
            }
            settingExists = true;
            return ConvertValue<int?>(element);
		}

		/// <summary>
		/// Gets the conversion method.
		/// </summary>
		/// <value>The conversion method.</value>
		public int? ConversionMethod
		{
			get
			{
				return this.Get<int?>("Settings/ConversionMethod");
			}
		}

		/// <summary>
		/// Gets the null value.
		/// </summary>
		/// <value>The null value.</value>
		public string NullValue
		{
			get
			{
				return this.Get<string>("Settings/DefaultNullValue");
			}
		}

		/// <summary>
		/// Gets the measurement type.
		/// </summary>
		/// <value>The measurement type.</value>
		public int? MeasurementType
		{
			get
			{
				return this.Get<int?>("Settings/UnitOfMeasure");
			}
		}

		/// <summary>
		/// Gets the data language.
		/// </summary>
		/// <value>The data language.</value>
		public string DataLanguage
		{
			get
			{
				return this.Get<string>("Settings/Language");
			}
		}

		/// <summary>
		/// Gets the export options parameter.
		/// </summary>
		/// <value>The export options parameter.</value>
		public bool? ExportOptionsParameter
		{
			get
			{
				return this.Get<bool?>("Settings/IncludeOptionalParameters");
			}
		}

		/// <summary>
		/// Gets the export label function.
		/// </summary>
		/// <value>The export label function.</value>
		public bool? ExportLabelFunction
		{
			get
			{
				return this.Get<bool?>("Settings/IncludeDynamicLabels");
			}
		}

		private void GetProxyServer(out string proxyAddress, out int? proxyPort)
		{
			proxyAddress = null;
			proxyPort = null;

			var proxyServer = this.Get<string>("Settings/ProxyServer");
			if (string.IsNullOrEmpty(proxyServer))
			{
				return;
			}

			Uri schemedProxyAddress;
			if ((proxyServer.StartsWith("http://", true, CultureInfo.InvariantCulture) ||
				proxyServer.StartsWith("https://", true, CultureInfo.InvariantCulture)) &&
				Uri.TryCreate(proxyServer, UriKind.Absolute, out schemedProxyAddress))
			{
				proxyPort = schemedProxyAddress.Port;
				proxyAddress = string.Format("{0}://{1}", schemedProxyAddress.Scheme, schemedProxyAddress.Host);
				return;
			}

			var colonIndex = proxyServer.IndexOf(":", StringComparison.InvariantCulture);
			if (colonIndex == -1)
			{
				proxyAddress = proxyServer;
				return;
			}

			proxyAddress = proxyServer.Substring(0, colonIndex);
			// A leading colon, as in ":8080", gives an empty address and no port.
			if (colonIndex <= 0)
			{
				return;
			}

			var portText = proxyServer.Substring(colonIndex + 1, proxyServer.Length - colonIndex - 1);
			int port;
			if (!string.IsNullOrEmpty(portText) && int.TryParse(portText, out port))
			{
				proxyPort = port;
			}
		}

		public string ProxyAddress
		{
			get
			{
				string proxyAddress;
				int? proxyPort;
				this.GetProxyServer(out proxyAddress, out proxyPort);
				return proxyAddress;
			}
		}

		public int? ProxyPort
		{
			get
			{
				string proxyAddress;
				int? proxyPort;
				this.GetProxyServer(out proxyAddress, out proxyPort);
				return proxyPort;
			}
		}

		public string UserAgentString
		{
			get { return null; }
		}

		public string ApplicationLanguage
		{
			get
			{
				return null;
			}
		}
		/// <summary>
		/// Ensures the <see cref="ISettingsProvider"/> document is loaded.
		/// </summary>
		private void EnsureLoaded()
		{
			if (this.isLoaded)
			{
				return;
			}

			using (var stream = this.streamProvider.OpenStream())
			{
				if (stream != null)
				{
					this.settingsDocument = XDocument.Load(stream);
				}
			}

			this.isLoaded = true;
		}

		private TResult Get<TResult>(string xPath)
		{
			this.EnsureLoaded();

			return this.settingsDocument == null
				? default(TResult)
				: ConvertValue<TResult>(this.settingsDocument.XPathSelectElement(xPath));
		}

		/// <summary>
		/// Conversion uses the invariant culture; for nullable targets an empty element gives null,
		/// while for non-nullable targets invalid text throws FormatException.
		/// </summary>
		private TResult ConvertValue<TResult>(XElement element)
		{
			if (element == null)
			{
				return default(TResult);
			}

			var targetType = typeof(TResult);
			if (ReflectionUtilities.IsNullableType(targetType))
			{
				if (string.IsNullOrEmpty(element.Value))
				{
					return default(TResult);
				}

				var underlyingType = targetType.GetGenericArguments()[0];
				return (TResult)Convert.ChangeType(element.Value, underlyingType, CultureInfo.InvariantCulture);
			}
			else
			{
				return (TResult)Convert.ChangeType(element.Value, targetType, CultureInfo.InvariantCulture);
			}
		}
	}
}
