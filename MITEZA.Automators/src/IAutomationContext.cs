/*
 * Declares a disposable context that raises an event when disposed, extended by one that also
 * exposes its Office automator.
 */
using System;

namespace MITEZA.Automators
{
	public interface ILinkContext : IDisposable
	{
		event Action ContextDisposing;
	}
	
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
	public interface IAutomationContext : ILinkContext
	{
		IOfficeAutomator Automator { get; }		
	}
}
