using System.Collections.Generic;

namespace FENDALIO.Interfaces
{
	/// <summary>
	/// A named sequence of format steps bound to one quick key.
	/// </summary>
	public interface IFormatCycle
	{
		string Name { get; set; }
		string Id { get; set; }
		/// <summary>
		/// The builtin command id for Excel.  Will be -1 if there is no commandId
		/// </summary>
		int ExcelCommandId { get; set; }
		/// <summary>
		/// Toggles the cycle on or off without touching its steps.
		/// </summary>
		bool Enabled { get; set; }


		/// <summary>
		/// Steps are kept in list order, which is the order a cycle moves through.
		/// </summary>
		List<FormatCycleStep> FormatCycleSteps { get; set; }
	}
}
