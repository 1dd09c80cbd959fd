using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Exposed to COM, so member order and signatures form part of the COM contract. Reordering or
    /// inserting members can break callers bound through the vtable.
    /// </summary>
    [ComVisible(true)]
    public interface ICommandRouter
    {
        /// <summary>
        /// Returns whether the command with this ID ran. Useful IDs come from ExcelCommandIds, or
        /// are dynamic ones at 10000 and above.
        /// </summary>
        bool ExecuteById(int i);
        bool CanExecuteById(int id);
        /// <summary>
        /// Name-based routing matches the ExcelCommandNames values exactly, including quirks such
        /// as the trailing space in NativeExcelPaste.
        /// </summary>
        bool CanExecuteByName(string name); 
        bool ExecuteByName(string name);
        void ExecuteToastNotification(string message, ToastNotificationType notificationType);
        void RunUndo();

        /// <summary>
        /// Executes a Lua function by name with the listed parameters. Returns the output of the function.
        /// </summary>
        /// <remarks>
        /// to execute a function without parameters pass null as the parameters.
        /// </remarks>
        string ExecuteByFunction(string functionName, object parameters);

        /// <summary>
        /// Let's a non-luaCOOl member service invoke another service with parameters.
        /// </summary>
        /// <param name="serviceName"></param>
        /// <param name="action"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        object InvokeService(
            string serviceName,
            string action,
            [MarshalAs(UnmanagedType.SafeArray)] object[] parameters);

        /// <summary>
        /// This is a wrapper to access the QuickKeys mapping Dictionary from LuaCool plugin.
        /// for more information about the contents of the output please see
        /// Interfaces.ICommandManager.GetQuickKeys()
        /// </summary>
        Dictionary<string, string> GetQuickKeys();

        /// <summary>
        /// This is a wrapper to access the Default QuickKeys mapping Dictionary from LuaCool plugin.
        /// for more information about the contents of the output please see
        /// Interfaces.ICommandManager.GetDefaultSettings()
        /// </summary>
        Dictionary<string, string> GetDefaultSettings();

        /// <summary>
        /// Notify current login dialog status, so that other dialogs can 
        /// bring up login dialog when required.
        /// </summary>
        /// <param name="status">Login dialog status flag error</param>
        void NotifyLoginDialogStatus(bool status);

        /// <summary>
        /// Gets all fonts admin has approved for the current user's group in empower mode
        /// </summary>
        /// <returns> string array of font names</returns>
        List<string> GetEmpowerAllowedFontNames();

        /// <summary>
        /// Gets all formats admin has approved for the current user's group in one key formatting for empower mode
        /// </summary>
        /// <returns>string of comma separated valued empower formats approved</returns>
        string GetEmpowerAllowedFormats();

        /// <summary>
        /// Get Empower related update settings
        /// </summary>
        /// <returns></returns>
        int GetEmpowerUpdateSettings();

        /// <summary>
        /// Set Empower related update settings
        /// </summary>
        /// <param name="settings"></param>
        void SetEmpowerUpdateSettings(int settings);

        /// <summary>
        /// Gets the user specified default allowed formats
        /// </summary>
        /// <returns></returns>
        string GetCustomAllowedFormats();

        /// <summary>
        /// Get the current app mode.
        /// </summary>
        /// <returns></returns>
        bool IsEmpowerInEnterpriseMode();

        /// <summary>
        /// indicates if font dropdown should be enabled based on admin settings
        /// </summary>
        /// <returns></returns>
        bool EnableEmpowerFontDropdown();

        /// <summary>
        /// Return the current empower context dropdown selection.
        /// </summary>
        /// <returns></returns>
        string GetEmpowerDropdownSelection();

        /// <summary>
        /// Get Empower selected font color.
        /// </summary>
        /// <returns></returns>
        int? GetEmpowerFontColorDropdownSelection();

        /// <summary>
        /// A null return from these color selections means there is no value to report.
        /// </summary>
        int? GetEmpowerFillColorDropdownSelection();
        int? GetEmpowerLineColorDropdownSelection();

        int? GetExcelFontColorDropdownSelection();
        int? GetExcelFillColorDropdownSelection();
        int? GetExcelBorderColorDropdownSelection();
    }
}
