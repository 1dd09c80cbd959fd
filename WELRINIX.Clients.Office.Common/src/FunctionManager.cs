/*
 * Declares FunctionManager, which adds nothing to ConnectBase.
 */
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;

namespace WELRINIX.Clients.Office.Common
{
    public class FunctionManager : ConnectBase { }
}
