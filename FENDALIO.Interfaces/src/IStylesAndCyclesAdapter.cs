using System;
using System.Collections.Generic;

namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Contract for Excel styles and custom format cycles.
    /// </summary>
    public interface IStylesAndCyclesAdapter : IDisposable
    {
        // Adapters that can't use structs
        List<string> GetNativeFontNames();
        List<string> GetFontSizeList();
        string GetDefaultFont();
        double GetDefaultFontSize();
        string GetTextDirectionList();
        /// <summary>
        /// The result is a string so a message can come back, not just pass or fail.
        /// </summary>
        string ValidateNumberFormat(string format);

        List<FormatCycleStep> CustomStyles { get; }
        void SetStyle(FormatCycleStep style);
        void DeleteCustomStyle(string id);

        List<FormatCycleStep> MITEZAStyles { get; } // Built-In styles from the MITEZA source code.
        List<FormatCycleStep> ExcelCellStyles { get; } // Excel's native cell styles fromt the collection ActiveWorkBook.Styles

        Dictionary<string, CustomFormatCycle> CustomCycles { get; }
        /// <summary>
        /// The Try methods return false when no default exists for the key.
        /// </summary>
        bool TryGetDefaultStyleSetting(string key, out string value);
        bool TryGetDefaultStylePreviewSetting(string property, out string defaultPreviewValue);
        void SetCycle(CustomFormatCycle cycle);
        /// <summary>
        /// Returns the cached tools manager adapter so it is not made again.
        /// </summary>
        IOfficeToolsManagerAdapter GetCachedOTMAdapter();
        event VoidEventHandler CustomCyclesUpdated;
        event VoidEventHandler CyclesUpdated;
        string CaptureCellPropertyAutomationAction();
        void DeleteCustomCycle(string id);
        /// <summary>
        /// Overload that finds the cycle by its command id instead of its id string.
        /// </summary>
        void DeleteCustomCycle(int commandId);
        /// <summary>
        /// Checks to see if a cycle name is already in use
        /// </summary>
        /// <param name="name">Name of the cycle to check.</param>
        /// <param name="id">Cycle GUID</param>
        /// <returns>True if cycle name is already in use</returns>
        bool IsCycleNameInUse(string name, string id);
        /// <summary>
        /// Builds an unused name for a copy of a cycle.
        /// </summary>
        string GetNameForDuplicateCycle(string original);
        /// <summary>
        /// Check to see if cell style name is already in use
        /// </summary>
        /// <param name="styleName">Name of the cycle or style to check.</param>
        /// <param name="id">cell style id</param>
        /// <returns></returns>
        bool IsStyleNameInUse(string styleName, string id);
        string GetNameForDuplicateStyle(string name);
        /// <summary>
        /// Returns a copy, so edits stay apart from the stored style until it is saved.
        /// </summary>
        FormatCycleStep CloneForEdit(FormatCycleStep model);

        /// <summary>
        /// Fill request with default values for properties in a QuickKey
        /// </summary>
        /// <param name="model">QuickKey in need of default values.</param>
        void FillInDefaultSettings(List<FormatChange> model);

        /// <summary>
        /// Returns the cycles that are related to the item with this id.
        /// </summary>
        List<IFormatCycle> GetRelatedCycle(string id);
    }
}
