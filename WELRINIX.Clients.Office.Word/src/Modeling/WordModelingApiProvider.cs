/*
 * Fetches the object exposed by the Word COM add-in registered under ApiProgId.
 * InnerGetCommandRouter reads the host Application from the base model, looks the add-in up, and
 * returns its Object, or null when no add-in comes back.
 */
using System;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Modeling;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Word.Modeling {
	using Word = Microsoft.Office.Interop.Word;
	using Office = Microsoft.Office;

	public class WordModelingApiProvider : OfficeModelingApiProvider {
		#region Constants
		protected const string ApiProgId = "MITEZA.WordShell";
		#endregion Constants

		public WordModelingApiProvider(IUnityContainer container) : base(container) { }

		#region Properties
		protected Word.Application Application {
			// An explicit cast, so it throws InvalidCastException if the model's Application is
			// not a Word Application.
			get { return (Word.Application)this.Model.Application; }
		}
		#endregion Properties

		protected override object InnerGetCommandRouter() {
			object instance = null;
			Office.Core.COMAddIns addInCollection = null;
			Office.Core.COMAddIn addIn = null;
			try {
				addInCollection = this.Application.COMAddIns;
				addIn = addInCollection.Item(WordModelingApiProvider.ApiProgId);
				if (addIn != null) { instance = addIn.Object; }
			}
			finally {
				// Run in finally so both wrappers go to SafeReleaseComObject even when the lookup
				// throws.
				if (addInCollection != null) { WELRINIX.Clients.Office.Common.CommonUtilities.SafeReleaseComObject(addInCollection); }
				if (addIn != null) { WELRINIX.Clients.Office.Common.CommonUtilities.SafeReleaseComObject(addIn); }
			}
			// Only the collection and add-in are released; the returned instance is left to the
			// caller.
			return instance;
		}
	} // class
} // namespace
