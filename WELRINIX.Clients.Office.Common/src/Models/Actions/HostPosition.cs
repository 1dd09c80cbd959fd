/*
 * Names where a host window sits: docked to one of four edges, or floating. Each value is set
 * explicitly, from 0 up to 4.
 */
namespace WELRINIX.Clients.Office.Common.Models.Actions {
    using System;
    using System.Runtime.InteropServices;

    #pragma warning disable 1591
    [ComVisible(true)]
    [Guid("E48E92FC-C1DB-4C28-842D-032D8E7F1F62")]
    public enum HostPosition {
        DockedLeft = 0,
        DockedTop = 1,
        DockedRight = 2,      
        DockedBottom = 3,
        Floating = 4        
    }
    #pragma warning restore 1591        
}
