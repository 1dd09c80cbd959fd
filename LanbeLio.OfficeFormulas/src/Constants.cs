/*
 * Shared constants: integer ids for the identifier, metric and header parameters, and string keys
 * named for the advanced-section state, the active tab, the output layout and the
 * cell-or-identifier choice.
 */
namespace LanbeLio.OfficeFormulas
{
    public static class Constants
    {
		public const int IdentifierParameterId = 1;
		public const int MetricParameterId = 2;
		public const int HeaderParameterId = 3;
		public const string AdvancedSectionExpandedKey = "AdvancedSectionExpanded";
		public const string ActiveTabNameKey = "ActiveTabName";
		public const string OutputOptionsLayoutKey = "OutputOptionsLayout";
		public const string CellOrIdentifierKey = "CellOrIdentifier";
	}
}
