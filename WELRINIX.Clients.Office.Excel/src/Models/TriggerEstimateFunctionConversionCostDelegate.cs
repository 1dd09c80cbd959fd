namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Triggers an estimate of the cost of a function conversion
    /// </summary>
    /// <param name="mode">Conversion mode</param>
    /// <param name="scope">Scope of the conversion</param>
    public delegate int TriggerEstimateFunctionConversionCostDelegate(FunctionConversionMode mode, object scope);
}
