/*
 * Disposable automator contract: reports whether it is initialized and whether it is automating a
 * given file.
 */
using System;

namespace MITEZA.Automators
{
	public interface IOfficeAutomator : IDisposable
	{
        bool IsAutomatorInitialized();
        bool IsFileAutomated(string fullFileName);
	}
}
