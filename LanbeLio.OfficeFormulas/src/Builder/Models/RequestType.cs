namespace LanbeLio.OfficeFormulas.Builder.Models
{
	/// <summary>
	/// Defines the valid request types used to create a formula
	/// Please DO NOT change the order of the enum values in this list
	/// </summary>
	public enum RequestType
	{
		/// <summary>
		/// A Tab List
		/// </summary>
		TabList = 0,

		/// <summary>
		/// A Metric Provider
		/// </summary>
		MetricProvider = 1,

		/// <summary>
		/// A Metric Tree Provider
		/// </summary>
		MetricTreeProvider = 2,


		/// <summary>
		/// The numeric values are part of request handling, so they must not be reordered or
		/// renumbered.
		/// </summary>
		ControlDisplayContextProvider = 3,


		/// <summary>
		/// A Display Context Provider
		/// </summary>
		DisplayContextProvider = 4,

		/// <summary>
		/// A Function Signature Provider
		/// </summary>
		FunctionSignatureProvider = 5
	}
}
