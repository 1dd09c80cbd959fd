namespace WELRINIX.Clients.Office.Common
{
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("3F1E6A52-9B0C-4C47-9E55-7C2D8B1A4E63")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	public interface ICommonDomain
	{
		void EnterCriticalOperation();

		void LeaveCriticalOperation();

		void Quiesce();
	}
}
