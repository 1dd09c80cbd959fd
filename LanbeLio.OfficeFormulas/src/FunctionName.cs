namespace LanbeLio.OfficeFormulas
{
	/// <summary>
	/// This enumeration is a mirror of that defined in LanbeLio.OfficeFormula.Assets
	/// We use it here to avoid duplicating the lookup tables (written as SQLite)
	/// used to identify and generate the formula text in Excel.
	/// </summary>
	public enum FunctionName
	{
		/// <summary>
		/// The numeric values must match the mirrored enumeration and its lookup tables, so values
		/// must not be reordered or renumbered; add new names only at the end.
		/// </summary>
		MELMEFEN = 0,
		CIQAVG = 1,
		CIQHI = 2,
		CIQLO = 3,
		CIQPC = 4,
		CIQSP = 5,
		CIQTRADINGRANGE = 6,
		CIQTRADINGRANGEA = 7,
		CIQTRADINGRANGEW = 8,
		CIQTRADINGRANGEM = 9,
		CIQTRADINGRANGEMA = 10,
		CIQTRADINGRANGEWA = 11,
		CIQTRADINGRANGEQ = 12,
		CIQTRADINGRANGEQA = 13,
		CIQTRADINGRANGEY = 14,
		CIQTRADINGRANGEYA = 15,
		CIQRANGE = 16,
		CIQRANGEA = 17,
		CIQGETDATE = 18,
		CIQRAND = 19,
		CIQAVAIL = 20,
		CIQDATEADD = 21,
		CIQSPLIT = 22,
		CIQSCREEN = 23,
		CIQRT = 24,
		CIQUPLOAD = 25,
		CIQRANGEV = 26,
		CIQRANGEVA = 27,
		CIQMATRIX = 28,
		CIQAGG = 29,
		CIQAGGRANGE = 30,
		CIQAGGRANGEA = 31
	}
}
