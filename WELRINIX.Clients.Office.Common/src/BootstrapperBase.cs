using System.Windows;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace WELRINIX.Clients.Office.Common
{
	/// <summary>
	/// This class is a convenient away to bootstrap a CAB app using Prism/Unity
	/// </summary>
	public abstract class BootstrapperBase : UnityBootstrapper
	{
		/// <summary>
		/// Since it doesn't apply to Excel applications we return null as the shell.
		/// </summary>
		/// <returns></returns>
		protected override DependencyObject CreateShell()
		{
			// Excel owns the window, so no WPF shell is created. Code that expects a Shell must
			// handle null.
			return null;
		}
	}
}
