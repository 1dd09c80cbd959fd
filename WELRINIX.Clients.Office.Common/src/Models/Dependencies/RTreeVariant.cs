/*
 * Picks the R-tree node split strategy. The values are implicit, so Linear is 0, Quadratic 1 and
 * Star 2.
 */
namespace WELRINIX.Clients.Office.Common.Models.Dependencies {
    using System;
    using System.Runtime.InteropServices;

    #pragma warning disable 1591
    [ComVisible(true)]
    [Guid("8D692854-E244-4142-B4F8-A952795E1551")]
    public enum RTreeVariant {
        Linear,
        Quadratic,
        Star
    }
    #pragma warning restore 1591
}
