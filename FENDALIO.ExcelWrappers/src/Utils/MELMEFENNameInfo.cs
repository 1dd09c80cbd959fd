using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.ExcelWrappers.Utils
{
    /// <summary>
    /// A workbook name that refers to a given address, ranked for choosing the name a link uses:
    /// a name the user gave ranks above the add-in's generated ones unless generated names are
    /// preferred; among equals the shorter name wins.
    /// </summary>
    public class MELMEFENNameInfo
    {
        private static readonly string[] _generatedPrefixes = { "CIQANR_", "MELMEFEN_" };

        public MELMEFENNameInfo(string name, string address, bool autoGenerateNamedRanges)
        {
            Name = name;
            Address = address;
            IsGenerated = _generatedPrefixes.Any(p => name.StartsWith(p));
            Rank = IsGenerated == autoGenerateNamedRanges ? 1 : 0;
        }

        public string Name { get; private set; }

        public string Address { get; private set; }

        public bool IsGenerated { get; private set; }

        public int Rank { get; private set; }

        public static MELMEFENNameInfo GetHighestRankingMELMEFENNameInfo(List<MELMEFENNameInfo> nameInfos)
        {
            return nameInfos.OrderByDescending(n => n.Rank).ThenBy(n => n.Name.Length).First();
        }
    }
}
