namespace LanbeLio.OfficeFormulas.Builder {
	/// <summary>
	/// A class that contains the names of the types to be used to register the regions.
	/// </summary>
	public static class RegionNames {
		/// <summary>
		/// Represents the OutputOptionsRegion
		/// </summary>
		public const string OutputOptionsRegion = "OutputOptionsRegion";
	}
}
