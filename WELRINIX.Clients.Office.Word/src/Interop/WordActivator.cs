/*
 * Word activator whose static constructor runs WordBootstrapper once, before the first instance is
 * made; construction otherwise defers to CommonActivator.
 */
using Microsoft.Practices.Prism;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.Diagnostics;

namespace WELRINIX.Clients.Office.Word.Interop {
	public class WordActivator : CommonActivator {
		static WordActivator() { new WordBootstrapper().Run(); }
		public WordActivator() : base() { }
	} // class
} // namespace
