/*
 * Exposes an IKeyGroupCollection to a browser view. It reports counts, returns key indexes as
 * JSON, streams key ranges asynchronously in chunks, and applies selection changes sent as JSON.
 * The adapter owns the collection, so disposing the adapter disposes the collection.
 */
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Dispose;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Services.Common.Client.Json;

using System.Linq;

using Newtonsoft.Json;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results {
	public abstract class KeyGroupCollectionAdapter : Disposable, IKeyGroupCollectionAdapter {
		private readonly IKeyGroupCollection collection;
		private readonly WELRINIX.Clients.Office.Common.Views.IBrowser browser;
		private readonly OfficeModel officeModel;

		protected IKeyGroupCollection Collection {
			get { return this.collection; }
		}

		protected IBrowser Browser {
			get { return this.browser; }
		}

		protected KeyGroupCollectionAdapter(IKeyGroupCollection collection, OfficeModel officeModel, IBrowser browser) {
			this.officeModel = officeModel;
			this.browser = browser;
			this.collection = collection;
		}

		public int Count {
			get { return this.collection.Count; }
		}

		public int SelectedCount {
			get { return this.collection.SelectedCount; }
		}

		public string KeyIndexes {
			get { return JsonUtilities.ToJson(this.collection.KeyIndexes, true); }
		}

		/// <summary>
		/// The range is read inside the async delegate, not when this method is called. Its keys go
		/// to the browser as a JSON array of key arrays, split into chunks of chunkSize under
		/// callbackId. doneMethod and errorMethod are handed to InvokeAsync.
		/// </summary>
		public void GetKeysAsync(int index, int length, int chunkSize, string callbackId, string doneMethod, string errorMethod) {
			AsyncUtilities.InvokeAsync(this.browser, callbackId, doneMethod, errorMethod, () => {
				var items = this.collection.GetRange(index, length);
				return ViewUtilities.TransferContent(this.browser, chunkSize, callbackId, JsonUtilities.ToJson(items.Select(g => g.Keys).ToArray(), true));
			});
		}

		public void Move(int fromIndex, int toIndex) {
			this.collection.Move(fromIndex, toIndex);
		}

		/// <summary>
		/// keysJson must be a JSON array of strings, such as ["12","ABC"]. The resulting string[]
		/// is passed on as object[] through array covariance.
		/// </summary>
		public void ChangeSelection(string keysJson, bool add) {object[] keys;
			var keyTokens = JsonConvert.DeserializeObject<string[]>(keysJson);
			keys = keyTokens;
			this.collection.ChangeSelection(keys, add);
		}

		public void ChangeAllSelections(bool add) {
			this.collection.ChangeAllSelections(add);
		}

		/// <summary>
		/// The collection is disposed here, and later calls through this adapter then throw
		/// ObjectDisposedException.
		/// </summary>
		public override void DisposeManaged() {
			this.collection.Dispose();
		}
	}
}
