/*
 * A saved query stored as an XML file. The file is opened read-only each time a parameter array or
 * JSON form is requested and is packed through PersistedQueryUtilities. Edits to the file between
 * calls are picked up, and a missing or locked file throws at that point.
 */
using System.IO;

using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries {
	using WELRINIX.Clients.Office.Common.Proxies;
	using WELRINIX.Services.Common.Client.Json;

	public class XmlFilePersistedQuery : IPersistedQuery {

		private readonly string filePath;

		public XmlFilePersistedQuery(string name, string filePath) {
			this.filePath = filePath;
			this.Name = name;
		}

		public string Name {
			get;
			private set;
		}

		public PersistedQueryFormat Format {
			get {
				return PersistedQueryFormat.Xml;
			}
		}

		public object[] ToFunctionParameter() {
				using (var stream = File.Open(this.filePath, FileMode.Open, FileAccess.Read)) {
					return PersistedQueryUtilities.GetFunctionParameter(this.Format, stream, this.Name);
				}
		}

		public string ToJson() {
			using (var stream = File.Open(this.filePath, FileMode.Open, FileAccess.Read)) {
				return JsonUtilities.ToJson(PersistedQueryUtilities.GetQueryData(this.Format, stream), true);
			}
		}

		/// <summary>
		/// XML queries report no payload keys.
		/// </summary>
		public string[] GetPayloadKeys() {
			return new string[] { };
		}
	}
}
