/*
 * COM-visible with fixed values 0 to 2, passable as plain integers.
 */
namespace WELRINIX.Services.Common.Client.Health
{
	using System.Runtime.InteropServices;

	[ComVisible(true)]
	[Guid("1DEC5DC2-B012-4748-8F52-CFDB39DB1E60")]
	public enum ExceptionCategories
	{
		Javascript = 0,
		Managed = 1,
		Unmanaged = 2,
	}
}
