/*
 * Dual COM interface through which the host's ribbon reaches the add-in. GetCustomUI supplies the
 * ribbon markup for a ribbon id, OnRibbonLoad receives the ribbon object, and the remaining
 * methods answer per-control callbacks. Each callback gets the control as an IDispatch object, so
 * one method serves many controls, which it tells apart by that object. Getters report enabled,
 * visible, pressed and selected state and return labels, images and tips as object.
 * OnRibbonAction, OnRibbonAction2 and OnDropdownAction receive clicks, toggles and selections.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common
{
    [ComVisible(true)]
    [Guid("89FDFFF7-4065-4753-B71B-873B21AC69DE")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAddInBase
    {
        string GetCustomUI(string ribbonId);
        void OnRibbonLoad([MarshalAs(UnmanagedType.IDispatch)] object ribbonUI);
        void OnRibbonAction([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        /// <summary>
        /// pressed carries the new toggle state the host reports for the control.
        /// </summary>
        void OnRibbonAction2([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, bool pressed);
        bool GetRibbonControlEnabled([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        bool GetRibbonControlVisible([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        object GetRibbonControlLabel([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        object GetRibbonControlImage([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        object GetRibbonControlScreentip([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        object GetRibbonControlSupertip([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        bool GetRibbonControlPressed([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        object GetRibbonControlDescription([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        object GetDropdownItemCount([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        /// <summary>
        /// Item getters are called per index within the count returned by GetDropdownItemCount.
        /// </summary>
        object GetDropdownItemLabel([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index);
        object GetDropdownItemScreentip([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index);
        object GetDropdownItemImage([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index);
        bool GetEmpowerDropdownVisibility([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        void OnDropdownAction([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, string selectedId, int selectedIndex);
        int GetDropdownSelectedIndex([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
        bool GetDropdownEnabled([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl);
    }
}
