namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Triggers a function conversion
    /// </summary>
    /// <param name="mode">Conversion mode</param>
    /// <param name="scope">Scope of the conversion</param>
    public delegate bool TriggerFunctionConversionDelegate(FunctionConversionMode mode, object scope);
}
