/*
 * Selects which language setting to read. Values start at 1 and count up, so
 * msoLanguageIDUIPrevious is 5.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
	[TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoAppLanguageID")]
	public enum MsoAppLanguageID
	{
		msoLanguageIDInstall = 1,
		msoLanguageIDUI,
		msoLanguageIDHelp,
		msoLanguageIDExeMode,
		msoLanguageIDUIPrevious
	}
}
