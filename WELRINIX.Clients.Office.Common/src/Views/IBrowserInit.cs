/*
 * Declares a single initialization step that receives an OfficeModel.
 */
namespace WELRINIX.Clients.Office.Common.Views
{
    using WELRINIX.Clients.Office.Common.Models;

    public interface IBrowserInit
    {
        void Initialize(OfficeModel officeModel);
    }
}
