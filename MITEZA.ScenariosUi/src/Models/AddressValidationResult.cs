/*
 * Plain data holder: a validity flag, plus the address, cell name and current cell value as
 * strings.
 */
namespace MITEZA.ScenariosUi.Models
{
    public class AddressValidationResult
    {
        public bool IsValid { get; set; }
        public string Address { get; set; }
        public string CellName { get; set; }
        public string CurrentCellValue { get; set; }
    }
}
