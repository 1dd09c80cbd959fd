using FENDALIO.Interfaces;

namespace MITEZA.OfficeUi.Utilities
{
    /// <summary>
    /// Office application ids as the tools manager adapters report them; the values follow
    /// OfficeApplicationType.
    /// </summary>
    public enum OfficeApplicationTypeIds
    {
        Excel = OfficeApplicationType.EXCEL
    }
}
