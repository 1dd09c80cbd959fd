namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
	/// <summary>
	/// What the page asks to convert: Scope is "ActiveSheet", "Workbook", "Selection" or a range
	/// address; Mode names a FunctionConversionMode.
	/// </summary>
	public class ConvertFunctionOptions
	{
		public string Scope { get; set; }

		public string Mode { get; set; }
	}

	/// <summary>
	/// A form button to put at the active cell, running the OnAction macro.
	/// </summary>
	public class ButtonOptions
	{
		public string Text { get; set; }

		public string OnAction { get; set; }

		public double MinimumWidth { get; set; }

		public double MinimumHeight { get; set; }

		public bool AutoSize { get; set; }
	}

	/// <summary>
	/// The function behind an audited cell: its dispatch id and the parameters it was called with.
	/// </summary>
	public class AuditDataFunctionRequestDescriptor
	{
		public int FunctionDispId { get; set; }

		public object[] Parameters { get; set; }
	}
}
